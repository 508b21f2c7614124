/*
 * Wraps a XAML layout and exposes its stack panel and border through this control's properties:
 * Orientation forwards to m_StackPanel, and Width, Height and BorderThickness forward to m_border.
 * These properties hide the inherited members of the same name, so code holding a base-class
 * reference sets the UserControl itself, not the border.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace ObraTra.Client.Framework
{
    public partial class DockingDisplay : UserControl
    {
        public DockingDisplay()
        {
            InitializeComponent();
        }

        public System.Windows.Controls.Orientation Orientation
        {
            get { return this.m_StackPanel.Orientation; }
            set { this.m_StackPanel.Orientation = value; }
        }

        public double Width
        {
            get { return this.m_border.Width; } 
            set { this.m_border.Width = value; }
        }

        public double Height
        {
            get { return this.m_border.Height; }
            set { this.m_border.Height = value; }
        }


        public System.Windows.Thickness BorderThickness
        {
            get { return this.m_border.BorderThickness; }
            set { this.m_border.BorderThickness = value; }
        }
    }
}
