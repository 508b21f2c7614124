/*
 * Draws a rectangular panel with a background colour given as a string and a border in one of five
 * styles, built as path geometries and exposed through dependency properties. Setting BorderStyle
 * parses the name into BorderStyleType, whose change callback calls SetBorder. SetBorder picks a
 * builder that fills the four border geometries, PanelBorderThickness and PanelBorderMargin from
 * the current Width, Height and BorderThickness. BorderBrushH and BorderBrushL feed the top and
 * bottom brushes, swapped for Inset. OnApplyTemplate fetches the Background shape and
 * BorderContainer grid, sets the background brush and redraws the border. Three wireframe flags
 * and a blink setting then change that shape's fill and stroke, or hide the border grid.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using ObraTra.Client.Framework;
using ObraTra.Client.Toolkit.Utilities;

namespace ObraTra.Client.Controls
{
    [TemplatePart(Name = "Background", Type = typeof(Shape))]
    [TemplatePart(Name = "TopBorderBrush", Type = typeof(Brush))]
    [TemplatePart(Name = "BorderContainer", Type = typeof(Grid))]
    public class PanelControl : Control, IWireframe, IBlinkable
    {
        internal const string RootElementName = "Background"; //Must match the TemplatePart attribute above
        internal const string BorderContainerElementName = "BorderContainer"; //Must match the TemplatePart attribute above
        internal const string TopBorderBrushElementName = "TopBorderBrush";

        public static readonly DependencyProperty TopBorderBrushProperty = DependencyProperty.Register("TopBorderBrush", typeof(Brush), typeof(PanelControl), null);
        public static readonly DependencyProperty BottomBorderBrushProperty = DependencyProperty.Register("BottomBorderBrush", typeof(Brush), typeof(PanelControl), null);
        public static readonly DependencyProperty TopOuterBorderDataProperty = DependencyProperty.Register("TopOuterBorderData", typeof(PathGeometry), typeof(PanelControl), null);
        public static readonly DependencyProperty TopInnerBorderDataProperty = DependencyProperty.Register("TopInnerBorderData", typeof(PathGeometry), typeof(PanelControl), null);
        public static readonly DependencyProperty BottomOuterBorderDataProperty = DependencyProperty.Register("BottomOuterBorderData", typeof(PathGeometry), typeof(PanelControl), null);
        public static readonly DependencyProperty BottomInnerBorderDataProperty = DependencyProperty.Register("BottomInnerBorderData", typeof(PathGeometry), typeof(PanelControl), null);

        /// <summary>
        /// Defaults to None, and every change goes through OnBorderStyleTypeChanged, so the border
        /// geometry is rebuilt whenever the style changes.
        /// </summary>
        public static readonly DependencyProperty BorderStyleTypeProperty = DependencyProperty.Register("BorderStyleType", typeof(BorderType), typeof(PanelControl), new PropertyMetadata(BorderType.None, OnBorderStyleTypeChanged));
        public static readonly DependencyProperty PanelBorderThicknessProperty = DependencyProperty.Register("PanelBorderThickness", typeof(double), typeof(PanelControl), null);
        public static readonly DependencyProperty PanelBorderMarginProperty = DependencyProperty.Register("PanelBorderMargin", typeof(Thickness), typeof(PanelControl), null);
        /// <summary>
        /// H and L are the two border brushes: H goes to the top and left bevel and L to the bottom
        /// and right, except in Inset, where they are swapped.
        /// </summary>
        public static readonly DependencyProperty BorderBrushHProperty = DependencyProperty.Register("BorderBrushH", typeof(Brush), typeof(PanelControl), new PropertyMetadata(OnBorderBrushHChanged));
        public static readonly DependencyProperty BorderBrushLProperty = DependencyProperty.Register("BorderBrushL", typeof(Brush), typeof(PanelControl), new PropertyMetadata(OnBorderBrushLChanged));
        public static readonly DependencyProperty BackColorProperty = DependencyProperty.Register("BackColor", typeof(string), typeof(PanelControl), null);
        public static readonly DependencyProperty WallPaperProperty = DependencyProperty.Register("WallPaper", typeof(bool), typeof(PanelControl), null);

        public Brush TopBorderBrush
        {
            get { return (Brush)GetValue(TopBorderBrushProperty); }
            set { SetValue(TopBorderBrushProperty, value); }
        }

        public Brush BottomBorderBrush
        {
            get { return (Brush)GetValue(BottomBorderBrushProperty); }
            set { SetValue(BottomBorderBrushProperty, value); }
        }

        public PathGeometry TopOuterBorderData
        {
            get { return (PathGeometry)GetValue(TopOuterBorderDataProperty); }
            set { SetValue(TopOuterBorderDataProperty, value); }
        }

        public PathGeometry TopInnerBorderData
        {
            get { return (PathGeometry)GetValue(TopInnerBorderDataProperty); }
            set { SetValue(TopInnerBorderDataProperty, value); }
        }

        public PathGeometry BottomOuterBorderData
        {
            get { return (PathGeometry)GetValue(BottomOuterBorderDataProperty); }
            set { SetValue(BottomOuterBorderDataProperty, value); }
        }

        public PathGeometry BottomInnerBorderData
        {
            get { return (PathGeometry)GetValue(BottomInnerBorderDataProperty); }
            set { SetValue(BottomInnerBorderDataProperty, value); }
        }

        public static void OnBorderStyleTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The border is set here rather than in the wrapper, so a value the display's XAML
            // writes past the wrapper sets it too.
            PanelControl panel = d as PanelControl;
            // SetBorder reads Width, Height and BorderThickness as they are at this moment, so the
            // geometry is only as current as the last call.
            panel.SetBorder();
        }

        public BorderType BorderStyleType
        {
            get { return (BorderType)GetValue(BorderStyleTypeProperty); }
            set 
            {
                SetValue(BorderStyleTypeProperty, value);
            }
        }

        public double PanelBorderThickness
        {
            get { return (double)GetValue(PanelBorderThicknessProperty); }
            set { SetValue(PanelBorderThicknessProperty, value); }
        }

        public Thickness PanelBorderMargin
        {
            get { return (Thickness)GetValue(PanelBorderMarginProperty); }
            set { SetValue(PanelBorderMarginProperty, value); }
        }

        public Brush BorderBrushH
        {
            get { return (Brush)GetValue(BorderBrushHProperty); }
            set 
            {
                SetValue(BorderBrushHProperty, value); 
            }
        }

        public static void OnBorderBrushHChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PanelControl panel = d as PanelControl;
            // The plain copy comes first and BorderHLChanged then overrides it for Inset. Example:
            // Inset with H white and L gray ends with a gray top and a white bottom.
            panel.TopBorderBrush = panel.BorderBrushH;
            panel.BorderHLChanged();
        }

        public Brush BorderBrushL
        {
            get { return (Brush)GetValue(BorderBrushLProperty); }
            set 
            { 
                SetValue(BorderBrushLProperty, value); 
            }
        }

        public static void OnBorderBrushLChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PanelControl panel = d as PanelControl;
            panel.BottomBorderBrush = panel.BorderBrushL;
            panel.BorderHLChanged();
        }

        public string BackColor
        {
            get { return (string)GetValue(BackColorProperty); }
            set { SetValue(BackColorProperty, value); }
        }

        public bool WallPaper
        {
            get { return (bool)GetValue(WallPaperProperty); }
            set { SetValue(WallPaperProperty, value); }
        }

        /// <summary>
        /// Backs Blink, and each set of Blink adds the panel to BlinkTimer or removes it, even when
        /// the value is unchanged.
        /// </summary>
        private bool m_blink = false;
        public bool Blink
        {
            get
            {
                return m_blink;
            }
            set
            {
                m_blink = value;
                if (value)
                {
                    BlinkTimer.Add(this);
                }
                else
                {
                    BlinkTimer.Remove(this);
                }
            }
        }

        /// <summary>
        /// Three separate wireframe sources. The panel counts as wireframed while any one of them
        /// is set, so one source clearing does not undo another.
        /// </summary>
        private bool m_objectWireframe = false;
        private bool m_objectAnimationWireframe = false;
        private bool m_groupAnimationWireframe = false;

        public enum BorderType
        {
            None,
            Line,
            Raised,
            Inset,
            RaisedInset
        }

        private string m_borderStyle = null;
        public string BorderStyle
        {
            get { return m_borderStyle; }
            set 
            { 
                m_borderStyle = value;
                // Enum.Parse ignores case here, so "raised" gives Raised. A null, empty or unknown
                // name throws and falls back to None. A numeric string such as "9" parses without
                // error to an undefined value, which SetBorder's default case also draws as None.
                try
                {
                    BorderStyleType = (BorderType)Enum.Parse(typeof(BorderType), value, true);
                }
                catch
                {
                    BorderStyleType = BorderType.None;
                }
            }
        }

        internal Shape m_background = null;
        internal Grid m_borderContainer = null;
        /// <summary>
        /// Kept separately from the shape's Fill so DisableWireframe can restore the real
        /// background after wireframe mode swaps in a transparent fill.
        /// </summary>
        private Brush _backgroundBrush;

        public Brush BackgroundBrush
        {
            get { return _backgroundBrush; }
            set { _backgroundBrush = value; }
        }

        private void BorderHLChanged()
        {
            // Only Inset swaps the brushes. The other styles keep H on top and L on the bottom as
            // the change callbacks set them.
            if (BorderStyleType == BorderType.Inset)
            {
                TopBorderBrush = BorderBrushL;
                BottomBorderBrush = BorderBrushH;
            }
        }

        //Fetch the named template parts from the style (i.e. Background, BorderContainer)
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Both casts assume the template supplies these parts. The code below uses
            // m_background without a null check.
            m_background = (Shape)GetTemplateChild(RootElementName);
            m_borderContainer = (Grid)GetTemplateChild(BorderContainerElementName);

            // An empty BackColor is written back as "Transparent", so OnBlink's comparison with
            // "Transparent" also skips panels that never set a colour.
            BackColor = string.IsNullOrEmpty(BackColor) ? "Transparent" : BackColor;
            BackgroundBrush = new SolidColorBrush(FrameworkUtils.ConvertColorFromString(BackColor.ToLower()));
            m_background.Fill = BackgroundBrush;
            // The brushes are copied again here because the change callbacks may have run before
            // the template existed. SetBorder then applies the Inset swap.
            TopBorderBrush = BorderBrushH;
            BottomBorderBrush = BorderBrushL;

            SetBorder();
        }

        public void SetBorder()
        {
            // Each case rewrites all four geometries and both thickness values, so switching
            // styles leaves nothing from the previous one.
            switch (BorderStyleType)
            {
                case BorderType.None:
                    SetNoneBorder();
                    break;
                case BorderType.Line:
                    SetLineBorder();
                    break;
                case BorderType.Inset:
                    SetInsetBorder();
                    break;
                case BorderType.Raised:
                    SetRaisedBorder();
                    break;
                case BorderType.RaisedInset:
                    SetRaisedInsetBorder();
                    break;
                default:
                    SetNoneBorder();
                    break;
            }
        }

        private void SetNoneBorder()
        {
            // Fresh empty geometries clear any bevel a previous style drew.
            TopOuterBorderData = new PathGeometry();
            TopInnerBorderData = new PathGeometry();
            BottomInnerBorderData = new PathGeometry();
            BottomOuterBorderData = new PathGeometry();

            PanelBorderThickness = 0;
            PanelBorderMargin = new Thickness(0);
        }

        private void SetLineBorder()
        {
            TopOuterBorderData = new PathGeometry();
            TopInnerBorderData = new PathGeometry();
            BottomInnerBorderData = new PathGeometry();
            BottomOuterBorderData = new PathGeometry();

            // The line style draws no bevel paths and only passes the bottom value of
            // BorderThickness on as a single uniform thickness.
            PanelBorderThickness = BorderThickness.Bottom;
            PanelBorderMargin = new Thickness(0);
        }

        private void SetRaisedBorder()
        {
            TopBorderBrush = BorderBrushH;
            BottomBorderBrush = BorderBrushL;

            // The bevel width is taken from the top thickness only. The other three sides of
            // BorderThickness are ignored.
            double w = BorderThickness.Top;

            // InvariantCulture keeps decimal points as '.', because a culture's ',' decimal
            // separator would clash with the comma between coordinates. Example: Width 100, Height
            // 50 and w 3 give an L-shaped strip through (0,0) (100,0) (97,3) (3,3) (3,47) (0,50)
            // that covers the top and left edges.
            TopOuterBorderData = PathGeometryParser.Parse(String.Format(CultureInfo.InvariantCulture, "M 0,0 L {0},0 L {1},{2} L {3},{4} L {5},{6} L 0,{7} L 0,0 Z", Width, Width - w, w, w, w, w, Height - w, Height));
            TopInnerBorderData = new PathGeometry();
            PanelBorderThickness = 0;
            PanelBorderMargin = new Thickness(0);
            BottomInnerBorderData = new PathGeometry();
            // The same example gives (0,50) (100,50) (100,0) (97,3) (97,47) (3,47), the matching
            // strip along the bottom and right edges, so the two paths together frame the panel
            // with a band w wide.
            BottomOuterBorderData = PathGeometryParser.Parse(String.Format(CultureInfo.InvariantCulture, "M 0,{0} L {1},{2} L {3},0 L {4},{5} L {6},{7} L {8},{9} L 0,{10} Z", Height, Width, Height, Width, Width - w, w, Width - w, Height - w, w, Height - w, Height));
        }

        private void SetInsetBorder()
        {
            // Reuses the raised geometry and only swaps the brushes afterwards, so the light edge
            // lands at the bottom right and the panel looks sunken rather than raised.
            SetRaisedBorder();
            TopBorderBrush = BorderBrushL;
            BottomBorderBrush = BorderBrushH;
        }

        private void SetRaisedInsetBorder()
        {
            TopBorderBrush = BorderBrushH;
            BottomBorderBrush = BorderBrushL;
        
            // The top thickness is truncated to an integer and split into an outer shadow band and
            // an inner band pt. MLW, MTH and MRW are the left, top and right widths used for the
            // bevel paths.
            int pt = (int) BorderThickness.Top;

            double shadowThickness;
            double MLW;
            double MTH;
            double MRW;

            switch (pt)
            {
                case 0:
                    shadowThickness = MLW = MTH = MRW = 0;
                    pt = 0;
                    break;
                // At thickness 1 only the outer shadow and its right and bottom band get width 1.
                // MLW and MTH stay 0, so the inner bevel has no depth.
                case 1:
                    shadowThickness = MRW = 1;
                    MLW = MTH = 0;
                    pt = 0;
                    break;
                case 2:
                    shadowThickness = MLW = MTH = MRW = 1;
                    pt = 0;
                    break;
                case 3:
                    shadowThickness = MLW = MTH = MRW = 1;
                    pt = 1;
                    break;
                case 4:
                    shadowThickness = MLW = MTH = MRW = 2;
                    pt = 0;
                    break;
                default:
                    // Above 4 the outer band stays at 2 and the rest goes inward. Example:
                    // thickness 7 gives shadow 2 and pt 3, so PanelBorderThickness becomes 3 and
                    // the margin 2.
                    shadowThickness = MLW = MTH = MRW = 2;
                    pt = pt - 4;
                    break;
            }

            PanelBorderThickness = pt;

            // The outer top and left band is shaped like the raised border's, but its width is
            // shadowThickness.
            TopOuterBorderData = PathGeometryParser.Parse(String.Format(CultureInfo.InvariantCulture, "M 0,0 L {0},0 L {1},{2} L {3},{4} L {5},{6} L 0,{7} L 0,0 Z", Width, Width - shadowThickness, shadowThickness, shadowThickness, shadowThickness, shadowThickness, Height - shadowThickness, Height));
            // The inner top and left bevel starts shadowThickness + pt in from the edge, so the
            // band pt lies between it and the outer shadow. Its depth comes from MTH and MLW.
            TopInnerBorderData = PathGeometryParser.Parse(String.Format(CultureInfo.InvariantCulture, "M {0},{1} L {2},{3} L {4},{5} L {6},{7} L {8},{9} L {10},{11} L {12},{13} Z", shadowThickness + pt, shadowThickness + pt, Width - MRW - pt, shadowThickness + pt, Width - MRW - pt - MLW, shadowThickness + pt + MTH, shadowThickness + pt + MTH, shadowThickness + pt + MTH, shadowThickness + pt + MTH, Height - MRW - pt - MLW, shadowThickness + pt, Height - MRW - pt, shadowThickness + pt, shadowThickness + pt));
            // The margin equals the outer shadow width, so anything placed with it sits just
            // inside the outer bevel.
            PanelBorderMargin = new Thickness(shadowThickness);
            BottomInnerBorderData = PathGeometryParser.Parse(String.Format(CultureInfo.InvariantCulture, "M {0},{1} L {2},{3} L {4},{5} L {6},{7} L {8},{9} L {10},{11} L {12},{13} Z", shadowThickness + pt, Height - MRW - pt, Width - MRW - pt, Height - MRW - pt, Width - MRW - pt, shadowThickness + pt, Width - MRW - pt - MLW, shadowThickness + pt + MLW, Width - MRW - pt - MLW, Height - MRW - pt - MLW, shadowThickness + pt + MTH, Height - MRW - pt - MLW, shadowThickness + pt, Height - MRW - pt));
            // The outer bottom and right band uses MRW as its width. At thickness 1 that is the
            // only band with any width, since MLW and MTH are 0.
            BottomOuterBorderData = PathGeometryParser.Parse(String.Format(CultureInfo.InvariantCulture, "M 0,{0} L {1},{2} L {3},0 L {4},{5} L {6},{7} L {8},{9} L 0,{10} Z", Height, Width, Height, Width, Width - MRW, MRW, Width - MRW, Height - MRW, MRW, Height - MRW, Height));
        }

        public PanelControl()
        {
            DefaultStyleKey = typeof(PanelControl); //ensures the control gets its appearance from the default style in generic.xaml

            //if we're in the designer, give us some size for ease of use
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                Width = 100;
                Height = 100;
            }

            // The handler only calls ApplyTemplate. WPF and Silverlight call OnApplyTemplate from
            // there only when the template's visual tree is newly built, so the template parts get
            // fetched once layout has run.
            this.LayoutUpdated += new EventHandler(Panel_LayoutUpdated);
        }

        private void Panel_LayoutUpdated(object sender, EventArgs e)
        {
            ApplyTemplate();
        }

        #region IBlinkable
        public void OnBlink(bool BlinkOn)
        {
            // Panels with a transparent background, or before the template is applied, are left
            // alone. Otherwise the fill brush's opacity follows the value BlinkTimer.GetOpacity
            // returns for the on or off phase.
            if (m_background != null && m_background.Fill != null && !String.Equals(BackColor, "Transparent", StringComparison.OrdinalIgnoreCase))
            {
                m_background.Fill.Opacity = BlinkTimer.GetOpacity(BlinkOn);
            }
        }
        #endregion

        #region IWireframe
        public void EnableWireframe(WireframeSource wireframeSource)
        {
            // Captured before the flag is set, so the visuals only change on the move from no
            // source to at least one. A second source, or a repeated call, does not apply them
            // again.
            bool wasWireframed = IsWireframed();

            switch (wireframeSource)
            {
                case WireframeSource.ObjectConnectionWireframe:
                    m_objectWireframe = true;
                    break;
                case WireframeSource.ObjectAnimationWireframe:
                    m_objectAnimationWireframe = true;
                    break;
                case WireframeSource.GroupAnimationWireframe:
                    m_groupAnimationWireframe = true;
                    break;
            }

            // Without the template part only the flag is recorded and the visuals are left as they
            // are. In wireframe mode the border grid is collapsed and the background becomes a
            // transparent fill with a black outline.
            if (m_background != null && IsWireframed() && !wasWireframed)
            {
                m_borderContainer.Visibility = Visibility.Collapsed;
                m_background.Fill = ControlUtilities.TransparentBrush;
                m_background.Stroke = ControlUtilities.BlackBrush;
            }
        }

        public void DisableWireframe(WireframeSource wireframeSource)
        {
            // Nothing to clear if no source is active. This also keeps the restore below from
            // running on a panel that was never wireframed.
            if (IsWireframed() == false)
            {
                return;
            }

            switch (wireframeSource)
            {
                case WireframeSource.ObjectConnectionWireframe:
                    m_objectWireframe = false;
                    break;
                case WireframeSource.ObjectAnimationWireframe:
                    m_objectAnimationWireframe = false;
                    break;
                case WireframeSource.GroupAnimationWireframe:
                    m_groupAnimationWireframe = false;
                    break;
            }

            // The normal look comes back only when the last active source clears. Example: with
            // the connection and group sources both set, disabling the group source leaves the
            // panel wireframed.
            if (m_background != null && (IsWireframed() == false))
            {
                m_borderContainer.Visibility = Visibility.Visible;
                m_background.Fill = BackgroundBrush;
                m_background.Stroke = ControlUtilities.TransparentBrush;
            }
        }

        public bool IsWireframed()
        {
            // True while any of the three sources is set. Both EnableWireframe and
            // DisableWireframe use this to detect the moves into and out of wireframe mode.
            return (m_objectWireframe || m_objectAnimationWireframe || m_groupAnimationWireframe);
        }
        #endregion
    }
}
