using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Shapes;
using ObraTra.Client.API;
using ObraTra.Client.Framework;
using ObraTra.Client.Util;
using ObraTra.Util;
using LDWebService = ObraTra.Client.Util.LDWebService;

namespace ObraTra.Client.Controls
{
    /// <summary>
    /// Base class for the navigation buttons. Clicking calls ExecuteCommand, which does nothing
    /// here; derived classes override it. The template must provide every listed part, because they
    /// are used without null checks once the template is applied.
    /// </summary>
    [TemplatePart(Name = "TouchBorder", Type = typeof(Shape))]
    [TemplatePart(Name = "BorderElement", Type = typeof(PanelControl))]
    [TemplatePart(Name = "TextElement", Type = typeof(Text))]
    [TemplatePart(Name = "WireframeElement", Type = typeof(Shape))]
    [TemplatePart(Name = "RootElement", Type = typeof(Grid))]
    [TemplatePart(Name = "BackgroundElement", Type = typeof(Shape))]
    [TemplatePart(Name = "ImageElement", Type = typeof(ImageControl))]
    public class NavigationButtonME : Button, IWireframe, IStringValueUpdateSingleStateSubscriber, IBlinkable, ICompoundControl, IRamlClickable
    {
        #region Fields

        protected static Brush BorderDownBrush = new SolidColorBrush(System.Windows.Media.Colors.Yellow);

        /// <summary>
        /// Matched case-insensitively against the property name given to OnValueChanged.
        /// </summary>
        protected const string CAPTION_PROPERTY = "Caption";

        /// <summary>
        /// Identifies the <see cref="CaptionProperty"/> dependency property
        /// </summary>
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(Caption),
            typeof(NavigationButtonME), null);

        /// <summary>
        /// Identifies the <see cref="ImageSettingsProperty"/> dependency property
        /// </summary>
        public static readonly DependencyProperty ImageSettingsProperty =
            DependencyProperty.Register("ImageSettings", typeof(ImageSettings),
            typeof(NavigationButtonME), null);

        /// <summary>
        /// Identifies the <see cref="BorderStyleProperty"/> dependency property
        /// </summary>
        public static readonly DependencyProperty BorderStyleProperty =
            DependencyProperty.Register("BorderStyle", typeof(string),
            typeof(NavigationButtonME), null);

        /// <summary>
        /// Identifies the <see cref="HighlightColorProperty"/> dependency property
        /// </summary>
        public static readonly DependencyProperty HighlightColorProperty =
            DependencyProperty.Register("HighlightColor", typeof(SolidColorBrush),
            typeof(NavigationButtonME), null);

        internal const string RootElementName = "RootElement";
        internal const string BackgroundElementName = "BackgroundElement";
        internal const string ImageElementName = "ImageElement";
        internal const string BorderElementName = "BorderElement";
        internal const string TextElementName = "TextElement";
        internal const string WireframeElementName = "WireframeElement";
        internal const string TouchBorderElementName = "TouchBorder";

        internal Grid m_root;
        internal Shape m_background;
        internal ImageControl m_image;
        internal PanelControl m_border;
        internal Text m_text;
        internal Shape m_wireframe;
        internal Shape m_touchBorder;

        protected bool m_BorderNeeded;
        protected bool m_BackStyleSolid;
        protected bool m_captionOnBorder;
        protected bool m_IsValueTriggerType;
        protected bool m_objectWireframe;
        protected bool m_objectAnimationWireframe;
        protected bool m_groupAnimationWireframe;
        protected DisplayManager m_displayManager;
        protected Display m_display;

        private List<Point> m_PointsForBounds;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="NavigationButtonME"/> class.
        /// </summary>
        public NavigationButtonME()
        {
            // This uses the fixed type rather than GetType(), so derived buttons share this
            // class's default style unless they set their own key.
            DefaultStyleKey = typeof(NavigationButtonME);
            Loaded += new RoutedEventHandler(NavigationButtonME_Loaded);

            // Caption and ImageSettings start non-null because LoadVisuals and Stroke use them
            // without null checks. Assigning null later makes those members throw.
            Caption = new Caption();
            ImageSettings = new ImageSettings();
            RunCommand = true;
        }

        #endregion

        #region Initialization

        /// <summary>
        /// ApplyTemplate must run first so the template fields are set before LoadVisuals reads
        /// them. The display manager and display kept here are the ones CloseButton later writes
        /// through.
        /// </summary>
        private void NavigationButtonME_Loaded(object sender, RoutedEventArgs e)
        {
            ApplyTemplate();
            m_displayManager = DisplayManager.Current;
            m_display = m_displayManager.CurrentThreadDisplay;

            LoadVisuals();
        }

        #endregion


        protected override void OnClick()
        {
            ExecuteCommand();
        }

        /// <summary> 
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // A part of the wrong type throws InvalidCastException here. A missing part leaves the
            // field null, and InitializeTemplateProperties then fails on it.
            m_root = (Grid)GetTemplateChild(RootElementName);
            m_background = (Shape)GetTemplateChild(BackgroundElementName);
            m_image = (ImageControl)GetTemplateChild(ImageElementName);
            m_border = (PanelControl)GetTemplateChild(BorderElementName);
            m_text = (Text)GetTemplateChild(TextElementName);
            m_wireframe = (Shape)GetTemplateChild(WireframeElementName);
            m_touchBorder = (Shape)GetTemplateChild(TouchBorderElementName);

            // "ellipse" or "circle" in any case switches to the application-level
            // "RoundNavigationButtonME" style. A null or empty Shape, or a missing or non-Style
            // resource, keeps the current style.
            if (!string.IsNullOrEmpty(Shape) && (Shape.Equals("ellipse", StringComparison.InvariantCultureIgnoreCase) || Shape.Equals("circle", StringComparison.InvariantCultureIgnoreCase)))
            {
                Style style = Application.Current.Resources["RoundNavigationButtonME"] as Style;
                if (style != null)
                {
                    this.Style = style;
                }
            }

            InitializeTemplateProperties();
        }

        /// <summary>
        /// BorderStyle is registered with no default; one that was never set counts as "none", as it
        /// does for the border panel. CaptionOnBorder must be set before the template is applied.
        /// </summary>
        private void InitializeTemplateProperties()
        {
            m_border.BorderStyle = BorderStyle;

            // Every style except "none" (in any case) insets the text, unless the caption sits on
            // the border. The inset uses the bottom thickness on all four sides. For example,
            // Width 100, Height 40 and Bottom 3 give a 94 x 34 text area placed at (3, 3).
            if (null != BorderStyle && BorderStyle.Equals("none", StringComparison.InvariantCultureIgnoreCase) == false)
            {
                if (CaptionOnBorder == false)
                {
                    // we need to make room for borders
                    m_text.Width = Width - (2 * BorderThickness.Bottom);
                    m_text.Height = Height - (2 * BorderThickness.Bottom);
                    m_text.SetValue(Canvas.TopProperty, BorderThickness.Bottom);
                    m_text.SetValue(Canvas.LeftProperty, BorderThickness.Bottom);
                }
            }

            // The touch border's thickness follows only the top border thickness.
            m_touchBorder.StrokeThickness = BorderThickness.Top;
            m_text.SizeToFit = false;
        }

        /// <summary>
        /// Copies the button's properties onto the template parts. It runs on every Loaded, so
        /// property changes show only after the next load. Caption text is the exception, because
        /// OnValueChanged also updates it.
        /// </summary>
        private void LoadVisuals()
        {
            IsHitTestVisible = true;
            Background = BackColor;
            m_border.BorderBrush = BorderColor;
            m_border.BorderBrushH = BorderColorH;
            m_border.BorderBrushL = BorderColorL;
            
            // Both branches are needed so that a reload after Blink is turned off takes the button
            // out of the blink timer.
            if (Blink)
            {
                BlinkTimer.Add(this);
            }
            else
            {
                BlinkTimer.Remove(this);
            }

            // Handle Image Settings
            m_image.Source = ImageSettings.ImageName;
            m_image.Alignment = ImageSettings.Alignment;
            m_image.Stretch = ImageSettings.Scaled;
            m_image.Blink = ImageSettings.Blink;
            m_image.UpdateImage();

            // Handle the Caption
            m_text.SizeToFit = false;
            // A null brush becomes an empty string. Otherwise the colour's string form is passed
            // on.
            m_text.ForeColor = (Caption.Color != null) ? Caption.Color.Color.ToString() : "";
            m_text.BackColor = (Caption.BackColor != null) ? Caption.BackColor.Color.ToString() : "";
            // A solid caption background is requested only when a caption back colour is set and
            // is not transparent.
            m_text.BackStyle = (Caption.BackColor != null && Caption.BackColor.Color != Colors.Transparent) ? "solid" : "";
            m_text.Bold = Caption.Bold;
            m_text.Italic = Caption.Italic;
            m_text.Underline = Caption.Underline;
            m_text.FontSize = Caption.FontSize;
            m_text.WordWrap = Caption.WordWrap;
            m_text.FontFamily = Caption.FontFamily;
            m_text.Blink = Caption.Blink;
            m_text.Caption = Caption.Text;

            // calculate caption position
            m_text.Width = ControlUtilities.GetTextSize(m_text.TextTextBlock).Width;
            m_text.Height = ControlUtilities.GetTextSize(m_text.TextTextBlock).Height;

            // Handle postion
            double top = 0;
            double left = 0;
            // Top and left come from the caption alignment, measured from the text block's
            // rendered size against the button size and border.
            ControlUtilities.HandleAlignment(Caption.Alignment, out top, out left,
                ControlUtilities.GetTextSize(m_text.TextTextBlock).Height,
                ControlUtilities.GetTextSize(m_text.TextTextBlock).Width,
                Height,
                Width,
                BorderThickness);

            m_text.SetValue(Canvas.TopProperty, top);
            m_text.SetValue(Canvas.LeftProperty, left);
        }

        /// <summary>
        /// Shows the normal parts and hides the wireframe shape. This changes visuals only; the
        /// per-source flags live in the public DisableWireframe.
        /// </summary>
        private void DisableWireFrame()
        {
            m_background.Visibility = Visibility.Visible;
            m_border.Visibility = Visibility.Visible;
            m_text.Visibility = Visibility.Visible;
            m_image.Visibility = Visibility.Visible;
            m_touchBorder.Visibility = Visibility.Visible;
            m_wireframe.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Hides every normal part so that only the wireframe shape is visible.
        /// </summary>
        private void EnableWireFrame()
        {
            m_background.Visibility = Visibility.Collapsed;
            m_border.Visibility = Visibility.Collapsed;
            m_text.Visibility = Visibility.Collapsed;
            m_image.Visibility = Visibility.Collapsed;
            m_touchBorder.Visibility = Visibility.Collapsed;
            m_wireframe.Visibility = Visibility.Visible;
        }

        #region Command

        private bool runCommand;
        /// <summary>
        /// Gets or sets a value indicating whether [run command].
        /// </summary>
        /// <value><c>true</c> if [run command]; otherwise, <c>false</c>.</value>
        public bool RunCommand
        {
            get { return runCommand; }
            set { runCommand = value; }
        }

        /// <summary>
        /// No action by default, so a plain NavigationButtonME does nothing when clicked.
        /// </summary>
        protected virtual void ExecuteCommand(){}

        #endregion Command

        #region IWireframe Members

        /// <summary>
        /// Three sources can wireframe the button independently, and it stays wireframed while any
        /// of them is set. Enabling a source that is already set returns at once. Visuals switch
        /// only on the change from no source to some source. An unrecognised source sets nothing.
        /// </summary>
        public void EnableWireframe(WireframeSource wireframeSource)
        {
            bool oldValue = IsWireframed();

            // Flag and override any other state
            if (wireframeSource == WireframeSource.ObjectConnectionWireframe)
            {
                if (m_objectWireframe)
                    return;
                m_objectWireframe = true;
            }
            else if (wireframeSource == WireframeSource.ObjectAnimationWireframe)
            {
                if (m_objectAnimationWireframe)
                    return;
                m_objectAnimationWireframe = true;
            }
            else if (wireframeSource == WireframeSource.GroupAnimationWireframe)
            {
                if (m_groupAnimationWireframe)
                    return;
                m_groupAnimationWireframe = true;
            }
            
            if (IsWireframed() && !oldValue)
            {
                EnableWireFrame();
            }
        }

        /// <summary>
        /// Returns early when no source is set. Clearing one source leaves the wireframe in place
        /// while another is still set. Visuals are restored only when the last source clears.
        /// </summary>
        public void DisableWireframe(WireframeSource wireframeSource)
        {
            bool oldValue = IsWireframed();
            if (oldValue == false)
                return;

            // Remove the overridding state
            if (wireframeSource == WireframeSource.ObjectConnectionWireframe)
            {
                m_objectWireframe = false;
            }
            else if (wireframeSource == WireframeSource.ObjectAnimationWireframe)
            {
                m_objectAnimationWireframe = false;
            }
            else if (wireframeSource == WireframeSource.GroupAnimationWireframe)
            {
                m_groupAnimationWireframe = false;
            }

            if (IsWireframed() == false && oldValue == true)
            {
                DisableWireFrame();
            }
        }

        public bool IsWireframed()
        {
            return (m_objectWireframe || m_objectAnimationWireframe || m_groupAnimationWireframe);
        }

        #endregion

        #region IStringValueUpdateSingleStateSubscriber

        /// <summary>
        /// This changes only the displayed text, not Caption.Text, so the next LoadVisuals puts
        /// Caption.Text back. Any property name other than Caption is ignored.
        /// </summary>
        public void OnValueChanged(string strPropertyName, string strNewValue)
        {
            // The only subscribed binding is caption
            if (string.Compare(strPropertyName, CAPTION_PROPERTY, StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                m_text.Caption = strNewValue;
            }
        }

        #endregion IStringValueUpdateSingleStateSubscriber

        #region Properties

        /// <summary>
        /// Read in InitializeTemplateProperties, so a change after the template is applied has no
        /// effect on layout.
        /// </summary>
        public bool CaptionOnBorder
        {
            get { return m_captionOnBorder; }
            set { m_captionOnBorder = value; }
        }

        /// <summary>
        /// Gets or sets the caption.
        /// </summary>
        /// <value>The caption.</value>
        public Caption Caption
        {
            get 
            { 
                return (Caption)GetValue(CaptionProperty); 
            }
            set 
            { 
                SetValue(CaptionProperty, value); 
            }
        }

        /// <summary>
        /// Gets or sets the image settings.
        /// </summary>
        /// <value>The image settings.</value>
        public ImageSettings ImageSettings
        {
            get 
            { 
                return (ImageSettings)GetValue(ImageSettingsProperty); 
            }
            set 
            { 
                SetValue(ImageSettingsProperty, value); 
            }
        }

        /// <summary>
        /// Gets or sets the border style.
        /// </summary>
        /// <value>The border style.</value>
        public string BorderStyle
        {
            get 
            { 
                return (string)GetValue(BorderStyleProperty); 
            }
            set 
            { 
                SetValue(BorderStyleProperty, value); 
            }
        }

        private string backStyle;
        /// <summary>
        /// Gets or sets the back style.
        /// </summary>
        /// <value>The back style.</value>
        public string BackStyle
        {
            get { return backStyle; }
            set { backStyle = value; }
        }

        private bool blink;
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="NavigationButtonME"/> is blink.
        /// </summary>
        /// <value><c>true</c> if blink; otherwise, <c>false</c>.</value>
        public bool Blink
        {
            get { return blink; }
            set { blink = value; }
        }

        private SolidColorBrush backColor;
        /// <summary>
        /// Gets or sets the color of the back.
        /// </summary>
        /// <value>The color of the back.</value>
        public SolidColorBrush BackColor
        {
            get { return backColor; }
            set { backColor = value; }
        }

        private SolidColorBrush borderColor;
        /// <summary>
        /// Gets or sets the color of the border.
        /// </summary>
        /// <value>The color of the border.</value>
        public SolidColorBrush BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; }
        }

        private SolidColorBrush borderColorL;
        /// <summary>
        /// Gets or sets the color of the border L.
        /// </summary>
        /// <value>The color of the border L.</value>
        public SolidColorBrush BorderColorL
        {
            get { return borderColorL; }
            set { borderColorL = value; }
        }

        private SolidColorBrush borderColorH;
        /// <summary>
        /// Gets or sets the color of the border H.
        /// </summary>
        /// <value>The color of the border H.</value>
        public SolidColorBrush BorderColorH
        {
            get { return borderColorH; }
            set { borderColorH = value; }
        }         

        private string wallpaper;
        /// <summary>
        /// Gets or sets the wallpaper.
        /// </summary>
        /// <value>The wallpaper.</value>
        public string Wallpaper
        {
            get { return wallpaper; }
            set { wallpaper = value; }
        }

        private string patternColor;
        /// <summary>
        /// Gets or sets the color of the pattern.
        /// </summary>
        /// <value>The color of the pattern.</value>
        public string PatternColor
        {
            get { return patternColor; }
            set { patternColor = value; }
        }

        private string patternStyle;
        /// <summary>
        /// Gets or sets the pattern style.
        /// </summary>
        /// <value>The pattern style.</value>
        public string PatternStyle
        {
            get { return patternStyle; }
            set { patternStyle = value; }
        }

        private string touchHorizontalMargin;
        /// <summary>
        /// Gets or sets the size of the touch horizontal margin.
        /// </summary>
        /// <value>The size of the touch horizontal margin.</value>
        public string TouchHorizontalMargin
        {
            get { return touchHorizontalMargin; }
            set { touchHorizontalMargin = value; }
        }

        private string touchVerticalMargin;
        /// <summary>
        /// Gets or sets the size of the touch vertical margin.
        /// </summary>
        /// <value>The size of the touch vertical margin.</value>
        public string TouchVerticalMargin
        {
            get { return touchVerticalMargin; }
            set { touchVerticalMargin = value; }
        }

        /// <summary>
        /// Gets or sets the color of the highlight.
        /// </summary>
        /// <value>The color of the highlight.</value>
        public SolidColorBrush HighlightColor
        {
            get 
            { 
                return (SolidColorBrush)GetValue(HighlightColorProperty); 
            }
            set 
            { 
                SetValue(HighlightColorProperty, value); 
            }
        }

        private string shape;
        /// <summary>
        /// Gets or sets the shape.
        /// </summary>
        /// <value>The shape.</value>
        public string Shape
        {
            get { return shape; }
            set { shape = value; }
        }

        #endregion

        #region IBlinkable
        /// <summary>
        /// Only the background blinks here. The caption and image take their own blink flags in
        /// LoadVisuals. The null check covers a call made before the template part exists.
        /// </summary>
        public void OnBlink(bool blinkOn)
        {
            if(null != m_background)
                m_background.Opacity = BlinkTimer.GetOpacity(blinkOn);
        }
        #endregion

        #region ICompoundControl

        /// <summary>
        /// Gets the children of this control.
        /// </summary>
        /// <value>The children.</value>
        public UIElementCollection Children
        {
            // Always null; this compound control exposes no child elements.
            get { return null; }
        }

        /// <summary>
        /// Gets the bounds of this compound control
        /// </summary>
        /// <value>The bounds.</value>
        public Rect Bounds
        {
            get 
            {
                // The corners are built once, from Width and Height at first access, and later
                // size changes are not picked up. For example, 100 x 40 gives (0,0), (0,40),
                // (100,40) and (100,0).
                if (null == m_PointsForBounds)
                {
                    m_PointsForBounds = new List<Point>();
                    m_PointsForBounds.Add(new Point(0, 0));
                    m_PointsForBounds.Add(new Point(0, Height));
                    m_PointsForBounds.Add(new Point(Width, Height));
                    m_PointsForBounds.Add(new Point(Width, 0));
                }
                return ControlUtilities.CalculateBounds(m_PointsForBounds, this);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is a group.
        /// </summary>
        /// <value><c>true</c> if this instance is group; otherwise, <c>false</c>.</value>
        public bool IsGroup
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the fill.
        /// </summary>
        /// <value>The fill.</value>
        public Brush Fill
        {
            get { return BackColor; }
        }

        /// <summary>
        /// Gets the stroke.
        /// </summary>
        /// <value>The stroke.</value>
        public Brush Stroke
        {
            // The caption colour serves as the stroke, and it may be null.
            get { return Caption.Color; }
        }

        public void ApplyWireframe(bool isWireframe, Display display)
        {
            // Deliberately empty. Wireframing for this control goes through EnableWireframe and
            // DisableWireframe instead.
            return;
        }

        #endregion
    }
}
