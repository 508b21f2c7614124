/*
 * Draws a tick-mark scale inside a user control. When the control loads, it builds a border panel
 * and a canvas, writes a baseline plus major and minor ticks as path-markup text, parses that text
 * through XamlReader and styles the result from LineStyle and LineWidth. Every appearance property
 * is read only once, in the Loaded handler, so later changes to them are not redrawn. Wireframe
 * requests from three sources are kept as separate flags, and while any flag is set the scale is
 * swapped for a plain outline rectangle. Blinking changes only the opacity of the generated path.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Markup;

using System.Globalization;

namespace ObraTra.Client.Controls
{
    /// <summary>
    /// Class <c>Scale</c> is used for scale in ObraTra.    
    /// </summary>
    /// Support following extra properties:
    /// BorderColor, BorderColorL, BorderColorH, TickDirection, LineStyle, LineWidth, MajorTicks, MinorTicks
    /// 
    public partial class Scale : UserControl, ObraTra.Client.Framework.IWireframe, IBlinkable
    {
        #region Private Variables

        /// <summary>
        /// Frame drawn behind the ticks; it gets the BorderWidth, the style and the chosen border
        /// brushes in Scale_Loaded.
        /// </summary>
        private PanelControl m_scaleBorder;

        private Canvas m_scaleCanvas;
        /// <summary>
        /// Outline shown in wireframe mode; it is created on the first transition into wireframe
        /// and is afterwards only hidden or shown, never removed.
        /// </summary>
        private Rectangle m_wireframe;
        /// <summary>
        /// Generated tick path; it stays null until Loaded runs, which OnBlink checks for.
        /// </summary>
        private Path m_pathforScale;

        /// <summary>
        /// One flag per WireframeSource. The control counts as wireframed while any of the three is
        /// true, so one source clearing its flag does not undo another source's request.
        /// </summary>
        private bool m_objectWireframe = false;
        private bool m_objectAnimationWireframe = false;
        private bool m_groupAnimationWireframe = false;

        #endregion

        #region Dependency Properties

        /// <summary>
        /// Properties are registered with null metadata, so unset values take the type default:
        /// null brushes and strings, zero numbers and false flags. A MajorTicks of zero therefore
        /// draws only the baseline when a TickDirection is set.
        /// </summary>
        public static readonly DependencyProperty BorderColorProperty=
            DependencyProperty.Register("BorderColor", typeof(Brush), typeof(Scale), null);

        public static readonly DependencyProperty BorderColorHProperty =
            DependencyProperty.Register("BorderColorH", typeof(Brush), typeof(Scale), null);

        public static readonly DependencyProperty BorderColorLProperty =
            DependencyProperty.Register("BorderColorL", typeof(Brush), typeof(Scale), null);

        public static readonly DependencyProperty TickDirectionProperty=
            DependencyProperty.Register("TickDirection", typeof(string), typeof(Scale), null);

        public static readonly DependencyProperty LineStyleProperty =
            DependencyProperty.Register("LineStyle", typeof(string), typeof(Scale), null);

        public static readonly DependencyProperty LineWidthProperty =
            DependencyProperty.Register("LineWidth", typeof(double), typeof(Scale), null);

        public static readonly DependencyProperty MajorTicksProperty =
            DependencyProperty.Register("MajorTicks", typeof(int), typeof(Scale), null);

        public static readonly DependencyProperty MinorTicksProperty =
            DependencyProperty.Register("MinorTicks", typeof(int), typeof(Scale), null);

        public static readonly DependencyProperty BorderWidthProperty =
            DependencyProperty.Register("BorderWidth", typeof(double), typeof(Scale), null);

        public static readonly DependencyProperty BorderStyleProperty =
            DependencyProperty.Register("BorderStyle", typeof(string), typeof(Scale), null);
 
        public static readonly DependencyProperty BorderUsesBackColorProperty =
            DependencyProperty.Register("BorderUsesBackColor", typeof(bool), typeof(Scale), null);

        /// <summary>
        /// Only Blink has a change callback, and it passes the change to BlinkTimer.
        /// </summary>
        public static readonly DependencyProperty BlinkProperty =
            DependencyProperty.Register("Blink", typeof(bool), typeof(Scale), new PropertyMetadata(BlinkTimer.BlinkChanged));

        #endregion

        #region Properties

        public Brush BorderColor
        {
            get { return (Brush)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }

        public Brush BorderColorH
        {
            get { return (Brush)GetValue(BorderColorHProperty); }
            set { SetValue(BorderColorHProperty, value); }
        }

        public Brush BorderColorL
        {
            get { return (Brush)GetValue(BorderColorLProperty); }
            set { SetValue(BorderColorLProperty, value); }
        }

        public string BorderStyle
        {
            get { return (string)GetValue(BorderStyleProperty); }
            set { SetValue(BorderStyleProperty, value); }
        }

        public string TickDirection
        {
            get { return (string)GetValue(TickDirectionProperty); }
            set { SetValue(TickDirectionProperty, value); }
        }

        public string LineStyle
        {
            get { return (string)GetValue(LineStyleProperty); }
            set { SetValue(LineStyleProperty, value); }
        }

        public int MinorTicks
        {
            get { return (int)GetValue(MinorTicksProperty); }
            set { SetValue(MinorTicksProperty, value); }
        }

        public int MajorTicks
        {
            get { return (int)GetValue(MajorTicksProperty); }
            set { SetValue(MajorTicksProperty, value); }
        }
        public double BorderWidth
        {
            get { return (double)GetValue(BorderWidthProperty); }
            set { SetValue(BorderWidthProperty, value); }
        }
        public bool BorderUsesBackColor
        {
            get { return (bool)GetValue(BorderUsesBackColorProperty); }
            set { SetValue(BorderUsesBackColorProperty, value); }
        }

        public double LineWidth
        {
            get { return (double)GetValue(LineWidthProperty); }
            set { SetValue(LineWidthProperty, value); }
        }

        /// <summary>
        /// Setting Blink also registers or unregisters this control with BlinkTimer.
        /// </summary>
        public bool Blink
        {
            get { return (bool)GetValue(BlinkProperty); }
            set
            {
                SetValue(BlinkProperty, value);
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Drawing waits for Loaded, where the explicit Width and Height and the other properties
        /// are read.
        /// </summary>
        public Scale()
        {
            InitializeComponent();

            Loaded += new RoutedEventHandler(Scale_Loaded);
        }

        #endregion

        #region Private Methods

        private void Scale_Loaded(object sender, RoutedEventArgs e)
        {
            // Background is copied only here; a later change to the control's Background does not
            // reach LayoutRoot.
            LayoutRoot.Background = Background;

            m_scaleBorder = new PanelControl();
            m_scaleBorder.Width = Width;
            m_scaleBorder.Height = Height;
            LayoutRoot.Children.Add(m_scaleBorder);

            // The canvas is added after the border panel, so the tick path is drawn over the
            // border.
            m_scaleCanvas = new Canvas();
            m_scaleCanvas.Width = Width;
            m_scaleCanvas.Height = Height;
            LayoutRoot.Children.Add(m_scaleCanvas);

            double x = 0, y = 0, w = Width, h = Height;

             // The drawing area is inset by BorderWidth on every side so the ticks stay inside the
             // frame. For example, a 120 by 40 control with BorderWidth 2 gets a 116 by 36 area
             // starting at (2,2).
             m_pathforScale = GeneratePathForScale(x + BorderWidth,y + BorderWidth,w - 2*BorderWidth,h - 2*BorderWidth);
            m_pathforScale.Stroke = Foreground;
            m_pathforScale.StrokeThickness = LineWidth;
            m_pathforScale.StrokeEndLineCap = PenLineCap.Round;
            m_pathforScale.StrokeLineJoin = PenLineJoin.Round;
            m_pathforScale.StrokeStartLineCap = PenLineCap.Round;

            // Dash lengths in a StrokeDashArray are multiples of StrokeThickness, so these
            // patterns scale with LineWidth. A null or unrecognized LineStyle matches no case and
            // leaves a solid line.
            System.Windows.Media.DoubleCollection dashes = new System.Windows.Media.DoubleCollection();
 		    switch(LineStyle) 
 		    {
                case "none":
                    // This runs after LineWidth was applied above, so it overrides that value and
                    // the path stays present but invisible.
                    m_pathforScale.StrokeThickness = 0;
                    break;
                case "solid":
                    break;
                case "dot":
                    dashes.Add(4);
                    dashes.Add(4);
                    m_pathforScale.StrokeDashArray = dashes;
                    m_pathforScale.StrokeDashCap = PenLineCap.Round;
                    break;

                case "dash":
                    dashes.Add(22);
                    dashes.Add(8);
                    m_pathforScale.StrokeDashArray = dashes;
                    break;
                case "dash dot":
                case "dashDot":
                    dashes.Add(11);
                    dashes.Add(8);
                    dashes.Add(4);
                    dashes.Add(8);
                    m_pathforScale.StrokeDashArray = dashes;
                    m_pathforScale.StrokeDashCap = PenLineCap.Round;
                    break;
                case "dash dot dot":
                case "dashDotDot":
                    dashes.Add(11);
                    dashes.Add(4);
                    dashes.Add(4);
                    dashes.Add(4);
                    dashes.Add(4);
                    dashes.Add(4);
                    m_pathforScale.StrokeDashArray = dashes;
                    m_pathforScale.StrokeDashCap = PenLineCap.Round;
                    break;

            }

            m_scaleCanvas.Children.Add(m_pathforScale);

            {
                // BorderColorL and BorderColorH are passed straight to PanelControl together with
                // BorderStyle; how they are drawn is up to that control.
                m_scaleBorder.BorderThickness = new Thickness(BorderWidth);
                m_scaleBorder.BorderBrushL = BorderColorL;
                m_scaleBorder.BorderBrushH = BorderColorH;
                m_scaleBorder.BorderStyle = BorderStyle;
                // With BorderUsesBackColor set, the frame is painted with the background brush, so
                // it blends into the fill but keeps its width.
                if (!BorderUsesBackColor)
                {
                    m_scaleBorder.BorderBrush = BorderColor;
                }
                else
                {
                    m_scaleBorder.BorderBrush = Background;
                }
            }
        }

        /// <summary>
        /// Builds path markup as a string. It first draws one baseline along the edge the ticks
        /// grow from. It then places a major tick at each of MajorTicks evenly spaced positions,
        /// both ends included, and MinorTicks evenly spaced minor ticks in each gap between
        /// neighbouring majors. Major ticks span the full depth of the area and minor ticks half of
        /// it. The string is placed into a Path element and parsed with XamlReader.
        /// </summary>
        private Path GeneratePathForScale(double x, double y, double w, double h)
        {
            int major = MajorTicks;
            int minor = MinorTicks;
            double len;
            double minorLen;

            string s = null; 
            
            // $1$ is a placeholder that is replaced by the generated geometry before parsing.
            string xaml =
                "<Path xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" " +
                "xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" Data=\"$1$\" />";

            // Direction names are matched case-sensitively, and each case sets where the baseline
            // sits and which way the ticks point. For example, with x=2, y=2, w=100, h=20,
            // MajorTicks 3 and MinorTicks 1, "up" puts the baseline at y=22. The majors sit at
            // x=2, 52 and 102 and rise 20 to y=2. The minors sit at x=27 and 77 and rise 10 to
            // y=12.
            switch(TickDirection)
	        {
                case "up":
                {
                    double sy;

		            len = h;
                    minorLen = len/2.0;

                     sy = y + h;
                    // Invariant formatting keeps a dot as the decimal separator, because in
                    // cultures that write decimals with a comma the path markup would read that
                    // comma as a coordinate separator.
                    s = String.Format(System.Globalization.NumberFormatInfo.InvariantInfo, "M {0},{1} L {2},{3} ", x, sy, x + w, sy);

                    for(int i=0; i<major; i++)
                    {
                        double xMajor, yMajor1, yMajor2;
                        xMajor = x + i * w / (major - 1);
                        yMajor1 = sy;
                        yMajor2 = yMajor1 - len;
                        s = s + String.Format(System.Globalization.NumberFormatInfo.InvariantInfo, "M {0},{1} L {2},{3} ", xMajor, yMajor1, xMajor, yMajor2);

                        // Minor ticks are placed only after a major that has a next major, so none
                        // reach past the last one.
                        if( i < major - 1)
                        {
                            for(int j=1; j<minor+1; j++)
                            {
                                double xMinor, yMinor1, yMinor2;
                                // Each gap of w/(major-1) is split into minor+1 equal parts, and j
                                // from 1 to minor picks the interior points.
                                xMinor = x + i * w/(major-1) + j * (w/(major-1))/(minor + 1);
                                yMinor1 = sy;
                                yMinor2 = yMinor1 - minorLen;
                                s = s + String.Format(System.Globalization.NumberFormatInfo.InvariantInfo, "M {0},{1} L {2},{3} ", xMinor, yMinor1, xMinor, yMinor2);
                           }
                        }
                    }
                }
                break;

                // Mirror of "up": the baseline lies on the top edge and the ticks grow downward by
                // the same lengths.
                case "down":
                {
		            len = h;
                    minorLen = len/2.0;

                    s = String.Format(System.Globalization.NumberFormatInfo.InvariantInfo, "M {0},{1} L {2},{3} ", x, y, x + w, y);

                    for(int i=0; i<major; i++)
                    {
                        double xMajor, yMajor1, yMajor2;
                        xMajor = x + i * w / (major - 1);
                        yMajor1 = y;
                        yMajor2 = yMajor1 + len;
                        s = s + String.Format(System.Globalization.NumberFormatInfo.InvariantInfo, "M {0},{1} L {2},{3} ", xMajor, yMajor1, xMajor, yMajor2);

                        if( i < major - 1)
                        {
                            for(int j=1; j<minor+1; j++)
                            {
                                double xMinor, yMinor1, yMinor2;                                
                                xMinor = x + i * w/(major-1) + j * (w/(major-1))/(minor + 1);
                                yMinor1 = y;
                                yMinor2 = yMinor1 + minorLen;
                                s = s + String.Format(System.Globalization.NumberFormatInfo.InvariantInfo, "M {0},{1} L {2},{3} ", xMinor, yMinor1, xMinor, yMinor2);
                            }
                        }
                    }
                }
                break;

                // Vertical scale: the baseline lies on the right edge and the ticks extend left,
                // the full width for majors and half of it for minors. They are spaced down the
                // height the same way the horizontal cases space them across the width.
                case "left":
                {
                    double sx;

		            len = w;
                    minorLen = len/2.0;

                    sx = x + w;
                    s = String.Format(System.Globalization.NumberFormatInfo.InvariantInfo, "M {0},{1} L {2},{3} ", sx, y, sx, y + h);

                    for(int i=0; i<major; i++)
                    {
                        double xMajor1, xMajor2, yMajor;
                        xMajor1 = sx;
                        xMajor2 = xMajor1 - len;
                        yMajor = y + i * h / (major - 1);
                        s = s + String.Format(System.Globalization.NumberFormatInfo.InvariantInfo, "M {0},{1} L {2},{3} ", xMajor1, yMajor, xMajor2, yMajor);

                        if( i < major - 1)
                        {
                            for(int j=1; j<minor+1; j++)
                            {
                                double xMinor1, xMinor2, yMinor;                                
                                xMinor1 = sx;
                                xMinor2 = xMinor1 - minorLen;
                                yMinor = y + i * h/(major-1) + j * (h/(major-1))/(minor + 1);
                                s = s + String.Format(System.Globalization.NumberFormatInfo.InvariantInfo, "M {0},{1} L {2},{3} ", xMinor1, yMinor, xMinor2, yMinor);
                            }
                        }
                    }
                }
                break;

                // The baseline lies on the left edge and the ticks extend right.
                case "right":
                {
		            len = w;
                    minorLen = len/2.0;

                    s = String.Format(System.Globalization.NumberFormatInfo.InvariantInfo, "M {0},{1} L {2},{3} ", x, y, x, y + h);

                    for(int i=0; i<major; i++)
                    {
                        double xMajor1, xMajor2, yMajor;                                
                        xMajor1 = x;
                        xMajor2 = xMajor1 + len;
                        yMajor = y + i * h / (major -1);                        
                        s = s + String.Format(System.Globalization.NumberFormatInfo.InvariantInfo, "M {0},{1} L {2},{3} ", xMajor1, yMajor, xMajor2, yMajor);
                        if( i < major - 1)
                        {
                            for(int j=1; j<minor+1; j++)
                            {
                                double xMinor1, xMinor2, yMinor;                                
                                xMinor1 = x;
                                xMinor2 = xMinor1 + minorLen;
                                yMinor = y + i * h/(major-1) + j * (h/(major-1))/(minor + 1);
                                s = s + String.Format(System.Globalization.NumberFormatInfo.InvariantInfo, "M {0},{1} L {2},{3} ", xMinor1, yMinor, xMinor2, yMinor);
                            }
                        }
                    }
                }                
                break;
                
            }

            xaml = xaml.Replace("$1$",s);
            // The cast holds because the root element of the markup is a Path.
            return (Path)XamlReader.Parse(xaml);
        }
        #endregion


        #region IWireframe Members
        /// <summary>
        /// Each source's flag is set at most once, and a repeat call from the same source returns
        /// early. The outline appears only when this call moves the control from no flags to at
        /// least one. Loaded must have run first, because this hides the border and canvas created
        /// there.
        /// </summary>
        public void EnableWireframe(ObraTra.Client.Framework.WireframeSource wireframeSource)
        {
            bool enabled = IsWireframed();
            if (wireframeSource == ObraTra.Client.Framework.WireframeSource.ObjectConnectionWireframe)
            {
                if (m_objectWireframe) return;
                m_objectWireframe = true;
            }
            else if (wireframeSource == ObraTra.Client.Framework.WireframeSource.ObjectAnimationWireframe)
            {
                if (m_objectAnimationWireframe) return;
                m_objectAnimationWireframe = true;
            }
            else if (wireframeSource == ObraTra.Client.Framework.WireframeSource.GroupAnimationWireframe)
            {
                if (m_groupAnimationWireframe) return;
                m_groupAnimationWireframe = true;
            }

            if (IsWireframed() && !enabled)
            {
                if (null == m_wireframe)
                {
                    // The outline is sized from Width and Height when it is first used; later size
                    // changes are not applied to it.
                    m_wireframe = new Rectangle();
                    m_wireframe.Width = Width;
                    m_wireframe.Height = Height;
                    m_wireframe.Fill = ControlUtilities.TransparentBrush;
                    m_wireframe.Stroke = ControlUtilities.BlackBrush;
                    LayoutRoot.Children.Add(m_wireframe);
                }
                m_scaleBorder.Visibility = Visibility.Collapsed;
                m_scaleCanvas.Visibility = Visibility.Collapsed;
                m_wireframe.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Clears the flag for the given source and restores the scale only when no flag remains.
        /// m_wireframe is non-null here, because any set flag means EnableWireframe already went
        /// through its creation step.
        /// </summary>
        public void DisableWireframe(ObraTra.Client.Framework.WireframeSource wireframeSource)
        {
            bool enabled = IsWireframed();
            if (!enabled)
            {
                // if was not wireframed then all these restore operations are not needed
                return;
            }
            if (wireframeSource == ObraTra.Client.Framework.WireframeSource.ObjectConnectionWireframe)
            {
                m_objectWireframe = false;
            }
            else if (wireframeSource == ObraTra.Client.Framework.WireframeSource.ObjectAnimationWireframe)
            {
                m_objectAnimationWireframe = false;
            }
            else if (wireframeSource == ObraTra.Client.Framework.WireframeSource.GroupAnimationWireframe)
            {
                m_groupAnimationWireframe = false;
            }
            // After the early return, enabled is always true here, so this test only checks that
            // no flag remains.
            if (!IsWireframed() && enabled)
            {
                m_scaleBorder.Visibility = Visibility.Visible;
                m_scaleCanvas.Visibility = Visibility.Visible;
                m_wireframe.Visibility = Visibility.Collapsed;
            }
        }

        public bool IsWireframed()
        {
            return m_objectWireframe || m_objectAnimationWireframe || m_groupAnimationWireframe;
        }

        #endregion

        #region IBlinkable Members

        /// <summary>
        /// Only the opacity of the tick path changes, so the border stays visible. BlinkTimer
        /// decides the opacity for each phase.
        /// </summary>
        public void OnBlink(bool BlinkOn)
        {
            // show/hide the scale path
            if (m_pathforScale != null)
            {
                m_pathforScale.Opacity = BlinkTimer.GetOpacity(BlinkOn);
            }
        }

        #endregion
    }
}
