/*
 * Shows a numeric tag value in an abstract templated control and lets the user change it through a
 * popup keypad, arrow-key ramping, or both, writing each accepted number back through the
 * DisplayManager. Tag updates arrive in OnValueChanged, which sets Value and the Minimum and
 * Maximum dependency properties; the limit callbacks pass new limits to an open keypad by
 * reflection. User input goes from a mouse press or key release into LaunchNumericPad or
 * ProcessRamp, and from there to WriteValue, keypad entries passing through ProcessInputDouble on
 * the way. When DecimalPoint selects fixed-decimal mode, CalculateFixedValue converts tag values
 * into keypad units and ProcessInputDouble converts entries back. Three wireframe flags, one per
 * WireframeSource, are combined to switch the visual state.
 */
namespace ObraTra.Client.Controls
{
    #region Using

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using System.Reflection;

    using ObraTra.Client.API;
    using ObraTra.Client.Framework;
    using ObraTra.Client.Util;
    using ObraTra.Client.Util.LDWebService;
    using ObraTra.Client.Toolkit.Controls;

    #endregion

    /// <summary>
    /// Base control for numeric input through a popup keypad.
    /// </summary>
    [TemplatePart(Name = RootElementName, Type = typeof(Grid))]
    [TemplatePart(Name = TextElementName, Type = typeof(Text))]
    [TemplatePart(Name = TouchBorderElementName, Type = typeof(Shape))]
    [TemplatePart(Name = BorderElementName, Type = typeof(PanelControl))]
    [TemplatePart(Name = BackgroundElementName, Type = typeof(Shape))]
    [TemplatePart(Name = WireframeElementName, Type = typeof(Shape))]
    [TemplatePart(Name = FocusBorderElementName, Type = typeof(Shape))]
    public abstract class NumericInputME : Control, IWireframe, IDisposable, ITagValueUpdateSubscriber, IBehaviorInteractiveObject, ITagStatusSubscriber
    {
        #region Constants

        /// <summary>
        /// Returns the name of the Minimum property.
        /// </summary>
        protected const string MINIMUM_VALUE_PROPERTY_NAME = "Minimum";

        /// <summary>
        /// Returns the name of the Maximum property.
        /// </summary>
        protected const string MAXIMUM_VALUE_PROPERTY_NAME = "Maximum";

        /// <summary>
        /// Returns the name of the Value property.
        /// </summary>
        protected const string VALUE_PROPERTY_NAME = "Value";

        /// <summary>
        /// Template part names; each must match a named element in the control template, because
        /// OnApplyTemplate looks the parts up by these strings and casts them to the types given in
        /// the TemplatePart attributes.
        /// </summary>
        internal const string RootElementName = "RootElement";
        internal const string BackgroundElementName = "BackgroundElement";
        internal const string BorderElementName = "BorderElement";
        internal const string TextElementName = "TextElement";
        internal const string WireframeElementName = "WireframeElement";
        internal const string FocusBorderElementName = "FocusBorder";

        /// <summary>
        /// Its stroke thickness is taken from BorderThickness.Top in InitializeTemplateProperties.
        /// </summary>
        internal const string TouchBorderElementName = "TouchBorder";

        #endregion

        #region Class Member Declarations

        //fields from template, accessed by derived classes
        internal Grid m_root;

        /// <summary>
        /// These part fields stay null until OnApplyTemplate fills them, so LoadVisuals and
        /// InitializeTemplateProperties can only run after the template is applied.
        /// </summary>
        internal Shape m_background;
        internal PanelControl m_border;
        internal Text m_text;
        internal Shape m_wireframe;
        internal Shape m_focusBorder;
        internal Shape m_touchBorder;

        /// <summary>
        /// One flag per WireframeSource; IsWireframed ORs them, so the control stays wireframed
        /// while any source still has its flag set.
        /// </summary>
        private bool m_objectWireframe;
        private bool m_objectAnimationWireframe;
        private bool m_groupAnimationWireframe;

        /// <summary>
        /// Set in the Loaded handler; ProcessRamp, LaunchNumericPad and WriteValue all dereference
        /// it, so they depend on Loaded having run.
        /// </summary>
        private DisplayManager m_displayManager;
        private Display m_display;

        /// <summary>
        /// Makes Dispose(bool) release m_text at most once.
        /// </summary>
        private bool m_Disposed;

        /// <summary>
        /// Backing field for ReadOnly; OnApplyTemplate reads it to decide whether the input
        /// handlers get attached.
        /// </summary>
        private bool m_readOnly = false;

        #endregion Class Member Declarations

        #region Properties

        #region Appearance

        /// <summary>
        /// Passed to the keypad as InputLength and used by NumericPadInitialValue as the width of
        /// the text it offers, with a string of this many '*' characters standing in when no value
        /// can be shown.
        /// </summary>
        private int numberOfDigits;

        /// <summary>
        /// The maximum number of digits that can be entered on the numeric pad.
        /// </summary>
        public int NumberOfDigits
        {
            get { return numberOfDigits; }
            set { numberOfDigits = value; }
        }

        /// <summary>
        /// When false and a border is drawn, InitializeTemplateProperties shrinks and offsets the
        /// text so it sits inside the border.
        /// </summary>
        private bool captionOnBorder;

        public bool CaptionOnBorder
        {
            get { return captionOnBorder; }
            set { captionOnBorder = value; }
        }

        /// <summary>
        /// Applied as the control Background in LoadVisuals.
        /// </summary>
        private SolidColorBrush backColor;

        public SolidColorBrush BackColor
        {
            get { return backColor; }
            set { backColor = value; }
        }

        /// <summary>
        /// Applied to the border part together with BorderColorH and BorderColorL in LoadVisuals.
        /// </summary>
        private SolidColorBrush borderColor;

        public SolidColorBrush BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; }
        }

        private SolidColorBrush borderColorL;

        public SolidColorBrush BorderColorL
        {
            get { return borderColorL; }
            set { borderColorL = value; }
        }

        private SolidColorBrush borderColorH;

        public SolidColorBrush BorderColorH
        {
            get { return borderColorH; }
            set { borderColorH = value; }
        }

        private double borderWidth;

        public double BorderWidth
        {
            get { return borderWidth; }
            set { borderWidth = value; }
        }

        /// <summary>
        /// The BorderStyle of the object, if it has a border.
        /// </summary>
        public static readonly DependencyProperty BorderStyleProperty =
            DependencyProperty.Register("BorderStyle", typeof(string), typeof(NumericInputME), null);

        /// <summary>
        /// Compared case-insensitively with "none" in InitializeTemplateProperties, so it must be
        /// set before the template is applied.
        /// </summary>
        public string BorderStyle
        {
            get { return (string)GetValue(BorderStyleProperty); }
            set { SetValue(BorderStyleProperty, value); }
        }

        private string backStyle;

        public string BackStyle
        {
            get { return backStyle; }
            set { backStyle = value; }
        }

        private string patternColor;

        public string PatternColor
        {
            get { return patternColor; }
            set { patternColor = value; }
        }

        private string patternStyle;

        public string PatternStyle
        {
            get { return patternStyle; }
            set { patternStyle = value; }
        }

        private bool blink;

        public bool Blink
        {
            get { return blink; }
            set { blink = value; }
        }

        private bool wallpaper;

        public bool Wallpaper
        {
            get { return wallpaper; }
            set { wallpaper = value; }
        }

        #endregion    

        /// <summary>
        /// Gets or sets a value indicating whether user interaction with this control is disabled.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return m_readOnly;
            }
            set
            {
                // Setting the flag also attaches or detaches the input handlers right away, in
                // addition to the check made when the template is applied.
                m_readOnly = value;
                ToggleUserInteraction(!m_readOnly);
            }
        }

        #region Behaviour

        /// <summary>
        /// Identifies the Maximum dependency property.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register(MAXIMUM_VALUE_PROPERTY_NAME, typeof(double), typeof(NumericInputME), new PropertyMetadata(OnMaximumChanged));
            
        public static void OnMaximumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Runs whenever Maximum changes, including when OnValueChanged stores a limit from the
            // tag.
            NumericInputME npc = d as NumericInputME;
            // Limits go to an open keypad only when UseVariableMinMax is set; otherwise a change
            // takes effect the next time a keypad is launched.
            if (npc.UseVariableMinMax)
            {
                if (null != npc.m_pad)
                {
                    // m_pad is typed as object, so the property is found by name through
                    // reflection; in fixed-decimal mode the limit is converted to keypad units
                    // first, the same way LaunchNumericPad does it.
                    var t = npc.m_pad.GetType();
                    t.GetProperty(MAXIMUM_VALUE_PROPERTY_NAME).SetValue(npc.m_pad, npc.IsDecimalFixed() ? npc.CalculateFixedValue(npc.Maximum) : npc.Maximum, null);
                }
            }
        }

        public double Maximum
        {
            get { return (double)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        /// <summary>
        /// Identifies the Minimum dependency property.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register(MINIMUM_VALUE_PROPERTY_NAME, typeof(double), typeof(NumericInputME), new PropertyMetadata(OnMinimumChanged));

        public static void OnMinimumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            NumericInputME npc = d as NumericInputME;
            // Same rule as OnMaximumChanged: an open keypad gets the new limit only when
            // UseVariableMinMax is set, converted to keypad units in fixed-decimal mode.
            if (npc.UseVariableMinMax)
            {
                if (null != npc.m_pad)
                {
                    var t = npc.m_pad.GetType();
                    t.GetProperty(MINIMUM_VALUE_PROPERTY_NAME).SetValue(npc.m_pad, npc.IsDecimalFixed() ? npc.CalculateFixedValue(npc.Minimum) : npc.Minimum, null);
                }
            }
        }

        public double Minimum
        {
            get { return (double)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public static readonly DependencyProperty CaptionOnPadProperty =
            DependencyProperty.Register("CaptionOnPad", typeof(string), typeof(NumericInputME), new PropertyMetadata(OnCaptionChanged));

        public static void OnCaptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            NumericInputME npc = d as NumericInputME;
            // Unlike the limits, the title reaches an open keypad whatever UseVariableMinMax is.
            if (null != npc.m_pad)
            {
                var t = npc.m_pad.GetType();
                t.GetProperty("Title").SetValue(npc.m_pad, npc.CaptionOnPad, null);
            }
        }

        public string CaptionOnPad
        {
            get { return (string)GetValue(CaptionOnPadProperty); }
            set { SetValue(CaptionOnPadProperty, value); }
        }

        /// <summary>
        /// Chooses whether limit changes are passed to a keypad that is already open.
        /// </summary>
        private bool useVariableMinMax;

        public bool UseVariableMinMax
        {
            get { return useVariableMinMax; }
            set { useVariableMinMax = value; }
        }

        /// <summary>
        /// Null, empty or "none" (any case) disables the keypad and the Pressed visual state; a
        /// value that starts with "scratchpad" opens the keypad in scratch-pad mode.
        /// </summary>
        private string numericPopup;

        public string NumericPopup
        {
            get { return numericPopup; }
            set { numericPopup = value; }
        }

        /// <summary>
        /// Copied into IsTabStop whenever interaction is enabled, the mouse leaves or focus is
        /// lost, so it decides whether the control can be tabbed to.
        /// </summary>
        private bool keyNavigation;

        /// <summary>
        /// true if able to change input values using arrow keys while have focus
        /// </summary>
        public bool KeyNavigation
        {
            get { return keyNavigation; }
            set { keyNavigation = value; }
        }

        /// <summary>
        /// Zero turns arrow-key ramping off, because NumericInputME_KeyUp only calls ProcessRamp
        /// when this is non-zero.
        /// </summary>
        private double rampValue;

        /// <summary>
        /// Gets or sets numeric ramp value used with ramp up or ramp down keys
        /// </summary>
        public double RampValue
        {
            get { return rampValue; }
            set { rampValue = value; }
        }

        /// <summary>
        /// Only OnValueChanged assigns this; WriteValue does not update it.
        /// </summary>
        private double value;

        public double Value
        {
            get { return value; }
            private set { this.value = value; }
        }

        /// <summary>
        /// Set from the runtime type of the latest tag value; it makes ProcessRamp round the step
        /// and NumericPadInitialValue show the value as an Int32.
        /// </summary>
        private bool isValueTagInteger;

        public bool IsValueTagInteger
        {
            get { return isValueTagInteger; }
            private set { isValueTagInteger = value; }
        }

        /// <summary>
        /// Set when the latest tag value is a float, so the initial keypad text is formatted at
        /// float precision.
        /// </summary>
        private bool isValueTagFloat;

        public bool IsValueTagFloat
        {
            get { return isValueTagFloat; }
            private set { isValueTagFloat = value; }
        }

        /// <summary>
        /// Number of decimals used in fixed-decimal conversion and formatting, and passed to the
        /// keypad as DigitsAfterDecimal.
        /// </summary>
        private int digitsAfterDecimalPoint;

        public int DigitsAfterDecimalPoint
        {
            get { return digitsAfterDecimalPoint; }
            set { digitsAfterDecimalPoint = value; }
        }

        private string decimalPoint;

        public string DecimalPoint
        {
            get { return decimalPoint; }
            set { decimalPoint = value; }
        }

        /// <summary>
        /// "stripped" (any case) selects the integer-shift conversion in CalculateFixedValue and
        /// ProcessInputDouble; any other non-null text selects rounding to DigitsAfterDecimalPoint.
        /// </summary>
        private string fixedPosition;

        public string FixedPosition
        {
            get { return fixedPosition; }
            set { fixedPosition = value; }
        }

        /// <summary>
        /// Does the runtime control set UserInteraction on upon mouse press?  
        /// This should be overridden if UserInteraction is required before the mouse is pressed.
        /// </summary>
        public virtual bool TakeFocusOnPress
        {
            // Always true; the setter discards its value, so a derived class that needs different
            // behaviour has to override the property.
            get
            {
                return true;
            }
            set
            {
            }
        }

        #endregion Behaviour

        #region Highlighting

        public static readonly DependencyProperty HighlightColorProperty =
            DependencyProperty.Register("HighlightColor", typeof(SolidColorBrush), typeof(NumericInputME), null);

        public SolidColorBrush HighlightColor
        {
            get { return (SolidColorBrush)GetValue(HighlightColorProperty); }
            set { SetValue(HighlightColorProperty, value); }
        }
        #endregion

        #region Focus Highlighting

        public static readonly DependencyProperty FocusHighlightColorProperty =
            DependencyProperty.Register("FocusHighlightColor", typeof(SolidColorBrush), typeof(NumericInputME), null);

        public SolidColorBrush FocusHighlightColor
        {
            get { return (SolidColorBrush)GetValue(FocusHighlightColorProperty); }
            set { SetValue(FocusHighlightColorProperty, value); }
        }

        private bool disableFocusHighlight;

        public bool DisableFocusHighlight
        {
            get { return disableFocusHighlight; }
            set { disableFocusHighlight = value; }
        }

        private bool highlightWhenCursorPassesOver;

        public bool HighlightWhenCursorPassesOver
        {
            get { return highlightWhenCursorPassesOver; }
            set { highlightWhenCursorPassesOver = value; }
        }

        /// <summary>
        /// Stored for the object model; it is not read anywhere else in this control.
        /// </summary>
        private System.Windows.Media.SolidColorBrush interactiveHighlightColor;

        /// <summary>
        /// Store the object's highlighted color specified in the UAF file.
        /// </summary>
        public System.Windows.Media.SolidColorBrush InteractiveHighlightColor
        {
            get { return interactiveHighlightColor; }
            set { interactiveHighlightColor = value; }
        }

        #endregion Highlighting

        /// <summary>
        /// Determines whether this instance is decimal fixed.
        /// </summary>
        /// <returns>boolean</returns>
        public bool IsDecimalFixed()
        {
            // True when DecimalPoint contains "fixed" in any case, for example "FIXED"; null or
            // empty gives false.
            return !string.IsNullOrEmpty(DecimalPoint) && DecimalPoint.IndexOf("fixed", StringComparison.OrdinalIgnoreCase) > -1;
        }

        /// <summary>
        /// Changes the state of the visual.
        /// </summary>
        /// <param name="state">The state.</param>
        /// <param name="useTransitions">if set to <c>true</c> [use transitions].</param>
        private void ChangeVisualState(string state, bool useTransitions)
        {
            // The Focused state is skipped when DisableFocusHighlight is set, while every other
            // state is always applied.
            if (state == "Focused")
            {
                if (!DisableFocusHighlight)
                {
                    VisualStateManager.GoToState(this, state, useTransitions);
                }
            }
            else
            {
                VisualStateManager.GoToState(this, state, useTransitions);
            }
        }

        #endregion Properties
        #region Methods
        #region Object Model
        #region Constructors

        protected NumericInputME()
        {
            // Setup waits for Loaded because the display lookup needs the control to already be in
            // the visual tree.
            Loaded += new RoutedEventHandler(NumericInputME_Loaded);
        }

        void NumericInputME_Loaded(object sender, RoutedEventArgs e)
        {
            // Applying the template first makes sure the part fields are set before LoadVisuals
            // writes brushes into m_border.
            ApplyTemplate();
            m_displayManager = DisplayManager.Current;
            m_display = m_displayManager.GetDisplayByChild(this);

            LoadVisuals();
        }

        void LoadHandlers()
        {
            // Removing the handlers first means repeated calls, from the ReadOnly setter and from
            // OnApplyTemplate, never subscribe a handler twice.
            UnloadHandlers();
            MouseLeftButtonDown += new MouseButtonEventHandler(NumericInputME_MouseLeftButtonDown);
            MouseLeftButtonUp += new MouseButtonEventHandler(NumericInputME_MouseLeftButtonUp);
            MouseLeave += new MouseEventHandler(NumericInputME_MouseLeave);
            GotFocus += new RoutedEventHandler(NumericInputME_GotFocus);
            LostFocus += new RoutedEventHandler(NumericInputME_LostFocus);
            KeyUp += new KeyEventHandler(NumericInputME_KeyUp);
        }

        void UnloadHandlers()
        {
            // Removing a new delegate works because delegates compare equal when they share the
            // target and the method.
            MouseLeftButtonDown -= new MouseButtonEventHandler(NumericInputME_MouseLeftButtonDown);
            MouseLeftButtonUp -= new MouseButtonEventHandler(NumericInputME_MouseLeftButtonUp);
            MouseLeave -= new MouseEventHandler(NumericInputME_MouseLeave);
            GotFocus -= new RoutedEventHandler(NumericInputME_GotFocus);
            LostFocus -= new RoutedEventHandler(NumericInputME_LostFocus);
            KeyUp -= new KeyEventHandler(NumericInputME_KeyUp);
        }

        void NumericInputME_KeyUp(object sender, KeyEventArgs e)
        {
            Key key = e.Key;
            // Both top-row and numeric-pad digit keys open the keypad, and the key is passed on so
            // the keypad can receive it through Show.
            if ((Key.D0 <= key && key <= Key.D9) ||
                (Key.NumPad0 <= key && key <= Key.NumPad9))
            {
                LaunchNumericPad(key);
            }

            // This check runs independently of the digit check; it only ever matches arrow keys,
            // so a key triggers at most one of the two paths.
            if (RampValue != 0.0 && (Key.Up == key || Key.Down == key))
            {
                ProcessRamp(key);
            }
        }

        private void ProcessRamp(Key key)
        {
            double newValue;
            // For integer tags the step is rounded with Math.Round, which rounds halves to even: a
            // RampValue of 2.5 becomes 2, so Value 10 goes to 12 on Up.
            double rampValue = IsValueTagInteger ? Math.Round(RampValue) : RampValue;

            if (Key.Up == key)
            {
                newValue = rampValue + Value;
            }
            else if (Key.Down == key)
            {
                newValue = Value - rampValue;
            }
            else
            {
                return;
            }

            // Limits are compared in tag units, not keypad units. With Value 10, step 2 and
            // Maximum 11, Up gives 12, which exceeds the limit, so a warning goes to the status
            // bar and nothing is written.
            if (newValue > Maximum || newValue < Minimum)
            {
                m_displayManager.StatusBar.WriteWarningMessage(Name + ": limit has been reached", null);
            }
            else
                WriteValue(newValue);
        }

        void NumericInputME_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (TakeFocusOnPress==true)
            {
                // Runs after the OnMouseLeftButtonDown override has recorded the previously
                // focused control and set IsTabStop to true.
                Focus();
            }
           
            if (!string.IsNullOrEmpty(NumericPopup) && !NumericPopup.Equals("none", StringComparison.OrdinalIgnoreCase))
            {
                ChangeVisualState("Pressed", true);
            }
            // Called whatever the popup setting is; LaunchNumericPad itself returns without action
            // when the keypad is disabled.
            LaunchNumericPad(Key.None);
        }

        void NumericInputME_MouseLeave(object sender, MouseEventArgs e)
        {
            ChangeVisualState("Normal", true);

            // Restores the tab-stop setting that a press forced to true.
            IsTabStop = KeyNavigation;
        }

        void NumericInputME_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ChangeVisualState("Normal", true);
        }

        void NumericInputME_LostFocus(object sender, RoutedEventArgs e)
        {
            ChangeVisualState("Unfocused", true);

            IsTabStop = KeyNavigation;
        }

        void NumericInputME_GotFocus(object sender, RoutedEventArgs e)
        {
            ChangeVisualState("Focused", true);
        }

        /// <summary>
        /// allow=true attaches the handlers, enables hit testing, shows the hand cursor and takes
        /// the tab stop from KeyNavigation; false reverses every one of these so the control
        /// ignores mouse and keyboard.
        /// </summary>
        private void ToggleUserInteraction(bool allow)
        {
            if (allow)
            {
                LoadHandlers();
                IsHitTestVisible = true;
                Cursor = Cursors.Hand;
                IsTabStop = KeyNavigation;
            }
            else
            {
                UnloadHandlers();
                IsHitTestVisible = false;
                Cursor = Cursors.Arrow;
                IsTabStop = false;
            }
        }

        #endregion

        /// <summary>
        /// Called when [apply template].
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            m_root = (Grid)GetTemplateChild(RootElementName);
            m_background = (Shape)GetTemplateChild(BackgroundElementName);
            m_border = (PanelControl)GetTemplateChild(BorderElementName);
            m_text = (Text)GetTemplateChild(TextElementName);
            m_wireframe = (Shape)GetTemplateChild(WireframeElementName);
            m_focusBorder = (Shape)GetTemplateChild(FocusBorderElementName);
            m_touchBorder = (Shape)GetTemplateChild(TouchBorderElementName);
            // Interaction is set here, not only in the ReadOnly setter, so a ReadOnly value
            // assigned before the template existed still takes effect.
            ToggleUserInteraction(!ReadOnly);
            InitializeTemplateProperties();
        }

        private void InitializeTemplateProperties()
        {
            // BorderStyle is read without a null check and must be set before the template is
            // applied.
            m_border.BorderStyle = BorderStyle;
            if (!BorderStyle.Equals("none", StringComparison.OrdinalIgnoreCase))
            {
                if (!CaptionOnBorder)
                {
                    // Treats BorderThickness.Bottom as a uniform inset on all sides: with Width
                    // 100 and a thickness of 4, the text becomes 92 wide and is placed at (4,4).
                    m_text.Width = this.Width - 2 * BorderThickness.Bottom;
                    m_text.Height = this.Height - 2 * BorderThickness.Bottom;
                    m_text.SetValue(Canvas.TopProperty, BorderThickness.Bottom);
                    m_text.SetValue(Canvas.LeftProperty, BorderThickness.Bottom);
                }
            }

            m_touchBorder.StrokeThickness = BorderThickness.Top;
            m_text.SizeToFit = false;
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.FrameworkElement.MouseLeftButtonDown"/> event.
        /// </summary>
        /// <param name="e">The event data for the event.</param>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // Forced to true so this press can give the control focus; MouseLeave and LostFocus
            // set it back to KeyNavigation.
            IsTabStop = true;
            // Saved so the keypad Closed handler can hand focus back to this control when
            // TakeFocusOnPress is false.
            m_previousFocusedControl = Keyboard.FocusedElement as Control;
            base.OnMouseLeftButtonDown(e);
        }

        /// <summary>
        /// Loads the visuals.
        /// </summary>
        protected virtual void LoadVisuals()
        {
            // Virtual so derived controls can add visuals; any override runs from the Loaded
            // handler after the template has been applied.
            Background = BackColor;
            m_border.BorderBrush = BorderColor;
            m_border.BorderBrushH = BorderColorH;
            m_border.BorderBrushL = BorderColorL;
        }

        private void LaunchNumericPad(Key key)
        {
            if (!string.IsNullOrEmpty(NumericPopup) && !NumericPopup.Equals("none", StringComparison.OrdinalIgnoreCase))
            {
                // A new keypad is created on each launch and stored in m_pad so the Minimum,
                // Maximum and caption callbacks can reach it while it is open.
                Keypad pad = new Keypad(m_displayManager.DisplayArea);
                m_pad = pad;
                pad.TriggerObject = this;
                pad.InputLength = NumberOfDigits;
                // The keypad's Enter event is the only path from keypad input to
                // ProcessInputDouble and then WriteValue.
                pad.OnKeypadEnter += ProcessInputDouble;
                // In fixed-decimal mode the limits are converted into the same keypad units as the
                // initial value, so the keypad's range check matches what the user sees.
                pad.Minimum = IsDecimalFixed() ? CalculateFixedValue(this.Minimum) : this.Minimum;
                pad.Maximum = IsDecimalFixed() ? CalculateFixedValue(this.Maximum) : this.Maximum;
                pad.IsDecimalFixed = IsDecimalFixed();
                pad.InitialValue = NumericPadInitialValue();
                pad.DigitsAfterDecimal = DigitsAfterDecimalPoint;
                pad.Title = CaptionOnPad;
                pad.IsScratchPad = NumericPopup.StartsWith("scratchpad", StringComparison.OrdinalIgnoreCase);
                // The keypad is shown before the Closed handler below is attached.
                pad.Show(key);
                pad.Closed += (s, e) =>
                {
                    // When TakeFocusOnPress is true focus returns to this control; otherwise it
                    // goes to the control saved on mouse press, and only in that branch is m_pad
                    // cleared.
                    if (TakeFocusOnPress == true)
                    {
                        Focus();
                    }
                    else
                    {
                        // Return focus to Previously focused control
                        if (null != (m_previousFocusedControl))
                        {
                            m_previousFocusedControl.Focus();
                        }
                        m_pad = null;
                    }
                };
            }
        }

        private string NumericPadInitialValue()
        {
            // Ensure we do not pass through null, however if something wants null, it will get null
            string padValue = "";

            // With fixed decimals and fewer than two integer digits, for example NumberOfDigits 3
            // and DigitsAfterDecimalPoint 2, the result is "***".
            if (IsDecimalFixed() && NumberOfDigits - DigitsAfterDecimalPoint < 2)
            {
                // Limits are required to validate input, but with so few integer digits they are not
                // known until input is posted, so no initial value is offered.
                return new string('*', NumberOfDigits);
            }
            else if (Value < Minimum || Value > Maximum)
            {
                return new string('*', NumberOfDigits);
            }

            double theValue = IsDecimalFixed() ? CalculateFixedValue(Value) : Value;

            if (IsDecimalFixed())
            {
                // Fixed mode always shows exactly DigitsAfterDecimalPoint decimals: with stripped
                // position, Value 1234 and 2 digits, CalculateFixedValue gives 12.34 and the text
                // is "12.34".
                padValue = theValue.ToString("0." + new string('0', DigitsAfterDecimalPoint), CultureInfo.CurrentCulture);
            }
            else
            {
                if (IsValueTagInteger == true)
                {
                    // The cast truncates toward zero, so the text never has a fractional part for
                    // integer tags.
                    padValue = ((Int32)theValue).ToString(CultureInfo.CurrentCulture);
                }
                else if (IsValueTagFloat == true)
                {
                    padValue = ((float)theValue).ToString(CultureInfo.CurrentCulture);
                }
                else
                {
                    padValue = theValue.ToString(CultureInfo.CurrentCulture);
                }
            }

            // Length counts the sign and decimal separator, so "12.34" with NumberOfDigits 4 turns
            // into "****".
            padValue = padValue.Length > NumberOfDigits ? new string('*', NumberOfDigits) : padValue;
            return padValue;
        }

        /// <summary>
        /// Converts a tag value into keypad units. Stripped mode treats the integer part as a
        /// scaled number, and the other mode rounds to DigitsAfterDecimalPoint. If the conversion
        /// throws, a dialog shows the message and the input value is returned unchanged.
        /// </summary>
        private double CalculateFixedValue(double value)
        {
            try
            {
                string precisionFormat = "";
                if (FixedPosition.Equals("stripped", StringComparison.OrdinalIgnoreCase))//  Fixed Stripped
                {
                    // Strip off trailing 0, and any decimal places if there are not any after decimal 
                    string valueText = value.ToString("F99", CultureInfo.InvariantCulture).TrimEnd('0');
                    string[] parts = valueText.Split('.');
                    // In case nothing is returned we default to 0 as string.empty fails parse
                    long integerPart = string.IsNullOrEmpty(parts[0]) ? 0 : Convert.ToInt64(parts[0]);
                    value = integerPart / Math.Pow(10, DigitsAfterDecimalPoint);
                }
                else // Fixed Decimal
                {
                    // For 2 digits the format is "0.00", so 3.14159 turns into the text "3.14" and
                    // parses back as 3.14, rounding to the configured decimals.
                    precisionFormat = "0." + new string('0', DigitsAfterDecimalPoint);
                    String valueText = value.ToString(precisionFormat, CultureInfo.InvariantCulture);
                    value = Double.Parse(valueText, CultureInfo.InvariantCulture);
                }
            }
            catch (Exception e)
            {
                // The dialog is the only report; the caller still receives the unconverted value.
                ObraTra.Client.Toolkit.Controls.DialogBox.Show(e.Message, MessageType.Error, DialogBoxButtons.Ok);
            }
            return value;
        }

        /// <summary>
        /// Processes the input.
        /// </summary>
        /// <param name="value">The value.</param>
        private void ProcessInputDouble(double value)
        {
            // Reverses the stripped conversion before writing; in fixed-decimal mode the value is
            // written as the keypad returned it.
            if(IsDecimalFixed())
            {
                if (FixedPosition.Equals("stripped", StringComparison.OrdinalIgnoreCase))//  Fixed Stripped
                {
                    // Stripped entries are turned back into a scaled integer: 12.34 prints as
                    // "12.34" after trailing zeros are trimmed, splits into "12" and "34", and is
                    // rejoined as 1234.
                    string valueText = value.ToString("F99", CultureInfo.InvariantCulture).TrimEnd('0');
                    string[] parts = valueText.Split('.');
                    // strip the '.' leaving an integer for processing
                    valueText = String.Join("", parts);
                   value = Double.Parse(valueText, CultureInfo.InvariantCulture);
                }
            }
            WriteValue(value);
        }

        /// <summary>
        /// Writes the value.
        /// </summary>
        /// <param name="value">The value.</param>
        private void WriteValue(double value)
        {
            // Writes exactly one value, addressed by this control's Name and the Value property
            // name, tagged with a fresh operation instance ID from the DisplayManager.
            string operationInstanceID = Framework.DisplayManager.GetOperationInstanceID();
            ObservableCollection<WRI> writeValues = new ObservableCollection<WRI>();
            WRI writeValue = new WRI()
            {
                ObjectReference = new OR() { IID = Name, PID = VALUE_PROPERTY_NAME },
                OperationInstanceID = operationInstanceID,
                Value = value
            };
            writeValues.Add(writeValue);
            try
            {
                m_displayManager.WriteValues(m_display, writeValues);
            }
            catch (Exception ex)
            {
                m_displayManager.StatusBar.WriteErrorMessage(Name + ": failed to write input value: '" + value.ToString(CultureInfo.CurrentCulture) +
                    "' due to the following exception: '" + ex.Message + "'", null);
            }
        }

        /// <summary>
        /// Disables the wire frame.
        /// </summary>
        protected virtual void DisableWireFrame()
        {
            // Returning to Normal is how this control removes the wireframe look; derived classes
            // may override either hook.
            ChangeVisualState("Normal", false);
            
        }

        /// <summary>
        /// Enables the wire frame.
        /// </summary>
        protected virtual void EnableWireFrame()
        {
            // Wireframing is shown by switching to the Disabled visual state.
            ChangeVisualState("Disabled", false);
        }

        /// <summary>
        /// Disables the wireframe.
        /// </summary>
        /// <param name="wireframeSource">The wireframe source.</param>
        public void DisableWireframe(Framework.WireframeSource wireframeSource)
        {
            // With no source active there is nothing to clear, so the call returns before touching
            // any flag.
            if (this.IsWireframed() == false) // because if not we just get called again
                return;

            else switch (wireframeSource)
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
            // The visual state changes only when the last active source is cleared.
            if (!IsWireframed())
                DisableWireFrame();
        }

        /// <summary>
        /// Enables the wireframe.
        /// </summary>
        /// <param name="wireframeSource">The wireframe source.</param>
        public void EnableWireframe(Framework.WireframeSource wireframeSource)
        {
            // The earlier state is captured so the Disabled visual state is entered only on the
            // move from no sources to one, not for every extra source.
            bool wasWireframed = this.IsWireframed();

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

            if (IsWireframed() && !wasWireframed)
                EnableWireFrame();
        }

        /// <summary>
        /// Determines whether this instance is wireframed.
        /// </summary>
        /// <returns>bool</returns>
        public bool IsWireframed()
        {
            return ((m_objectWireframe || m_objectAnimationWireframe) || m_groupAnimationWireframe);
        }

        #region IDisposable Members

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// When overridden in a derived class, releases unmanaged resources and optionally releases managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources</param>
        protected virtual void Dispose(bool disposing)
        {
            // m_Disposed guards against a second release; when disposing is false nothing is
            // released.
            if (disposing && !m_Disposed)
            {
                // release managed resources
                if (null != m_text)
                {
                    m_text.Dispose();
                }
                m_Disposed = true;
            }
        }
        #endregion

        #endregion Object Model

        #region Valuation

        /// <summary>
        /// Called when [value changed].
        /// </summary>
        /// <param name="dataItems">The data items.</param>
        public virtual void OnValueChanged(List<ObraTraDataItem> dataItems)
        {
            ObraTraDataItem dataItem = null;
            // Items that are null or whose quality is not good are skipped, and the control keeps
            // its last values.
            for (int i = 0; i < dataItems.Count; i++)
            {
                dataItem = dataItems[i];
                if (null != dataItem && dataItem.Quality == CommonClientAPIUtilities.OPC_QUALITY_GOOD)
                {
                    try
                    {
                        if (dataItem.PropertyName.Equals(VALUE_PROPERTY_NAME))
                        {
                            // Uses the invariant culture for the conversion and records whether
                            // the boxed tag value was an int or a float, which later decides ramp
                            // rounding and initial keypad formatting.
                            Value = Convert.ToDouble(dataItem.Value, CultureInfo.InvariantCulture);
                            IsValueTagInteger = dataItem.Value is int;
                            IsValueTagFloat = dataItem.Value is float;
                        }
                        else if (dataItem.PropertyName.Equals(MINIMUM_VALUE_PROPERTY_NAME))
                        {
                            double minimum = 0;
                            // The limit is parsed from the text of the value; if the text does not
                            // parse, the existing limit is kept.
                            if (Double.TryParse(dataItem.Value.ToString(), out minimum))
                            {
                                // Assigning the dependency property also runs OnMinimumChanged,
                                // which may update an open keypad.
                                Minimum = minimum;
                            }
                        }
                        else if (dataItem.PropertyName.Equals(MAXIMUM_VALUE_PROPERTY_NAME))
                        {
                            double maximum = 0;
                            if (Double.TryParse(dataItem.Value.ToString(), out maximum))
                            {
                                Maximum = maximum;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        #endregion

        #region Tagstatus notifications

        private bool? m_IsRequireConnection = null;

        /// <summary>
        /// Gets a value indicating whether this instance is require connection.
        /// </summary>
        /// <value>Indicates whether a tag connection should be made for this object taking into account other properties on the object</value>
        public bool IsRequireConnection
        {
            get
            {
                // The first read stores true, and every later read returns that cached value.
                if (!m_IsRequireConnection.HasValue)
                {
                    //Cache the result - some of the other properties are currently set late
                    m_IsRequireConnection = true;
                }
                return m_IsRequireConnection.Value;

            }
        }

        #endregion

        #region Write notifications

        /// <summary>
        /// Called when [write complete].
        /// </summary>
        /// <param name="statusList">The status list.</param>
        public void OnWriteComplete(List<DataItemWriteValueCompletionStatus> statusList) {}

        /// <summary>
        /// Called when the Write Values is completed.
        /// </summary>
        /// <param name="statusList">Status list associated with the write values. May contain multiple exceptions.</param>
        public void OnWriteValuesComplete(List<DataItemWriteValueCompletionStatus> statusList) { }
        #endregion
        #endregion Methods

        /// <summary>
        /// The keypad currently launched by this control.
        /// </summary>
        protected object m_pad = null;
        /// <summary>
        /// store the control that have focus before the keypad is launch.  It will give focus back
        /// to the control when the keypad is closed.
        /// </summary>
        private Control m_previousFocusedControl = null;
    }
}
