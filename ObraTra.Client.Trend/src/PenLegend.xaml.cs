/*
 * Lays out the pen buttons of a trend inside a ScrollLegend added to the _legend panel, and keeps
 * its own list of them to find a pen's button and to size the legend. The legend takes the height
 * of its buttons while they fit and is capped at Height otherwise, the scroll area being 4 smaller
 * for its borders. Sizing applies only after Loaded; adding or removing pens does not resize.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.Generic;

namespace ObraTra.Client.Trend
{
    public partial class PenLegend : UserControl
    {
        private ScrollLegend scrollLegend;
        private bool _loaded;

        public double PenButtonHeight { get { return _penButtonHeight; } }
        public double PenButtonWidth { get { return _penButtonWidth; } }

        private List<PenBtn> _penBtns = new List<PenBtn>();
        private double _penButtonHeight = 30;
        private double _penButtonWidth = 57;

        /// <summary>
        /// The height of the legend
        /// </summary>
        public double Height
        {
            get { return _height; }
            set 
            { 
                _height = value;
                UpdateLegendHeight();
            }
        }
        private double _height = 100;


        public void ShowLegendItem(PenView penView)
        {
            foreach (PenBtn penBtn in _penBtns)
            {
                // Matches by reference; a pen with no button here is ignored.
                if (penBtn.Pen == penView)
                {
                    scrollLegend.ShowLegendItem(penBtn);
                    return;
                }
            }
        }

        public int PenCount { get; set; }
        
        private void UpdateLegendHeight()
        {
            if (_loaded)
            {
                // Example with 30-high buttons and Height 100: three pens give a legend of 90,
                // five give 100; the scroll area is 96 in both.
                if (_height >= (_penBtns.Count * _penButtonHeight))  
                {
                    _legend.Height = _penBtns.Count * _penButtonHeight;
                    scrollLegend.Height = _height - 2*2; // counting borderThickness*2
                }
                else
                {
                    _legend.Height = _height;
                    scrollLegend.Height = _height - 2*2;
                }
            }
        }

        public PenLegend()
        {
            InitializeComponent();
            InitializeLegend();
            Loaded += new RoutedEventHandler(PenLegend_Loaded);
        }

        void PenLegend_Loaded(object sender, RoutedEventArgs e)
        {
            _loaded = true;
            UpdateLegendHeight();
        }

        /// <summary>
        /// The button is created by the PenView; the legend only places and lists it.
        /// </summary>
        public void AddPen(PenView penView)
        {
            scrollLegend.AddItem(penView.penBtn);
            _penBtns.Add(penView.penBtn);
        }

        public void RemovePen(PenView penView)
        {
            scrollLegend.RemoveItem(penView.penBtn);
            _penBtns.Remove(penView.penBtn);
        }

        public void InitializeLegend()
        {
            // Called from the constructor, so the scroll legend exists before any pen is added.
            scrollLegend = new ScrollLegend();
            scrollLegend.BorderBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Gray);
            scrollLegend.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);   
            _legend.Children.Add(scrollLegend);
        }
    }
}
