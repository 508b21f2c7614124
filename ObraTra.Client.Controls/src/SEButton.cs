/*
 * Implements a templated button that writes 0 or 1 to the object named after the control, or runs
 * commands, when pressed and released, and shows one of several caption and colour states. On load
 * it resolves its display through DisplayManager, builds image URIs for each state, applies the
 * template and, for toggles, starts wireframed until a tag value arrives. Presses flow through
 * OnMouseLeftButtonDown and OnClick into SendDownAction and SendUpAction, which call SendValue or
 * SendCommand. Incoming tag values change StateType, whose callback copies the matching
 * SEButtonState onto the control. Size and style changes rebuild the border path geometries,
 * exposed as dependency properties for the template, and three wireframe flags jointly disable the
 * control.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using ObraTra.Client.API;
using ObraTra.Client.Framework;
using ObraTra.Client.Toolkit.Utilities;
using ObraTra.Client.Util.LDWebService;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Globalization;


namespace ObraTra.Client.Controls
{
    /// <summary>
    /// Declares the template parts fetched in OnApplyTemplate and the ToggleUp and ToggleDown
    /// visual states that OnValueChanged switches between for toggle buttons.
    /// </summary>
    [TemplatePart(Name=RootElementName, Type = typeof(Grid))]
    [TemplatePart(Name=WireframeElementName, Type = typeof(Shape))]
    [TemplateVisualState(Name="ToggleUp", GroupName="ToggleStates")]
    [TemplateVisualState(Name="ToggleDown", GroupName="ToggleStates")]
    public class SEButton : Button, ITagValueUpdateSubscriber, IWireframe, IStringValueUpdateMultiStateSubscriber, ICompoundControl, IStringValueUpdateSingleStateSubscriber, ITagStatusSubscriber, IBehaviorInteractiveObject, IRamlClickable
    {

        /// <summary>
        /// Registered with no default value; the constructor assigns a fresh list, so instances
        /// never share one list object.
        /// </summary>
        public static readonly DependencyProperty StatesProperty = DependencyProperty.Register("States", typeof(List<SEButtonState>), typeof(SEButton), null);
        /// <summary>
        /// Changing StateType is what repaints the button: the callback casts the new value to an
        /// index into States.
        /// </summary>
        public static readonly DependencyProperty StateTypeProperty = DependencyProperty.Register("StateType", typeof(SEButtonStateType), typeof(SEButton), new PropertyMetadata(new PropertyChangedCallback(OnStateTypeChanged)));
        /// <summary>
        /// Changing the style swaps the whole ControlTemplate through ApplyStyle.
        /// </summary>
        public static readonly DependencyProperty ButtonStyleProperty = DependencyProperty.Register("ButtonStyle", typeof(ButtonStyle), typeof(SEButton), new PropertyMetadata(new PropertyChangedCallback(OnBorderTypeChange)));
        /// <summary>
        /// Changing BevelWidth recomputes the bevel paths and the border thickness immediately, not
        /// only on resize.
        /// </summary>
        public static readonly DependencyProperty BevelWidthProperty = DependencyProperty.Register("BevelWidth", typeof(double), typeof(SEButton), new PropertyMetadata(new PropertyChangedCallback(OnBevelWidthChanged)));
        public static readonly DependencyProperty BevelTopOuterBorderDataProperty = DependencyProperty.Register("BevelTopOuterBorderData", typeof(PathGeometry), typeof(SEButton), null);
        public static readonly DependencyProperty BevelBottomOuterBorderDataProperty = DependencyProperty.Register("BevelBottomOuterBorderData", typeof(PathGeometry), typeof(SEButton), null);
        /// <summary>
        /// Default inset of 3 on each side between the outer and inner raised borders; with it the
        /// inner paths are 6 units narrower and 6 shorter than the control.
        /// </summary>
        public static readonly DependencyProperty RaisedMarginProperty = DependencyProperty.Register("RaisedMargin", typeof(Thickness), typeof(SEButton), new PropertyMetadata(new Thickness(3)));
        public static readonly DependencyProperty RaisedTopOuterBorderDataProperty = DependencyProperty.Register("RaisedTopOuterBorderData", typeof(PathGeometry), typeof(SEButton), null);
        public static readonly DependencyProperty RaisedTopInnerBorderDataProperty = DependencyProperty.Register("RaisedTopInnerBorderData", typeof(PathGeometry), typeof(SEButton), null);
        public static readonly DependencyProperty RaisedBottomOuterBorderDataProperty = DependencyProperty.Register("RaisedBottomOuterBorderData", typeof(PathGeometry), typeof(SEButton), null);
        public static readonly DependencyProperty RaisedBottomInnerBorderDataProperty = DependencyProperty.Register("RaisedBottomInnerBorderData", typeof(PathGeometry), typeof(SEButton), null);
        /// <summary>
        /// When true the button is made read-only once loaded and ignores caption updates.
        /// </summary>
        public static readonly DependencyProperty WallPaperProperty = DependencyProperty.Register("WallPaper", typeof(bool), typeof(SEButton), null);

        public static readonly DependencyProperty FocusHighlightColorProperty = DependencyProperty.Register("FocusHighlightColor", typeof(SolidColorBrush), typeof(SEButton), new PropertyMetadata(new PropertyChangedCallback(OnFocusHighlightColorChange))); // Dep Prop so it can bind to the 2 DefaultBorderBrushes in the template
        public static readonly DependencyProperty InteractiveHighlightColorProperty = DependencyProperty.Register("InteractiveHighlightColor", typeof(SolidColorBrush), typeof(SEButton), new PropertyMetadata(new PropertyChangedCallback(OnInteractiveHighlightColorChange))); // Dep Prop so it can bind to the 2 DefaultBorderBrushes in the template

        /// <summary>
        /// Property names matched case-insensitively by the string value update callbacks.
        /// </summary>
        protected const string CAPTION_PROPERTY = "Caption";
        protected const string TOOLTIP_PROPERTY = "Tooltip";

        /// <summary>
        /// Values written to the tag by SendValue.
        /// </summary>
        protected const int ZERO_VALUE = 0;
        protected const int ONE_VALUE = 1;

        internal const string RootElementName = "ButtonContent";
        internal const string WireframeElementName = "WireframeElement";

        /// <summary>
        /// Three independent wireframe sources; the control counts as wireframed while any of them
        /// is set.
        /// </summary>
        protected bool m_objectWireframe;
        protected bool m_objectAnimationWireframe;
        protected bool m_groupAnimationWireframe;
        protected string m_host;
        protected string m_directory;
        protected string m_area;
        protected DisplayManager m_displayManager;
        protected Display m_display;
        /// <summary>
        /// Corner points cached on the first read of Bounds.
        /// </summary>
        private List<Point> m_PointsForBounds;
        protected bool m_isMouseOver = false;
        protected bool m_isMouseCaptured = false;

        /// <summary>
        /// Template parts; null when the applied template lacks them or they have another type,
        /// because of the as casts.
        /// </summary>
        internal Grid m_root;
        internal Shape m_wireframe;
        
        /// <summary>
        /// Backing field for ReadOnly; changes should go through the property so the interaction
        /// settings follow.
        /// </summary>
        private bool m_readOnly;
        /// <summary>
        /// Subscribers to the MouseDown and MouseUp events declared below; invoked from the
        /// left-button handlers.
        /// </summary>
        private MouseButtonEventHandler m_mouseDown;
        private MouseButtonEventHandler m_mouseUp;
        private bool m_disableFocusHighlight = false;
        private bool m_highlightWhenCursorPassesOver = false;
        

        /// <summary>
        /// Most setup is deferred to Loaded; the constructor only hooks events and gives this
        /// instance its own States list.
        /// </summary>
        public SEButton()
        {
            this.DefaultStyleKey = typeof(SEButton);
            this.Loaded += SEButton_Loaded;
            this.SizeChanged += SEButton_SizeChanged;
            States = new List<SEButtonState>();
        }

        /// <summary>
        /// Rebuilds the path geometry for the current style whenever the size changes; other styles
        /// have no size-dependent geometry here.
        /// </summary>
        void SEButton_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            switch (ButtonStyle)
            {
                // Recessed draws the raised paths with their light and dark sides swapped.
                case ButtonStyle.Recessed:
                case ButtonStyle.Raised:
                    RaisedStyleSizedChanged();
                    break;
                case ButtonStyle.Beveled:
                    BevelStyleSizedChange();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs the load sequence in order: find the display (used later by SendValue and Area),
        /// build state images, force the template so template parts and the UP state exist,
        /// wireframe a toggle until its first valid tag value, and finally lock a wallpaper button.
        /// </summary>
        void SEButton_Loaded(object sender, RoutedEventArgs e)
        {
            m_displayManager = DisplayManager.Current;
            // Area reads m_display, so this must run before InitializeStates builds image URIs.
            m_display = m_displayManager.GetDisplayByChild(this);

            InitializeStates();
            // ApplyTemplate calls OnApplyTemplate only when the template has not been built yet,
            // so the UP state and DetermineReadOnly are not repeated if it already ran.
            ApplyTemplate();

            if (Action == ActionType.Toggle)
            {
                // A toggle has no known state until OnValueChanged parses a value, which then
                // removes this wireframe.
                EnableWireframe(WireframeSource.ObjectConnectionWireframe);
            }

            if (WallPaper)
            {
                // Runs after DetermineReadOnly, so a wallpaper button stays read-only even when it
                // has commands.
                ReadOnly = WallPaper;
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            m_root = GetTemplateChild(RootElementName) as Grid;
            m_wireframe = GetTemplateChild(WireframeElementName) as Shape;
            // In the designer there is no display or tag data, so sample content, highlight
            // brushes and both geometries are set up for preview.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                Content = new SEButtonState() { Caption = "SEButton" };
                HighlightWhenCursorPassesOver = true;
                FocusHighlightColor = new SolidColorBrush(Colors.Green);
                InteractiveHighlightColor = new SolidColorBrush(Colors.Black);
                RaisedStyleSizedChanged();
                BevelStyleSizedChange();
            }

            // Shows the UP state whenever the template is applied; does nothing while States is
            // still empty.
            SetVisualState(SEButtonStateType.UP);
            DetermineReadOnly();
        }
        
        /// <summary>
        /// Only a read-only RunCommand button is considered: its press and release strings are
        /// replaced with what FrameworkUtils.ParseActions returns, and if either result is
        /// non-empty the button becomes interactive again. Buttons of other action types keep their
        /// ReadOnly setting.
        /// </summary>
        private void DetermineReadOnly()
        {
            if (Action == ActionType.RunCommand && ReadOnly)
            {
                string pressCmd = string.Empty;
                string releaseCmd = string.Empty;
                FrameworkUtils.ParseActions(this.PressAction, ref pressCmd);
                PressAction = pressCmd;
                FrameworkUtils.ParseActions(this.ReleaseAction, ref releaseCmd);
                ReleaseAction = releaseCmd;

                if (!string.IsNullOrEmpty(this.PressAction) || !string.IsNullOrEmpty(this.ReleaseAction))
                    ReadOnly = false;
            }
        }
        
        #region Directory & Host & Area

        /// <summary>
        /// Lazily fetched from FrameworkUtils; an empty result is not cached, so the lookup repeats
        /// on each read until it returns text.
        /// </summary>
        private string Directory
        {
            get
            {
                if (String.IsNullOrEmpty(m_directory))
                {
                    m_directory = FrameworkUtils.GetVirtualDirectory();
                }
                return m_directory;
            }

            set
            {
                m_directory = value;
            }
        }

        /// <summary>
        /// Fetched and cached the same way as Directory, repeating the lookup while the value is
        /// empty.
        /// </summary>
        private string Host
        {
            get
            {
                if (String.IsNullOrEmpty(m_host))
                {
                    m_host = FrameworkUtils.GetHost();
                }
                return m_host;
            }

            set
            {
                m_host = value;
            }
        }

        /// <summary>
        /// Taken from the display's AreaName; empty while m_display is null, and re-read on each
        /// access until non-empty.
        /// </summary>
        private string Area
        {
            get
            {
                if (String.IsNullOrEmpty(m_area))
                {
                    m_area = ((m_display == null) ? "" : m_display.AreaName);
                }
                return m_area;
            }

            set
            {
                m_area = value;
            }
        }

        #endregion


        
        #region States
        
        public List<SEButtonState> States
        {
            get { return (List<SEButtonState>)GetValue(StatesProperty); }
            set { SetValue(StatesProperty, value); }
        }

        /// <summary>
        /// Gives each state that names an image a BitmapImage built from host, virtual directory,
        /// area and image name; states without an image keep their ImageSource as it is. Download
        /// or decode failures are reported as warnings on the status bar rather than thrown.
        /// </summary>
        private void InitializeStates()
        {
            foreach(var state in States)
            {
                string imageUri;

                if (!String.IsNullOrEmpty(state.Image))
                {                    
                    if (!String.IsNullOrEmpty(Directory))
                    {
                        // Trims a trailing slash only when the first slash in Directory is its
                        // last character: 'app/' becomes 'app', while 'a/b/' has its first slash
                        // at index 1 and is left as is. The setter stores the trimmed value, so
                        // later reads reuse it.
                        if (Directory.IndexOf("/", StringComparison.Ordinal) == Directory.Length - 1)
                        {
                            Directory = Directory.Split('/')[0]; 
                        }
                        // With a directory the URI has the form
                        // {Host}/{Directory}/Raml/{Area}/images/{Image}.png; without one the
                        // directory segment is dropped. The result must be an absolute URI or the
                        // Uri constructor throws.
                        imageUri = string.Format(CultureInfo.InvariantCulture, "{0}/{1}/Raml/{2}/images/{3}.png", Host, Directory, Area, state.Image);
                    }
                    else
                    {
                        imageUri = string.Format(CultureInfo.InvariantCulture, "{0}/Raml/{1}/images/{2}.png", Host, Area, state.Image);
                    }

                    var imageSource = new BitmapImage(new Uri(imageUri, UriKind.Absolute));
                    // The lambda captures the loop's state variable; foreach gives each iteration
                    // its own variable, so each handler's message names its own image.
                    EventHandler<ExceptionEventArgs> imageFailed = (s, e) => m_displayManager.StatusBar.WriteWarningMessage(state.Image + ": failed to load. ", e.ErrorException.Message);
                    imageSource.DownloadFailed += imageFailed;
                    imageSource.DecodeFailed += imageFailed;
                    state.ImageSource = imageSource;
                }
            }
        }

        #endregion

        #region StateType

        /// <summary>
        /// Called by the property system for every StateType change, including those from
        /// OnIsPressedChanged and OnValueChanged.
        /// </summary>
        public static void OnStateTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SEButton ctrl = d as SEButton;
            ctrl.SetVisualState((SEButtonStateType)e.NewValue);
        }

        public SEButtonStateType StateType
        {
            get { return (SEButtonStateType)GetValue(StateTypeProperty); }
            set { SetValue(StateTypeProperty, value); }
        }

        /// <summary>
        /// Treats the enum value as an index into States; an index outside the list, an empty list
        /// or a null entry leaves the control unchanged. Any exception while copying the properties
        /// is caught and ignored.
        /// </summary>
        private void SetVisualState(SEButtonStateType stateIndex)
        {
            try
            {
                int si = (int)stateIndex;
                if (States.Count == 0 || si < 0 || si >= States.Count)
                    return;

                SEButtonState currentState = States[(int)stateIndex];
                if (currentState != null)
                {
                    Foreground = currentState.Foreground;
                    Background = currentState.Background;
                    // The stored font size is divided by ControlUtilities.FONT_SIZE_SCALE_FACTOR
                    // and rounded down to a whole size.
                    FontSize = Math.Floor(currentState.FontSize / ControlUtilities.FONT_SIZE_SCALE_FACTOR);
                    FontFamily = currentState.FontFamily;
                    FontWeight = currentState.Bold ? FontWeights.Bold : FontWeights.Normal;
                    FontStyle = currentState.Italic ? FontStyles.Italic : FontStyles.Normal;
                    
                    // The state object itself becomes the content, so whatever the content
                    // template shows comes from this state.
                    Content = currentState; // Set Content Last. 
                }
            }
            catch (Exception)
            {
            } 
        }

        #endregion

        #region Style

        /// <summary>
        /// Only the template is swapped here; the path geometries are rebuilt on the next size
        /// change.
        /// </summary>
        public static void OnBorderTypeChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SEButton ctrl = d as SEButton;
            ctrl.ApplyStyle();
        }

        public ButtonStyle ButtonStyle
        {
            get { return (ButtonStyle)GetValue(ButtonStyleProperty); }
            set { SetValue(ButtonStyleProperty, value); }
        }

        /// <summary>
        /// Builds four closed outlines from Width and Height: L-shaped strips along the top-left
        /// and bottom-right edges, one unit thick, for the outer edge, and the same pair shrunk by
        /// RaisedMargin for the inner edge. With Width 100 and Height 30 the top outer path is M
        /// 0,0 L 100,0 L 99,1 L 1,1 L 1,29 L 0,30 Z.
        /// </summary>
        private void RaisedStyleSizedChanged()
        {
            // Top Outer Border Data
            string topOuterBorderData = "M 0,0 L {0},0 L {1},{2} L {3},{4} L {5},{6} L 0,{7} L 0,0 Z";
            RaisedTopOuterBorderData = PathGeometryParser.Parse(string.Format(CultureInfo.InvariantCulture, topOuterBorderData,
                Width,
                Width - 1, // Inner path has 1 pixel stroke. So don't let it go over the left edge.
                1,
                1,
                1,
                1,
                Height - 1,
                Height
                ));
            // The same size gives M 0,30 L 100,30 L 100,0 L 99,1 L 99,29 L 1,29 L 0,30 Z, the
            // right and bottom strip, which meets the top strip at the points 99,1 and 1,29.
            string bottomOuterBorderData = "M 0,{0} L {1},{2} L {3},0 L {4},{5} L {6},{7} L {8},{9} L 0,{10} Z";
            RaisedBottomOuterBorderData = PathGeometryParser.Parse(string.Format(CultureInfo.InvariantCulture, bottomOuterBorderData,
                Height,
                Width,
                Height,
                Width,
                Width - 1, 
                1,
                Width -1, 
                Height -1, // Inner path has 1 pixel stroke. So don't let it go over the left edge.
                1,
                Height - 1,
                Height
                ));

            // Total insets per axis; with the default margin of 3 each they are 6, so a 100 by 30
            // button gets inner strips fitted to a 94 by 24 box. The inner paths themselves start
            // at 0,0 and carry no margin offset.
            double marginTopBottom = RaisedMargin.Top + RaisedMargin.Bottom;
            double marginLeftRight = RaisedMargin.Left + RaisedMargin.Right;

            string topInnerBorderData = "M 0,0 L {0},0 L {1},{2} L {3},{4} L {5},{6} L 0,{7} L 0,0 Z";
            RaisedTopInnerBorderData = PathGeometryParser.Parse(string.Format(CultureInfo.InvariantCulture, topInnerBorderData,
                Width - marginLeftRight,
                Width - marginLeftRight - 1, // Take off 1 for stroke
                1,
                1,
                1,
                1,
                Height - marginTopBottom - 1,
                Height - marginTopBottom
                ));

            string bottomInnerBorderData = "M 0,{0} L {1},{2} L {3},0 L {4},{5} L {6},{7} L {8},{9} L 0,{10} Z";
            RaisedBottomInnerBorderData = PathGeometryParser.Parse(string.Format(CultureInfo.InvariantCulture, bottomInnerBorderData,
                Height - marginTopBottom,
                Width - marginLeftRight,
                Height - marginTopBottom,
                Width - marginLeftRight,
                Width - marginLeftRight - 1,
                1,
                Width - marginLeftRight -1, // Take off 1 for stroke
                Height - marginTopBottom - 1,
                1,
                Height - marginTopBottom - 1,
                Height - marginTopBottom
                ));

        }

        /// <summary>
        /// Same outlines as the raised outer paths, but each strip is BevelWidth thick instead of
        /// one unit. With Width 100, Height 30 and BevelWidth 4 the top path is M 0,0 L 100,0 L
        /// 96,4 L 4,4 L 4,26 L 0,30 Z.
        /// </summary>
        private void BevelStyleSizedChange()
        {
            // Top Outer Border Data
            string topOuterBorderData = "M 0,0 L {0},0 L {1},{2} L {3},{4} L {5},{6} L 0,{7} L 0,0 Z";
            BevelTopOuterBorderData = PathGeometryParser.Parse(string.Format(CultureInfo.InvariantCulture, topOuterBorderData,
                Width,
                Width - BevelWidth,
                BevelWidth,
                BevelWidth,
                BevelWidth,
                BevelWidth,
                Height - BevelWidth,
                Height
                ));


            string bottomOuterBorderData = "M 0,{0} L {1},{2} L {3},0 L {4},{5} L {6},{7} L {8},{9} L 0,{10} Z";
            BevelBottomOuterBorderData = PathGeometryParser.Parse(string.Format(CultureInfo.InvariantCulture, bottomOuterBorderData,
                Height,
                Width,
                Height,
                Width,
                Width - BevelWidth,
                BevelWidth,
                Width - BevelWidth,
                Height - BevelWidth,
                BevelWidth,
                Height - BevelWidth,
                Height
                )); 

            // BorderThickness follows BevelWidth, so a template that binds it sees the same width
            // as the paths.
            this.BorderThickness = new Thickness(BevelWidth);
        }


        public double BevelWidth
        {
            get { return (double)GetValue(BevelWidthProperty); }
            set { SetValue(BevelWidthProperty, value); }
        }

        public PathGeometry BevelTopOuterBorderData
        {
            get { return (PathGeometry)GetValue(BevelTopOuterBorderDataProperty); }
            set { SetValue(BevelTopOuterBorderDataProperty, value); }
        }

        public PathGeometry BevelBottomOuterBorderData
        {
            get { return (PathGeometry)GetValue(BevelBottomOuterBorderDataProperty); }
            set { SetValue(BevelBottomOuterBorderDataProperty, value); }
        }


        public Thickness RaisedMargin
        {
            get { return (Thickness)GetValue(RaisedMarginProperty); }
            set { SetValue(RaisedMarginProperty, value); }
        }

        public PathGeometry RaisedTopOuterBorderData
        {
            get { return (PathGeometry)GetValue(RaisedTopOuterBorderDataProperty); }
            set { SetValue(RaisedTopOuterBorderDataProperty, value); }
        }

        public PathGeometry RaisedTopInnerBorderData
        {
            get { return (PathGeometry)GetValue(RaisedTopInnerBorderDataProperty); }
            set { SetValue(RaisedTopInnerBorderDataProperty, value); }
        }

        public PathGeometry RaisedBottomOuterBorderData
        {
            get { return (PathGeometry)GetValue(RaisedBottomOuterBorderDataProperty); }
            set { SetValue(RaisedBottomOuterBorderDataProperty, value); }
        }

        public PathGeometry RaisedBottomInnerBorderData
        {
            get { return (PathGeometry)GetValue(RaisedBottomInnerBorderDataProperty); }
            set { SetValue(RaisedBottomInnerBorderDataProperty, value); }
        }

        public bool WallPaper
        {
            get { return (bool)GetValue(WallPaperProperty); }
            set { SetValue(WallPaperProperty, value); }
        }

        /// <summary>
        /// Unlike size changes, this recomputes the bevel paths whatever the current ButtonStyle
        /// is.
        /// </summary>
        public static void OnBevelWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SEButton ctrl = d as SEButton;
            ctrl.BevelStyleSizedChange();
        }

        #endregion

        /// <summary>
        /// Holds the ToolTip created on the first tooltip update; it hides
        /// FrameworkElement.ToolTip, so the tooltip is attached through ToolTipService instead.
        /// </summary>
        protected ToolTip ToolTip { get; set; }
        /// <summary>
        /// Plain CLR properties with no change callbacks; Action is read when the template is
        /// applied, on load, and on each press, release and value update.
        /// </summary>
        public ActionType Action { get; set; }
        public string PressAction { get; set; }
        public string RepeatAction { get; set; }
        public string ReleaseAction { get; set; }
        public double RepeatRate { get; set; }
        public bool CaptureCursor { get; set; }
        
        /// <summary>
        /// Maps the base button's pressed flag onto StateType, which in turn repaints through
        /// SetVisualState.
        /// </summary>
        protected override void OnIsPressedChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnIsPressedChanged(e);

            if (IsPressed)
            {
                StateType = SEButtonStateType.DOWN;
            }
            else
            {
                StateType = SEButtonStateType.UP;
            }
        }

        /// <summary>
        /// A read-only button skips the base hover handling.
        /// </summary>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            if (!ReadOnly)
                base.OnMouseEnter(e);
        }

        /// <summary>
        /// For a toggle only focus is taken and the base press handling is skipped, so IsPressed
        /// stays false and the look changes only when OnValueChanged reports the new tag value.
        /// MouseDown subscribers are notified even when the button is read-only.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            if (!ReadOnly)
            {
                if (Action == ActionType.Toggle)
                {
                    this.Focus();
                }
                else
                {
                    base.OnMouseLeftButtonDown(e);
                }
                if (CaptureCursor)
                {
                    // Remembers whether capture succeeded; OnMouseMove uses it to keep the pressed
                    // look while the pointer is dragged off.
                    this.m_isMouseCaptured = CaptureMouse();
                }

                // The down action is sent on every press, before MouseDown subscribers run.
                SendDownAction();
            }
            if (m_mouseDown != null)
            {
                m_mouseDown(this, e);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // We don't want the button to visually turn off if you hold the button down and 
            // move away from it.  Basically, if CaptureCursor==TRUE and we have the mouse captured, we don't change
            // the button's visual state to unpressed if you are no longer over it
            if (CaptureCursor && m_isMouseCaptured)
            {
                // Don't change anything
            }
            else
                base.OnMouseMove(e);            
        }

        /// <summary>
        /// The base handler runs first; any release action is sent from OnClick rather than here.
        /// </summary>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {            
            base.OnMouseLeftButtonUp(e);
            if (CaptureCursor)
            {
                this.ReleaseMouseCapture();
            }            
            if (m_mouseUp != null)
            {
                m_mouseUp(this, e);
            }
        }

        /// <summary>
        /// Sends the release action after the base Click handling; a click raised from the keyboard
        /// also reaches here without a matching SendDownAction.
        /// </summary>
        protected override void OnClick()
        {
            base.OnClick();
            SendUpAction();
        }

        /// <summary>
        /// Press side of each action type: SetToZeroOnPressOneOnRelease writes 0 here and 1 from
        /// SendUpAction. A toggle writes the opposite of what it shows, 1 when UP and 0 when DOWN.
        /// </summary>
        private void SendDownAction()
        {
            switch (Action)
            {
                case ActionType.SetToZeroOnPressOneOnRelease:
                    SendValue(ZERO_VALUE);
                    break;
                case ActionType.SetToOneOnPressZeroOnRelease:
                    SendValue(ONE_VALUE);
                    break;
                case ActionType.Toggle:
                    SendValue((StateType == SEButtonStateType.UP) ? ONE_VALUE : ZERO_VALUE);
                    break;
                case ActionType.RunCommand:
                    SendCommand(PressAction);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Release side: SetToOne and SetToZero write only here, on click. Toggle has no release
        /// value.
        /// </summary>
        private void SendUpAction()
        {
            switch (Action)
            {
                case ActionType.SetToOne:
                case ActionType.SetToZeroOnPressOneOnRelease:
                    SendValue(ONE_VALUE);
                    break;
                case ActionType.SetToZero:
                case ActionType.SetToOneOnPressZeroOnRelease:
                    SendValue(ZERO_VALUE);
                    break;
                case ActionType.RunCommand:
                    SendCommand(ReleaseAction);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Null or empty commands are skipped; otherwise CommandProcessor runs the string with this
        /// button as the source.
        /// </summary>
        private void SendCommand(string command)
        {
            if (!string.IsNullOrEmpty(command))
                CommandProcessor.ExecuteCmd(command, this);
        }

        /// <summary>
        /// Writes one value to the property named Value of the object whose ID is this control's
        /// Name, tagged with a new operation instance ID. Failures are reported on the status bar
        /// with the value and the exception text rather than rethrown.
        /// </summary>
        private void SendValue(int value)
        {
            var operationInstanceId = DisplayManager.GetOperationInstanceID();
            
            var objectToWrite = new ObservableCollection<WRI>();

            objectToWrite.Add(new WRI()
            {
                ObjectReference = new OR()
                {
                    IID = this.Name,
                    PID = "Value"
                },
                OperationInstanceID = operationInstanceId,
                Value = value
            });

            try
            {
                m_displayManager.WriteValues(m_display, objectToWrite);
            }
            catch (Exception ex)
            {
                m_displayManager.StatusBar.WriteErrorMessage(this.Name + ": failed to write input value: '" + value.ToString(CultureInfo.CurrentCulture)
                    + "' due to the following exception: '" + ex.Message + "'", null);
            }
        }
        
        /// <summary>
        /// Looks up an application resource keyed by the style's enum name, such as Raised, and
        /// applies it when it is a ControlTemplate; an absent or differently typed resource leaves
        /// the current template. Assigning only when different avoids reapplying the same template.
        /// </summary>
        public void ApplyStyle()
        {
            var controlTemplate = Application.Current.Resources[ButtonStyle.ToString()] as ControlTemplate;
            if (controlTemplate != null)
            {
                if (Template != controlTemplate) Template = controlTemplate;
            }
        }

        /// <summary>
        /// Only toggle buttons react to tag values. A value that parses clears the connection
        /// wireframe, then 0 shows ToggleUp and anything else ToggleDown; an unparsable value
        /// wireframes and so disables the button. Pressing while UP writes 1, and when 1 comes back
        /// here the button moves to ToggleDown with StateType DOWN.
        /// </summary>
        public void OnValueChanged(List<ObraTraDataItem> dataItems)
        {
            
            if (Action == ActionType.Toggle)
            {
                ObraTraDataItem dataItem = CommonClientAPIUtilities.GetDataItemForDefaultProperty(dataItems);
                double value = 0;
                var tagValueParseSucceeded = ObraTraDataItem.ParseTagValue(dataItem, out value);
                if (tagValueParseSucceeded)
                {
                    DisableWireframe(WireframeSource.ObjectConnectionWireframe);

                    if (value == ZERO_VALUE)
                    {
                        // The guard avoids repeating the transition and the StateType callback
                        // when the shown state already matches.
                        if (StateType != SEButtonStateType.UP)
                        {
                            VisualStateManager.GoToState(this, "ToggleUp", false);
                            StateType = SEButtonStateType.UP;
                        }
                    }
                    else
                    {
                        if (StateType != SEButtonStateType.DOWN)
                        {
                            VisualStateManager.GoToState(this, "ToggleDown", false);
                            StateType = SEButtonStateType.DOWN;
                        }
                    }
                }
                else
                {
                    EnableWireframe(WireframeSource.ObjectConnectionWireframe);
                }
            }
        }

        /// <summary>
        /// False only for SetToOne and RunCommand; every other action type reports true.
        /// </summary>
        public bool IsRequireConnection
        {
            get
            {
                if (Action == ActionType.SetToOne || Action == ActionType.RunCommand)
                {
                    return false;
                }


                return true;
            }
        }
        
        #region Wireframe

        /// <summary>
        /// Each source is recorded once; a repeat call for a source already set returns early. The
        /// control is disabled only on the change from no source to some source, so enabling the
        /// connection source while an animation source is set changes nothing visible.
        /// </summary>
        public void EnableWireframe(WireframeSource wireframeSource)
        {
            bool alreadyWireframed = IsWireframed();

            if (wireframeSource == WireframeSource.ObjectConnectionWireframe)
            {
                if (m_objectWireframe)
                {
                    return;
                }
                else
                {
                    m_objectWireframe = true;
                }
            }
            else if (wireframeSource == WireframeSource.ObjectAnimationWireframe)
            {
                if (m_objectAnimationWireframe)
                {
                    return;
                }
                else
                {
                    m_objectAnimationWireframe = true;
                }
            }
            else if (wireframeSource == WireframeSource.GroupAnimationWireframe)
            {
                if (m_groupAnimationWireframe)
                {
                    return;
                }
                else
                {
                    m_groupAnimationWireframe = true;
                }
            }

            if (IsWireframed() && !alreadyWireframed)
            {
                EnableWireFrame();
            }
        }

        /// <summary>
        /// Clears one source and re-enables the control only when that leaves no source set, so a
        /// button wireframed by both connection and animation stays disabled after one of them is
        /// cleared.
        /// </summary>
        public void DisableWireframe(WireframeSource wireframeSource)
        {
            bool wireframed = IsWireframed();

            if( !wireframed ) // if we are not wireframed, don't bother doing anything else, just exit gracefully
                return;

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

            if (!IsWireframed() && wireframed)
            {
                DisableWireFrame();
            }
        }

        
        public bool IsWireframed()
        {
            return (m_objectWireframe || m_objectAnimationWireframe || m_groupAnimationWireframe);
        }
        
        /// <summary>
        /// Note the capital F: these helpers flip IsEnabled directly, so wireframing shows as a
        /// disabled control.
        /// </summary>
        protected void DisableWireFrame()
        {
            IsEnabled = true;
        }

        protected void EnableWireFrame()
        {
            IsEnabled = false;
        }

        #endregion    
        #region ITagStatusSubscriber Members

        /// <summary>
        /// Updates the caption of the state at index nState when the property is Caption; other
        /// property names and wallpaper buttons are ignored. An index out of range, or one too
        /// large for int, throws inside the try and is swallowed, leaving captions unchanged.
        /// </summary>
        public void OnValueChanged(string strPropertyName, long nState, string strNewValue)
        {
            try
            {
                if (WallPaper)
                    return;
                int nStateIndex = Convert.ToInt32(nState);
                if (string.Compare(strPropertyName, CAPTION_PROPERTY, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    return;
                }                
                SEButtonState btnState = States[nStateIndex];
                if (btnState == null)
                {
                    return;
                }
                btnState.Caption = strNewValue;
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// A button has no child elements to report.
        /// </summary>
        public UIElementCollection Children
        {
            get { return null; }
            
        }

        /// <summary>
        /// The corner points come from Width and Height at the first read and are reused
        /// afterwards, passed with this control to ControlUtilities.CalculateBounds.
        /// </summary>
        public Rect Bounds
        {
            get
            {
                if( null == m_PointsForBounds )
                {
                    m_PointsForBounds = new List<Point>();
                    m_PointsForBounds.Add(new Point(0, 0));
                    m_PointsForBounds.Add(new Point(0, this.Height));
                    m_PointsForBounds.Add(new Point(this.Width, this.Height));
                    m_PointsForBounds.Add(new Point(this.Width, 0));
                }
                return ControlUtilities.CalculateBounds(m_PointsForBounds, this);                
            }
        }

        public bool IsGroup
        {
            get { return false; }
        }

        /// <summary>
        /// Fill and Stroke report Background and Foreground, which SetVisualState sets from the
        /// current state.
        /// </summary>
        public System.Windows.Media.Brush Fill
        {
            get { return this.Background; }
        }

        public System.Windows.Media.Brush Stroke
        {
            get { return this.Foreground;  }
        }

        public void ApplyWireframe(bool isWireframe, Display display)
        {
        }

        /// <summary>
        /// Only the Tooltip property is handled; the ToolTip object is created and attached once,
        /// and later updates just replace its content.
        /// </summary>
        public void OnValueChanged(string strPropertyName, string strNewValue)
        {
            if (string.Compare(strPropertyName, TOOLTIP_PROPERTY, StringComparison.OrdinalIgnoreCase) == 0)
            {
                if (this.ToolTip == null)
                {
                    this.ToolTip = new ToolTip();
                    ToolTipService.SetToolTip(this, this.ToolTip);
                }
                this.ToolTip.Content = strNewValue;
            }
        }
        
        public void OnWriteComplete(List<DataItemWriteValueCompletionStatus> statusList)
        {
            
        }
        #endregion

        /// <summary>
        /// Setting ReadOnly also updates hit testing, tab stop and cursor through
        /// ToggleUserInteraction.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return m_readOnly;
            }
            set
            {
                m_readOnly = value;
                ToggleUserInteraction(!m_readOnly);
            }
        }
        
        private void ToggleUserInteraction(bool allow)
        {
            // turn off any user interaction when in wallpaper mode
            if (allow)
            {
                // Enable the Mouse Events
                IsHitTestVisible = true;
                IsTabStop = true;
                Cursor = System.Windows.Input.Cursors.Hand;
            }
            else
            {
                // The read-only path hands hit testing to ControlUtilities instead of setting
                // IsHitTestVisible here.
                ControlUtilities.HandleHitTestForTooltip(this);

                IsTabStop = false;
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        #region ITagStringArrayUpdateSubscriber Members


        public void OnWriteValuesComplete(List<DataItemWriteValueCompletionStatus> statusList)
        {

        }

        #endregion
        #region IBehaviorObject Members

        /// <summary>
        /// Custom accessors keep the handlers in m_mouseDown and m_mouseUp, which the left-button
        /// handlers invoke; these declarations hide UIElement's MouseDown and MouseUp for code that
        /// uses the SEButton type.
        /// </summary>
        public event MouseButtonEventHandler MouseDown
        {
            add { m_mouseDown += value; }
            remove { m_mouseDown -=value; }
        }

        public event MouseButtonEventHandler MouseUp
        {
            add { m_mouseUp += value; }
            remove { m_mouseUp -= value;}
        }        
        
        #endregion            

       
        /// <summary>
        /// Sets the opacity of the newly assigned brush: 0 when focus highlighting is disabled, 1
        /// otherwise. The brush object itself is changed.
        /// </summary>
        public static void OnFocusHighlightColorChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SEButton ctrl = d as SEButton;
            ctrl.FocusHighlightColor.Opacity = ctrl.DisableFocusHighlight ? 0 : 1;
        }
        public SolidColorBrush FocusHighlightColor
        {
            get { return (SolidColorBrush)GetValue(FocusHighlightColorProperty); }
            set { SetValue(FocusHighlightColorProperty, value); }
        }

        /// <summary>
        /// Applies the same opacity rule to the current brush at once; if no brush is set yet, the
        /// callback applies it when one is assigned.
        /// </summary>
        public bool DisableFocusHighlight
        {
            get { return m_disableFocusHighlight; }
            set
            {
                m_disableFocusHighlight = value;

                if (FocusHighlightColor != null)
                {
                    FocusHighlightColor.Opacity = m_disableFocusHighlight ? 0 : 1;
                }
            }
        }

        /// <summary>
        /// The opposite rule to focus highlighting: the interactive brush is visible, with opacity
        /// 1, only while this is true.
        /// </summary>
        public bool HighlightWhenCursorPassesOver
        {
            get
            {
                return m_highlightWhenCursorPassesOver;
            }
            set
            {
                m_highlightWhenCursorPassesOver = value;

                if (InteractiveHighlightColor != null)
                {
                    InteractiveHighlightColor.Opacity = m_highlightWhenCursorPassesOver ? 1 : 0;
                }
            }
        }

        /// <summary>
        /// Sets the newly assigned interactive brush to opacity 1 or 0 from
        /// HighlightWhenCursorPassesOver, so the flag holds whichever of the two is set first.
        /// </summary>
        public static void OnInteractiveHighlightColorChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SEButton ctrl = d as SEButton;
            ctrl.InteractiveHighlightColor.Opacity = ctrl.HighlightWhenCursorPassesOver ? 1 : 0;
        }
        public SolidColorBrush InteractiveHighlightColor
        {
            get { return (SolidColorBrush)GetValue(InteractiveHighlightColorProperty); }
            set { SetValue(InteractiveHighlightColorProperty, value); }
        }
               
    }
}
