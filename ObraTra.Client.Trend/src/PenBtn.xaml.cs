/*
 * Shows one pen of a trend chart as a legend button: its name, its latest value or error text in
 * red, a visibility check box, and a hover tooltip with the full name and the value. Values arrive
 * through the pen's NewTrendData event, which is subscribed in the Loaded handler, and are drawn
 * only while the view manager is Active; the last one is kept and replayed when the server state
 * changes to Starting. Pen expressions containing '#' have their numbered parameters replaced from
 * the owning display's table once the string manager reports parsing finished. The tooltip popup
 * and its text blocks are static, so every button shares one popup, built by the first button
 * constructed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using ObraTra.Client.Framework;
using System.Windows.Input;
using ObraTra.Util;

namespace ObraTra.Client.Trend
{
    /// <summary>
    /// A PenBtn represents a single PenView in the Legend
    /// </summary>
    public partial class PenBtn : UserControl
    {
        /// <summary>
        /// Longest name shown on the button; longer names are cut to this many characters, and
        /// Short format keeps the last twelve.
        /// </summary>
        private const int MaxCharacters = 12;

        private PenView _penView = null;
        private ITrendControl _trendControl = null;
        private IViewManager _viewManager = null;
        ObraTra.Client.Framework.Display m_currentDisplay = null;
        /// <summary>
        /// Latest value or error kept for tooltip text and for replay on server start.
        /// </summary>
        private DataPointInfoEventArgs _lastDataPointInfo;
        private System.Windows.Media.Color _color;

        /// <summary>
        /// Ensures the shared popup tree below is assembled by the first constructed button only.
        /// </summary>
        private static bool firstPopup = true;
        private static TextBlock _legendPopup = new TextBlock() { TextWrapping = TextWrapping.Wrap };
        private static TextBlock _legendPopupData = new TextBlock() { TextWrapping = TextWrapping.Wrap };
        private static StackPanel sp = new StackPanel() { Orientation = Orientation.Vertical };
        private static Border border = new Border()
        {
            Background = new SolidColorBrush(Colors.White),
            BorderThickness = new Thickness(3),
            CornerRadius = new CornerRadius(3),
            Opacity = 0.5
        };
        private static Popup _tooltipPopup = new Popup();

        private bool tooltipVisible;
        private string _displayText;
        private Point _initialTooltipMousePos;
        /// <summary>
        /// Foreground from the XAML, captured in the constructor so a value can return to it after
        /// an error has turned it red.
        /// </summary>
        private Brush _currentValueForeground;
        /// <summary>
        /// Set once the parameter replacement has run, so the expression is never substituted
        /// twice.
        /// </summary>
        private bool m_bGetParameterFinished;

        /// <summary>
        /// These hide the inherited Width and Height and size LayoutRoot instead.
        /// </summary>
        public double Height
        {
            get { return (double)LayoutRoot.Height; }
            set { LayoutRoot.Height = value; }
        }

        public double Width
        {
            get { return (double)LayoutRoot.Width; }
            set { LayoutRoot.Width = value; }
        }

        public Color Color
        {
            get { return _color; }
            set
            {
                _color = value;
                // The swatch fill is also copied into the tooltip border colour on hover.
                _penColor.Fill = new SolidColorBrush(value);
            }
        }

        /// <summary>
        /// The last selected pen, to be stored in order to unselect or select temporarily
        /// </summary>
        public PenView CurrentSelectedPen { get; set; }

        /// <summary>
        /// Pen associated with the current penBtn
        /// </summary>
        public PenView Pen
        {
            get { return _penView; }
            set { _penView = value; }
        }

        void TrendData_NewTrendData(object source, DataPointInfoEventArgs e)
        {
            // Paused drops the update entirely, so the last stored value is not refreshed either.
            if (_viewManager.Status == RuntimeMachineStatus.Paused)
            {
                return;
            }

            try
            {
                // A successful update stores the pen's latest statistics point rather than the
                // point carried by the event; an error event is kept as it is.
                DataPoint dp = _penView.Statistics.Last;

                if (!e.IsError)
                {
                    _lastDataPointInfo = new DataPointInfoEventArgs(_penView.TrendName, dp);
                }
                else
                {
                    _lastDataPointInfo = e;
                }

                // Outside Active the value is only stored; ivm_ServerStateChange shows it later
                // when the state becomes Starting.
                if (_viewManager.Status == RuntimeMachineStatus.Active)
                {
                    DisplayData(e);
                }
            }
            catch (Exception err)
            {
                Diag.LogException("PenBtn New Data ", err);
            }
        }

        public void DisplayData(DataPoint dp)
        {
            DisplayData(new DataPointInfoEventArgs(_penView.TrendName, dp));
        }

        private void DisplayData(DataPointInfoEventArgs info)
        {
            if (!info.IsError)
            {
                // Fill in blocks on the PenBtn - Contact Current value
                _contentCurrentValue.Text = _penView.ValueText(info.DataPoint.Value);
                _contentCurrentValue.Foreground = _currentValueForeground;
            }
            else
            {
                _contentCurrentValue.Foreground = new SolidColorBrush(Colors.Red);
                _contentCurrentValue.Text = info.ShortErrorMessage;
            }

            // Refreshes the open tooltip so its value line follows each new data point.
            if (_tooltipPopup.IsOpen && tooltipVisible)
            {
                PositionTooltip();
                _legendPopup.UpdateLayout();
            }

            // The first pen to show data becomes the panel's selected pen if none is chosen yet.
            if (_penView.PanelView.SelectedPen == null)
                _penView.PanelView.SelectedPen = _penView.Pen;
        }

        public PenBtn(PenView penView, ITrendControl trendControl, IViewManager viewManager)
        {
            try
            {
                _trendControl = trendControl;
                _penView = penView;
                _viewManager = viewManager;

                viewManager.ServerStateChange +=
                    new TrendDelegates.RuntimeMachineStatusEventHandler(ivm_ServerStateChange);

                // Placeholder with "No Data" messages, so a Starting replay or a hover before any
                // data has text to show.
                _lastDataPointInfo = new DataPointInfoEventArgs("", 1000,"No Data","No Data received from data source yet");
                
                InitializeComponent();

                _contentExpression.Foreground = trendControl.LegendBrush;

                _penVisible.IsChecked = _penView.Visibility == Visibility.Visible;

                // Must follow InitializeComponent, since the text block exists only after the XAML
                // loads.
                _currentValueForeground = _contentCurrentValue.Foreground;

                // ParsedExpression starts as the raw expression and is later overwritten by
                // SetParameterTagName.
                _penView.Pen.ParsedExpression = _penView.Pen.Expression;
                // Parameter replacement runs only for expressions with '#' and only when the
                // server is not a panel view; the event subscription retries once the string
                // manager finishes parsing, since SetParameterTagName does nothing before then.
                if ((_penView.Pen.ParsedExpression).ToString().Contains("#") && !DisplayManager.Current.IsObraTraServerAPanelView )
                {
                    m_currentDisplay = DisplayManager.Current.GetDisplayByChild(_trendControl);
                    DisplayManager.Current.StringManager.EMV_ParameterSetToDisplayMangerEvent += new EventHandler(EMV_ParameterSetToDisplayMangerEvent);
                    SetParameterTagName();
                }
                SetDisplayText(penView, trendControl);                
               
                // All buttons share one static popup, so its children and the exit handler that
                // closes it are attached a single time.
                if (firstPopup)
                {
                    firstPopup = false;

                    _legendPopup.FontSize = 12;
                    _legendPopup.Visibility = Visibility.Collapsed;
                    sp.Children.Add(_legendPopup);
                    sp.Children.Add(_legendPopupData);
                    sp.Background = new SolidColorBrush(Colors.Transparent);
                    border.Child = sp;
                    _tooltipPopup.Child = border;
                    _tooltipPopup.AllowsTransparency = true;
                    Application.Current.Exit += delegate { _tooltipPopup.IsOpen = false; };
                }

                MouseEnter += delegate(object sender, MouseEventArgs e)
                {
                    // An already open popup is left alone; the position taken here stays fixed
                    // while data refreshes re-run PositionTooltip.
                    if (!_tooltipPopup.IsOpen)
                    {
                        // Extend border to match penbtn colour
                        border.BorderBrush = _penColor.Fill;
                        tooltipVisible = true;

                        _legendPopup.Text = _displayText;

                        _initialTooltipMousePos = e.GetPosition(null);
                        PositionTooltip();
                        _legendPopup.UpdateLayout();
                        _legendPopup.Visibility = System.Windows.Visibility.Visible;
                        _tooltipPopup.IsOpen = true;
                    }
                };

                MouseLeave += delegate
                 {
                     // Closes the shared popup and stops data updates from repositioning it.
                     tooltipVisible = _tooltipPopup.IsOpen = false;
                 };

            }
            catch (Exception err)
            {
                Diag.LogException("PenBtn Cons ", err);
            }
        }

        //Update penBtn Name
        void EMV_ParameterSetToDisplayMangerEvent(object sender, EventArgs e)
        {
            // Replacement first, then the legend text, so the button shows the substituted name.
            SetParameterTagName();
            SetDisplayText(_penView, _trendControl);
        }

        private void SetDisplayText(PenView penView, ITrendControl trendControl)
        {
            // Short keeps the tail of the tag via GetShortTagName, Description keeps its first
            // twelve characters, TitleDescription shows the title on the button and the
            // description in the tooltip; Long changes nothing unless the legend sits at the
            // bottom, where it falls through to Short.
            switch (penView.Pen.ChartView.LegendDisplayFormat)
            {
                case NameFormat.Short:
                    if (penView.Pen.ParsedExpression.Length > MaxCharacters)
                        _contentExpression.Text = GetShortTagName(_penView.Pen.ParsedExpression);
                    else
                        _contentExpression.Text = _penView.Pen.ParsedExpression;
                    _displayText = _penView.Pen.ParsedExpression;
                    break;
                case NameFormat.Long:
                    if (trendControl.ChartView.LegendPosition == LegendPosition.Bottom)
                    {
                        goto case NameFormat.Short;
                    }
                    break;
                case NameFormat.Description:
                    if (penView.Pen.Description.Length > MaxCharacters)
                        _contentExpression.Text = penView.Pen.Description.Substring(0, MaxCharacters);
                    else
                        _contentExpression.Text = penView.Pen.Description;
                    _displayText = penView.Pen.Description;
                    break;
                case NameFormat.TitleDescription:
                    if (penView.Pen.Title.Length > MaxCharacters)
                    {
                        _contentExpression.Text = penView.Pen.Title.Substring(0, MaxCharacters);
                        // With a cut title the tooltip carries the full title above the
                        // description, so no text is lost.
                        _displayText = penView.Pen.Title + "\n" + penView.Pen.Description;
                    }
                    else
                    {
                        _contentExpression.Text = penView.Pen.Title;
                        _displayText = penView.Pen.Description;
                    }
                    break;
                default:
                    break;
            }
        }

        private void SetParameterTagName()
        {
            // Runs only after the string manager has parsed the parameters, and at most once per
            // button.
            if ((DisplayManager.Current.StringManager.m_bParseParameterFinished) && (!m_bGetParameterFinished))
            {
                string strCommandWithReplacedTags = string.Empty;
                ReplaceParameterizedTags(_penView.Pen.ParsedExpression.ToString(), out strCommandWithReplacedTags);
                _penView.Pen.ParsedExpression = strCommandWithReplacedTags;
                m_bGetParameterFinished = true;
            }
        }

        /// <summary>
        /// Walks the command, copying text and cutting it into pieces that each start at a '#';
        /// every piece's number is looked up and "#n" replaced by the parameter. For "Area#2.Temp"
        /// the pieces are "Area#" and then "Area#2.Temp" with index "2"; if key 2 maps to "Boiler"
        /// the result is "AreaBoiler.Temp". An unmatched piece is copied unchanged.
        /// </summary>
        private void ReplaceParameterizedTags(string strCommand, out string strCommandWithReplacedTags)
        {
            // An empty command is returned as is.
            if (strCommand.Length == 0)
            {
                strCommandWithReplacedTags = strCommand;
                return;
            }

            string strAlias = string.Empty;

            //The command with replaced tags
            strCommandWithReplacedTags = string.Empty;

            string m_strCommand = strCommand;

            //parse the command
            for (int index = 0; index < m_strCommand.Length; )
            {
                //if we hit a char, save it. Else if we hit a pound sign, check for a match, if so replace the alias with the match. else add nothing back into the string.
                if (m_strCommand[index] != '#')
                {
                    //if we hit a char, save it.
                    strAlias += m_strCommand[index];
                    index++;
                }
                else
                {
                    //if we hit a pound sign, check for a match
                    strAlias += m_strCommand[index];
                    index++;

                    //Create an index string to be converted to a number.
                    string strIndex = string.Empty;

                    // Reads on to the next '#' or the end, appending to the alias and collecting
                    // the leading digits as the index.
                    FindDigits(ref index, ref strAlias, m_strCommand, out strIndex);

                    //replace the pound index with the looked up string.
                    if (strAlias.Length > 0)
                    {
                        string strParam = string.Empty;

                        bool bFound = FindParam(out strParam, strIndex);

                        if (bFound)
                        {
                            //ok we found the match, now replace the string...
                            strCommandWithReplacedTags += strAlias.Replace("#" + strIndex, strParam);
                            //Now close out strAlias to accept more data
                            strAlias = string.Empty;
                        }
                        else
                        {
                            strCommandWithReplacedTags += strAlias;
                            //Now close out strAlias to accept more data
                            strAlias = string.Empty;
                        }
                    }
                }
            }
        }

        private void FindDigits(ref int index, ref string strAlias, string strCommandIn, out string strIndex)
        {
            bool bFoundChar = false;

            strIndex = string.Empty;

            // Only digits directly after the '#' form the index: in "#12a3" the index is "12" and
            // the '3' is kept as text only.
            while (index < strCommandIn.Length)
            {
                int nDigit = 0;
                bool bIsDigit = int.TryParse(strCommandIn[index].ToString(), out nDigit);
                //Check if we found a char
                if (!bIsDigit)
                {
                    bFoundChar = true;

                    //need to check if this is a pound sign. This would mean we have reached the end of our index. So break out of the loop.
                    if (strCommandIn[index] == '#')
                    {
                        // The next '#' is left unconsumed so the caller's loop starts a new piece
                        // at it.
                        return;
                    }
                }
                else
                {
                    //if no char found yet, concantenate the digits together
                    if (!bFoundChar)
                    {
                        strIndex += strCommandIn[index];
                    }
                }

                //need to keep entire strAlias together...
                strAlias += strCommandIn[index];

                index++;
            }
        }

        /// <summary>
        /// Converts the digit text to a number and looks it up in the current display's parameter
        /// table; the return value tells the caller whether to substitute.
        /// </summary>
        private bool FindParam(out string strsubstitution, string strIndex)
        {
            string strNumber = strIndex;
            int nIndex = 0;

            //convert our index string to a number..
            try
            {
                nIndex = Convert.ToInt32(strNumber);
            }
            catch (Exception e)
            {
                // A failed conversion is only traced; the lookup still runs.
                Trace.WriteLine("FindParam(): The call to FindParam() returned an error. Exception:" + e.ToString());
            }

            //lookup the substution now
            return m_currentDisplay.ParseParameterTagName.TryGetValue(nIndex, out strsubstitution);
        }

        /// <summary>
        /// Shows the stored value when the server starts, since updates outside Active were only
        /// stored.
        /// </summary>
        void ivm_ServerStateChange(object source, RuntimeMachineStateChangeInfo info)
        {
            if (info.NewState == RuntimeMachineStatus.Starting)
            {
                DisplayData(_lastDataPointInfo);
            }
        }

        private void PositionTooltip()
        {
            try
            {
                // The data line copies the button's value text, or shows both the short and full
                // error messages.
                if (!_lastDataPointInfo.IsError)
                {
                    _legendPopupData.Text = _contentCurrentValue.Text;
                }
                else
                {
                    _legendPopupData.Text = _lastDataPointInfo.ShortErrorMessage + "\n" +
                                            _lastDataPointInfo.ErrorMessage;
                }
                // Each block is sized to its measured text, capped at the trend control width.
                _legendPopup.Width = CalcTextBlockWidth(_displayText);
                _legendPopupData.Width = CalcTextBlockWidth(_legendPopupData.Text);

                _legendPopup.Text = _displayText;
                _legendPopup.TextWrapping = TextWrapping.Wrap;

                _legendPopupData.Text = _legendPopupData.Text;
                // A WPF popup is a window of its own, placed here from the top-left corner of the
                // main page, where the hover point was taken.
                _tooltipPopup.PlacementTarget = Application.Current.RootVisual;
                _tooltipPopup.Placement = PlacementMode.Relative;
                // Puts the popup 20 above the hover point and fully to its left: hover X 500 with
                // widths 120 and 80 gives a horizontal offset of 500 - 120 - 30 = 350.
                _tooltipPopup.VerticalOffset = _initialTooltipMousePos.Y- 20;
                _tooltipPopup.HorizontalOffset = _initialTooltipMousePos.X - Math.Max(_legendPopup.Width, _legendPopupData.Width) - 30;
            }
            catch (Exception e)
            {
                Diag.LogException("PenBtn Position tooltip ", e);
            }
        }

        /// <summary>
        /// Measures by briefly adding a 12-point TextBlock to LayoutRoot, reading its ActualWidth
        /// after layout, then removing it again.
        /// </summary>
        private double CalcTextBlockWidth(string displayText)
        {
            // Get the width of a string that rendered the same as the legend popup
            TextBlock test = new TextBlock();
            
            test.FontSize = 12;
            test.Text = displayText;
            LayoutRoot.Children.Add(test);
            test.UpdateLayout();
            double returnWidth = test.ActualWidth;
            LayoutRoot.Children.Remove(test);

            // Can't be bigger than the trend window
            return Math.Min(returnWidth, _trendControl.Width);
        }

        /// <summary>
        /// Keeps the part after the last '\\' (or, if there is none, after the last '.') and at
        /// most its last twelve characters: "Plant\\Area\\Temperature01" becomes "Temperature01",
        /// then "emperature01". Any exception is logged and "Error" is returned.
        /// </summary>
        private static string GetShortTagName(string tagName)
        {
            try
            {
                string tagNameOut = tagName;
                // First lets Get the Tag name with out the directory structure
                int dot = tagName.LastIndexOf('\\');
                if (dot == -1) dot = tagName.LastIndexOf('.'); // support Old way, still in use for compatibility

                // If the separator found is the last character of the tagName, ie we have  UNIT001.V002\
                // then we need to rescan to the previous '.' in UNIT001.V002
                if (dot == tagName.Length - 1)
                {
                    //SubString our tag name up to the second to last character then find run the LastIndexOf
                    string TagName1 = tagName.Substring(0, tagName.Length - 1);
                    dot = TagName1.LastIndexOf('.');
                }

                //  Parse the Tagname
                if (dot != -1 && dot < tagName.Length)
                {
                    tagNameOut = tagName.Substring(dot + 1);
                }

                if (tagNameOut.Length <= MaxCharacters)
                {
                    return tagNameOut;
                }
                else
                {
                    return tagNameOut.Substring(tagNameOut.Length - MaxCharacters, MaxCharacters);
                }
            }
            catch (Exception e)
            {
                Diag.LogException("PenBtn getshortTag ", e);
            }

            return "Error";
        }

        /// <summary>
        /// Used without a pen, in which case the Loaded handler subscribes to nothing.
        /// </summary>
        public PenBtn()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Ends the hover highlight and re-selects the pen remembered on entry.
        /// </summary>
        private void _outline_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            _penView.Selected = false;
            if (CurrentSelectedPen != null)
                CurrentSelectedPen.Selected = true;
        }

        /// <summary>
        /// Hover highlights this pen temporarily: the panel's selected pen is cleared and
        /// remembered for MouseLeave to restore.
        /// </summary>
        private void _outline_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (this.Pen.PanelView.SelectedPenView != null)
                this.Pen.PanelView.SelectedPenView.Selected = false;
            CurrentSelectedPen = this.Pen.PanelView.SelectedPenView;
            _penView.Selected = true;
        }

        public bool Selected
        {
            get { return _penView.Selected; }
            set { _penView.Selected = value; }
        }

        private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Null when the parameterless constructor was used; then no data subscription or
            // colour is set.
            if (_penView != null)
            {
                _penView.TrendData.NewTrendData += new TrendDelegates.DataPointUpdateEventHandler(TrendData_NewTrendData);
                
                Color = _penView.Color;
            }
        }

        private void penVisibleChecked(object sender, RoutedEventArgs e)
        {
            _penView.Visibility = Visibility.Visible;
        }

        private void penVisibleUnChecked(object sender, RoutedEventArgs e)
        {
            _penView.Visibility = Visibility.Collapsed;
        }

        private void _outline_MouseClick(object sender, MouseButtonEventArgs e)
        {
            // Clicking makes this pen the remembered one, so leaving keeps it selected instead of
            // restoring the earlier pen.
            CurrentSelectedPen = _penView;
            CurrentSelectedPen.Selected = true;
        }
    }
}
