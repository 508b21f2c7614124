using ObraTra.Client.Controls.NumericString.AutomationPeers;
using System;
using System.ComponentModel.DataAnnotations;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ObraTra.Client.Controls;
using ObraTra.Client.API;
using ObraTra.Client.Util.LDWebService;
using ObraTra.Client.Framework;


namespace ObraTra.Client.Controls
{
    /// <summary>
    /// Used to show or input a numeric value.
    /// </summary>
    [TemplateVisualState(Name = "Normal", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "Unfocused", GroupName = "FocusStates")]
    [TemplatePart(Name = "RootElement", Type = typeof(Grid))]
    [TemplatePart(Name = "Input", Type = typeof(TextBox))]
    [TemplatePart(Name = "WireFrame", Type = typeof(System.Windows.Shapes.Rectangle))]
    [TemplatePart(Name = "Border", Type = typeof(System.Windows.Shapes.Rectangle))]
    [TemplateVisualState(Name = "MouseOver", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "ReadOnly", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "Focused", GroupName = "FocusStates")]

    public class NumericInput : NumericControl, IBehaviorInputFieldColors, IBehaviorInteractiveObject, ITagStatusSubscriber
    {
        private const string MINIMUM_VALUE_PROPERTY_NAME = "Minimum";
        private const string MAXIMUM_VALUE_PROPERTY_NAME = "Maximum";
    #region Data Members
        private Grid m_rootElement;
        private TextBox m_input;
        private System.Windows.Shapes.Rectangle m_wireFrame;
        private System.Windows.Shapes.Rectangle m_border;
        private System.Windows.Media.DoubleCollection m_dashBorder;
        private double m_textScaleY = 1.0;
        private double m_textScaleX = 1.0;
        bool m_hasFocus;
        bool m_changesCommitted;
        bool m_ignoreValidation;
        string m_inputValue;
        DisplayManager m_displayManager;
        Display m_display;

        protected double m_minimum = double.NaN;
        protected double m_maximum = double.NaN;

    #endregion // Data Members

    #region Class Methods

    // Background Color Properties
    public static readonly DependencyProperty FocusHighlightColorProperty = DependencyProperty.Register("FocusHighlightColor",
        typeof(SolidColorBrush), typeof(NumericInput), null);
    public static readonly DependencyProperty InteractiveHighlightColorProperty = DependencyProperty.Register("InteractiveHighlightColor",
        typeof(SolidColorBrush), typeof(NumericInput), null);
    // End Background Color Properties

    #region Constructors
    public NumericInput()
        : base()
        {
            this.DefaultStyleKey = typeof (NumericInput);
            // Starts committed so the first tag values are shown. Validation starts off so that
            // only an Enter commit runs the range and format check.
            m_changesCommitted = true;
            m_ignoreValidation = true;
            this.Loaded += new RoutedEventHandler(NumericInput_Loaded);

        }
    #endregion // Constructors

        private void NumericInput_Loaded(object sender, RoutedEventArgs e)
        {
            // The template parts, m_input in particular, are used below, so the template must be
            // applied before anything else in this handler.
            base.ApplyTemplate();
            if (m_ifNeedScale)
            {
                ScaleTextBox();
            }
            else
            {
                m_textScaleX = 1;
                m_textScaleY = 1;
                m_input.Width = this.Width;
                m_input.Height = this.Height;
            }

            this.Foreground = NotSelectedTextColor;
            this.BorderBrush = NotSelectedTextColor;

            // Clearing DisplayValue before DefaultData is shown keeps the initial text from being
            // replaced until a tag value arrives.
            this.DisplayValue = null;
            this.DisplayText = DefaultData;

            m_displayManager = DisplayManager.Current;
            m_display = m_displayManager.GetDisplayByChild(this);

            // Check to see if this input control should be readonly
            if (WallPaper)
            {
                // A wallpaper control becomes read-only, and OnValueChanged ignores all updates
                // for it.
                this.ReadOnly = WallPaper;
                ToggleUserInteraction(!this.ReadOnly);
            }
        }




        private void NumericInput_MouseLeftButtonDown(
            object sender,
            System.Windows.Input.MouseButtonEventArgs e)
        {
            m_input.Focus();
        }



        private void NumericInput_LostFocus(object sender, RoutedEventArgs e)
        {
            m_hasFocus = false;

            // Marking the input as committed lets the next tag value replace the uncommitted text
            // and keeps the error colours from showing.
            if (this.DiscardInputOnFocusLost)
            {
                m_changesCommitted = true;
            }
            
            // The dashed border marks a control that follows its connection; it is restored only
            // when nothing is left uncommitted.
            if (m_changesCommitted && this.ContinuouslyUpdate)
            {
                m_border.StrokeDashArray = m_dashBorder;
            }

            if (Validation.GetHasError(this.m_input) && m_changesCommitted == false)
            {
                this.Background = InErrorNotSelectedFillColor;
                this.Foreground = InErrorNotSelectedTextColor;

            }
            else
            {
                this.Background = NotSelectedFillColor;
                this.Foreground = NotSelectedTextColor;
            }
        }


        private void NumericInput_GotFocus(object sender, RoutedEventArgs e)
        {

            // The border is drawn solid while the operator edits.
            m_border.StrokeDashArray = null;
            m_hasFocus = true;

            if (Validation.GetHasError(this.m_input) && m_changesCommitted == false)
            {
                this.Background = InErrorSelectedFillColor;
                this.Foreground = InErrorSelectedTextColor;
            }
            else
            {
                this.Background = SelectedFillColor;
                this.Foreground = SelectedTextColor;
            }
        }

        private void ChangeVisualState(string state, bool useTransitions)
        {

            if (state == "MouseOver")
            {

                // Highlight when the cursor passes over the control
                if (this.HighlightWhenCursorPassesOver == true)
                {

                    VisualStateManager.GoToState(this, state, useTransitions);
                }

            }
            else if (state == "Focused")
            {
                // If the focus highlight is not disabled, allow the control to
                // be highlighted when focused.
                if (!this.DisableFocusHighlight)
                {
                    VisualStateManager.GoToState(this, state, useTransitions);
                }

            }
            else
            {
                VisualStateManager.GoToState(this, state, useTransitions);
            }
        }


        protected override void ConvertToDisplayFormat()
        {
            // Only a control that follows its connection reformats incoming values; otherwise the
            // typed text is left as it is.
            if (IsRequireConnection == true)
            {
                base.ConvertToDisplayFormat();
            }
            
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            m_rootElement = GetTemplateChild("RootElement") as Grid;
            m_input = GetTemplateChild("Input") as TextBox;
            m_wireFrame = GetTemplateChild("WireFrame") as System.Windows.Shapes.Rectangle;
            m_border = GetTemplateChild("Border") as System.Windows.Shapes.Rectangle;
            // Inputs are limited to FieldLength characters, and DataContext points at this control
            // so the template binding reaches InputValue.
            m_input.MaxLength = this.FieldLength;
            m_input.DataContext = this;
            // The dash pattern is 5 units drawn and 3 units gap.
            m_dashBorder = new System.Windows.Media.DoubleCollection();
            m_dashBorder.Add(5);
            m_dashBorder.Add(3);

            if (this.ContinuouslyUpdate == true)
            {
                m_border.StrokeDashArray = m_dashBorder;
            }

            HandleAppearing();

            this.BorderBrush = NotSelectedTextColor;


            m_input.KeyUp += new KeyEventHandler(m_input_KeyUp);
            m_input.TextChanged += new TextChangedEventHandler(m_input_TextChanged);

            m_input.GotFocus += new RoutedEventHandler(m_input_GotFocus);
            m_input.LostFocus += new RoutedEventHandler(m_input_LostFocus);
            // This must run after the template parts are found, because LoadHandlers and
            // UnloadHandlers use m_input.
            ToggleUserInteraction(!this.ReadOnly);
   
        }

        void m_input_LostFocus(object sender, RoutedEventArgs e)
        {
            ChangeVisualState("Unfocused", true);
        }

        void m_input_GotFocus(object sender, RoutedEventArgs e)
        {
            ChangeVisualState("Focused", true);
        }

        void m_input_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Turning validation on only around UpdateSource makes the InputValue setter run
                // the CustomValidation check for an Enter commit alone; every other binding update
                // stores the text unchecked. It must be switched back on the next line, or later
                // TextChanged-driven updates would start raising validation errors.
                m_ignoreValidation = false;
                BindingExpression inputBinding = m_input.GetBindingExpression(TextBox.TextProperty);
                inputBinding.UpdateSource();
                m_ignoreValidation = true;

                // The binding records the exception thrown by the InputValue setter as a
                // validation error on the TextBox, so this flag is what separates a committed
                // value from a rejected one.
                if (Validation.GetHasError(this.m_input) == false)
                {
                    m_changesCommitted = true;
                    this.Background = SelectedFillColor;
                    this.Foreground = SelectedTextColor;

                    double value = 0;
                    object objectValue = null;
                    // Both parses must succeed. ParseInputValue and ConvertInputValueToObject both
                    // read non-decimal formats as UInt64.
                    if (this.ParseInputValue(this.InputValue, out value) == true &&
                        this.ConvertInputValueToObject(InputValue, out objectValue) == true)
                    {

                        String OpIID = DisplayManager.GetOperationInstanceID();
                        ObservableCollection<WRI> wriValues = new ObservableCollection<WRI>();
                        
                            // The write targets the property "Value" of the object whose instance
                            // ID is this control's Name, so the Name must match the configured
                            // object.
                            OR oRef = new OR()
                            {
                                IID = this.Name,
                                PID = "Value"
                            };

                            wriValues.Add(new WRI()
                            {
                                ObjectReference = oRef,
                                OperationInstanceID = OpIID,
                                Value = objectValue
                            });

                        // A failed write is reported in the status bar and not rethrown, and
                        // m_changesCommitted stays true, so the next tag update can overwrite what
                        // the operator typed.
                        try
                        {
                            m_displayManager.WriteValues(m_display, wriValues);
                        }
                        catch (Exception writeException)
                        {
                            m_displayManager.StatusBar.WriteErrorMessage(
                                this.Name + ": failed to write input value: '" + this.InputValue + "' " +
                                "due to the following exception: '" + writeException.Message + "'", null);
                        }
                    }
                    else
                    {
                        m_displayManager.StatusBar.AddStatusItem(
                            new ObraTra.Client.Toolkit.Controls.Status(ObraTra.Client.Toolkit.Controls.MessageType.Error,
                            this.Name + ": failed to parse input value: " + this.InputValue, null));
                    }
                }
                else
                {
                    this.Background = InErrorSelectedFillColor;
                    this.Foreground = InErrorSelectedTextColor;
                }
            }
            else if (e.Key == Key.Escape && this.ContinuouslyUpdate == true)
            {
                m_changesCommitted = true;
                ControlUtilities.RemoveFocusFromCurrentControl();
            }
        }

        void m_input_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Text set from code while unfocused, such as tag updates or DefaultData, must not
            // mark the input as uncommitted, or OnValueChanged would stop refreshing the value.
            if (m_hasFocus == true)
            {
                m_changesCommitted = false;
                this.Background = SelectedFillColor;
                this.Foreground = SelectedTextColor;
            }
        }

        void m_input_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            ChangeVisualState("Normal", true);
        }

        void m_input_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            ChangeVisualState("MouseOver", true);
        }

        private void LoadHandlers()
        {
            // Unsubscribing first keeps repeated calls from attaching the same handlers twice.
            UnloadHandlers();
            this.GotFocus += new RoutedEventHandler(NumericInput_GotFocus);
            this.LostFocus += new RoutedEventHandler(NumericInput_LostFocus);
            this.MouseLeftButtonDown += NumericInput_MouseLeftButtonDown;
            m_input.MouseEnter += new System.Windows.Input.MouseEventHandler(m_input_MouseEnter);
            m_input.MouseLeave += new System.Windows.Input.MouseEventHandler(m_input_MouseLeave);
        }

        private void UnloadHandlers()
        {
            this.GotFocus -= new RoutedEventHandler(NumericInput_GotFocus);
            this.LostFocus -= new RoutedEventHandler(NumericInput_LostFocus);
            this.MouseLeftButtonDown -= NumericInput_MouseLeftButtonDown;
            m_input.MouseEnter -= new System.Windows.Input.MouseEventHandler(m_input_MouseEnter);
            m_input.MouseLeave -= new System.Windows.Input.MouseEventHandler(m_input_MouseLeave);
        }

        private void ToggleUserInteraction(bool allow)
        {
            if (allow == true)
            {
                // allow hit testing
                this.IsHitTestVisible = true;
                ChangeVisualState("Normal", true);
                LoadHandlers();
            }
            else
            {
                ControlUtilities.HandleHitTestForTooltip(this);
                ChangeVisualState("ReadOnly", true);
                UnloadHandlers();
            }

        }

    #endregion Class Methods

    #region Public Properties

        /// <summary>
        /// Gets/Sets the flag used to indicate if the control is continuously updated from its connection
        /// </summary>
        public bool ContinuouslyUpdate { get; set; }

        /// <summary>
        /// Gets/Sets whether uncommitted input is discarded when the control loses focus.
        /// </summary>
        public bool DiscardInputOnFocusLost { get; set; }

        /// <summary>
        /// Gets/Sets the default data.
        /// </summary>
        public string DefaultData { get; set; }

        /// <summary>
        /// Gets/Sets the minimum value this control will accept for input.
        /// Note: This property is not for a DP, it should not be updated via Binding.
        /// </summary>
        public double Minimum
        {
            get
            {
                return m_minimum;
            }
            set
            {
                m_minimum = value;
            }
        }


        /// <summary>
        /// Gets/Sets the maximum value this control will accept for input.
        /// Note: This property is not for a DP, it should not be updated via Binding.
        /// </summary>
        public double Maximum
        {
            get
            {
                return m_maximum;
            }
            set
            {
                m_maximum = value;
            }
        }


        [CustomValidation(typeof(NumericInputValidation), "ValidateInput")]
        [Display(Name = "Numeric Input Control")]
        public string InputValue
        {
            get
            {
                return m_inputValue;
            }
            set
            {
                // When validation is on, Validator.ValidateProperty throws a ValidationException
                // for a bad value, so m_inputValue keeps its previous value.
                if (m_ignoreValidation == false)
                {
                    ValidationContext context = new ValidationContext(this, null, null);
                    context.MemberName = "InputValue";
                    Validator.ValidateProperty(value, context);
                }

                m_inputValue = value;
            }
        }

        public bool ConvertInputValueToObject(string inputValue, out object objValue)
        {
            objValue = null;
            // A null input throws here before the empty check. An empty or blank string returns
            // false.
            inputValue = inputValue.Trim();

            if (string.IsNullOrEmpty(inputValue) == true)
            {
                return false;
            }

            int fromBase = 0;

            switch(this.NumericFormatType){
                case FormatType.Hexadecimal:
                    fromBase = 16;
                    break;
                case FormatType.Decimal:
                    fromBase = 10;
                    break;
                case FormatType.Octal:
                    fromBase = 8;
                    break;
                case FormatType.Binary:
                    fromBase = 2;
                    break;
                // FloatingPoint and any unlisted format fall through to double.TryParse.
                case FormatType.FloatingPoint:
                default:
                    fromBase = 0;
                    break;
            }

            // For a double, an unparsable string leaves objValue null, so the method returns
            // false.
            if (fromBase == 0)
            {
                double result = 0;
                if (double.TryParse(inputValue, out result) == true)
                {
                    objValue = result;
                }

            }
            else
            {
                if (fromBase == 10)
                {
                    // Only decimal input may be negative. For example, "-5" goes to Int64 and
                    // boxes as int -5, while "5" goes to UInt64 and boxes as uint 5.
                    if (inputValue[0] == '-')
                    {
                        long lResult = 0;
                        if (ConvertToInt64(inputValue, fromBase, out lResult) == false)
                        {
                            return false;
                        }

                        // C# longs are only assigned to types int and long
                        // at runtime, a long value will default to the MINIMUM 
                        // required type
                        objValue = ConvertValueToObject(lResult);
                    }
                    else
                    {
                        ulong ulResult = 0;
                        if (ConvertToUInt64(inputValue, fromBase, out ulResult) == false)
                        {
                            return false;
                        }

                        // C# ulong values are only assigned to types uint and ulong
                        // at runtime, a long value will default to the MINIMUM required type
                        objValue = ConvertValueToObject(ulResult);
                    }
                }
                else
                {
                    ulong ulResult = 0;
                    if (ConvertToUInt64(inputValue, fromBase, out ulResult) == false)
                    {
                        return false;
                    }

                    // C# ulong values are only assigned to types uint and ulong
                    // at runtime, a long value will default to the MINIMUM required type
                    objValue = ConvertValueToObject(ulResult);
                }
            }
            return (objValue != null);
        }

        private object ConvertValueToObject(long value)
        {
            // Negative values only reach here, so a value at or above Int32.MinValue fits in int.
            // For example, -3000000000 stays long.
            if (value >= Int32.MinValue)
            {
                return (int)value;
            }
            else
            {
                return value;
            }

        }

        private object ConvertValueToObject(ulong value)
        {
            // For example, 4294967295 boxes as uint, while 4294967296 boxes as ulong.
            if (value <= UInt32.MaxValue)
            {
                return (uint)value;
            }
            else
            {
                return value;
            }
        }


        private bool ConvertToInt64(string inputValue, int fromBase, out long value)
        {
            value = 0;

            // Format and overflow exceptions both become a false result, with value left at 0.
            try
            {
                value = System.Convert.ToInt64(inputValue, fromBase);
            }
            catch
            {
                return false;
            }
            return true;

        }

        private bool ConvertToUInt64(string inputValue, int fromBase, out ulong value)
        {
            value = 0;

            try
            {
                value = System.Convert.ToUInt64(inputValue, fromBase);
            }
            catch
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// Parse the present value of the control into a double.
        /// The string will be type converted based on the selected numeric format.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="doubleValue"></param>
        /// <returns></returns>
        public bool ParseInputValue(string value, out double doubleValue)
        {
            int fromBase = 0;
            bool result = true;
            doubleValue = double.NaN;

            // Formats not listed, including FloatingPoint, leave fromBase at 0 and parse as
            // double.
            switch (this.NumericFormatType)
            {
                case FormatType.Decimal:
                    fromBase = 10;
                    break;
                case FormatType.Hexadecimal:
                    fromBase = 16;
                    break;
                case FormatType.Octal:
                    fromBase = 8;
                    break;
                case FormatType.Binary:
                    fromBase = 2;
                    break;
            }

            if (fromBase == 0)
            {
                result = double.TryParse(value, out doubleValue);
            }
            else
            {
                try
                {
                    // Decimal text is read as signed 64-bit; non-decimal text is read as unsigned
                    // 64-bit, so values with the top bit set stay positive.
                    if (fromBase == 10)
                    {
                        long iValue = System.Convert.ToInt64(value, fromBase);
                        doubleValue = System.Convert.ToDouble(iValue);
                    }
                    else
                    {
                        ulong uValue = System.Convert.ToUInt64(value, fromBase);
                        doubleValue = System.Convert.ToDouble(uValue);
                    }
                }
                catch
                {
                    result = false;
                }
            }
            return result;
        }

        protected override void DisableWireFrame()
        {
            if (ReadOnly)
            {
                ChangeVisualState("ReadOnly", false);
            }
            else
            {
                ChangeVisualState("Normal", false);
            }
        }

        protected override void EnableWireFrame()
        {
                ChangeVisualState("Disabled", false);
        }

        public override void OnValueChanged(List<ObraTraDataItem> dataItems)
        {
            if (WallPaper)
            {
                // Checking WallPaper mode in an optimized manner
                return;
            }

           // contains all of the subscribed tags
            ObraTraDataItem dataItem = CommonClientAPIUtilities.GetDataItemForProperty(dataItems, MINIMUM_VALUE_PROPERTY_NAME);

            // Quality 192 is required before a limit is taken. A limit stays NaN, meaning no
            // check, until a good value arrives.
            if (dataItem != null &&
                dataItem.Quality == CommonClientAPIUtilities.OPC_QUALITY_GOOD &&
                dataItem.Value != null)
            {
                double minimum = 0.0;
                if (double.TryParse(dataItem.Value.ToString(), out minimum))
                {
                    this.Minimum = minimum;
                }
            }

            dataItem = CommonClientAPIUtilities.GetDataItemForProperty(dataItems, MAXIMUM_VALUE_PROPERTY_NAME);

            if (dataItem != null &&
                dataItem.Quality == CommonClientAPIUtilities.OPC_QUALITY_GOOD &&
                dataItem.Value != null)
            {
                double maximum = 0.0;
                if (double.TryParse(dataItem.Value.ToString(), out maximum))
                {
                    this.Maximum = maximum;
                }
            }

            dataItem = CommonClientAPIUtilities.GetDataItemForProperty(dataItems, ConnectionName);

            if (dataItem != null &&
                dataItem.Quality == CommonClientAPIUtilities.OPC_QUALITY_GOOD &&
                dataItem.Value != null)
            {
                // An incoming tag value never overwrites text the operator is editing or has left
                // uncommitted.
                if (m_changesCommitted == true && m_hasFocus == false)
                {
                    HandleTagItem(dataItem);
                }
                else if (IsWireframed())
                {
                    DisableWireframe(WireframeSource.ObjectConnectionWireframe);
                }

                    
            }
            else
            {
                // A bad-quality or missing tag value clears the displayed value.
                DisplayValue = null;
            }
        }

        public override bool IsRequireConnection
        {
            get
            {
                return this.ContinuouslyUpdate;
            }
        }

        public virtual void OnWriteComplete(List<DataItemWriteValueCompletionStatus> statusList)
        {
        
        }

        public bool ReadOnly { get; set; }

        public void OnWriteValuesComplete(List<DataItemWriteValueCompletionStatus> statusList)
        {
            
        }

        public override string DisplayText
        {
            get
            {
                return (this.m_input != null) ? this.m_input.Text : string.Empty;
            }
            set
            {
                if (this.m_input != null)
                {
                    this.m_input.Text = value;
                }
            }
        }

        /// <summary>
        /// Gets/Sets the colour used to hide/display digits present in the value passed in.
        /// </summary>
        /// <see cref="SelectedTextColor"/>
        /// <see cref="SelectedFillColor"/>
        /// <see cref="InErrorSelectedTextColor"/>
        /// <see cref="InErrorSelectedFillColor"/>
        /// <see cref="InErrorNotSelectedTextColor"/>
        /// <see cref="InErrorNotSelectedFillColor"/>
        public SolidColorBrush NotSelectedTextColor { get; set; }


        /// <summary>
        /// Gets/Sets colour the background of the control will take on when the value entered is valid and has focus.
        /// </summary>
        /// <see cref="NotSelectedTextColor"/>
        /// <see cref="NotSelectedFillColor"/>
        /// <see cref="InErrorSelectedTextColor"/>
        /// <see cref="InErrorSelectedFillColor"/>
        /// <see cref="InErrorNotSelectedTextColor"/>
        /// <see cref="InErrorNotSelectedFillColor"/>
        public SolidColorBrush SelectedFillColor { get; set; }


        /// <summary>
        /// Gets/Sets colour the background of the control will take on when the value entered is valid and doesn't have focus.
        /// </summary>
        /// <see cref="NotSelectedTextColor"/>
        /// <see cref="SelectedTextColor"/>
        /// <see cref="SelectedFillColor"/>
        /// <see cref="InErrorSelectedTextColor"/>
        /// <see cref="InErrorSelectedFillColor"/>
        /// <see cref="InErrorNotSelectedTextColor"/>
        /// <see cref="InErrorNotSelectedFillColor"/>
        public SolidColorBrush NotSelectedFillColor { get; set; }
        
        /// <summary>
        /// Gets/Sets the colour used to hide/display digits present in the user input.
        /// </summary>
        /// <see cref="NotSelectedTextColor"/>
        /// <see cref="NotSelectedFillColor"/>
        /// <see cref="SelectedFillColor"/>
        /// <see cref="InErrorSelectedTextColor"/>
        /// <see cref="InErrorSelectedFillColor"/>
        /// <see cref="InErrorNotSelectedTextColor"/>
        /// <see cref="InErrorNotSelectedFillColor"/>
        public SolidColorBrush SelectedTextColor { get; set; }


        /// <summary>
        /// Gets/Sets the colour used to hide/display digits present in the present value of the control
        /// when the input is in error or invalid.
        /// </summary>
        /// <see cref="NotSelectedTextColor"/>
        /// <see cref="NotSelectedFillColor"/>
        /// <see cref="SelectedTextColor"/>
        /// <see cref="SelectedFillColor"/>
        /// <see cref="InErrorSelectedFillColor"/>
        /// <see cref="InErrorNotSelectedFillColor"/>
        public SolidColorBrush InErrorSelectedTextColor {get;set; }


        /// <summary>
        /// Gets/Sets the colour to use when control is in error and has focus.
        /// </summary>
        /// <see cref="NotSelectedTextColor"/>
        /// <see cref="NotSelectedFillColor"/>
        /// <see cref="SelectedTextColor"/>
        /// <see cref="SelectedFillColor"/>
        /// <see cref="InErrorSelectedTextColor"/>
        /// <see cref="InErrorNotSelectedTextColor"/>
        /// <see cref="InErrorNotSelectedFillColor"/>
        public SolidColorBrush InErrorSelectedFillColor {get;set;}


        /// <summary>
        /// Gets/Sets the colour to use when control is in error and DOESNT have focus.
        /// </summary>
        /// <see cref="NotSelectedTextColor"/>
        /// <see cref="NotSelectedFillColor"/>
        /// <see cref="SelectedTextColor"/>
        /// <see cref="SelectedFillColor"/>
        /// <see cref="InErrorSelectedTextColor"/>
        /// <see cref="InErrorSelectedFillColor"/>
        /// <see cref="InErrorNotSelectedTextColor"/>
        public SolidColorBrush InErrorNotSelectedFillColor { get; set; }


        public SolidColorBrush InErrorNotSelectedTextColor {get;set;}
        /// <summary>
        /// Highlight color used when an interactive object is focused.
        /// </summary>
        public SolidColorBrush FocusHighlightColor
        {
            get
            {
                return (SolidColorBrush)GetValue(NumericInput.FocusHighlightColorProperty);
            }
            set
            {
                SetValue(NumericInput.FocusHighlightColorProperty, value);
            }
        }

        /// <summary>
        /// When set, the highlight effect that is activated during focus will no longer appear.
        /// </summary>
        public bool DisableFocusHighlight { get; set; }

        /// <summary>
        /// When set, the highlight effect that turns on when the cursor passes over the control.
        /// </summary>
        public bool HighlightWhenCursorPassesOver { get; set; }

        /// <summary>
        /// User-defined Highlight color.
        /// </summary>
        public SolidColorBrush InteractiveHighlightColor
        {
            get
            {
                return (SolidColorBrush)GetValue(NumericInput.InteractiveHighlightColorProperty);
            }
            set
            {
                SetValue(NumericInput.InteractiveHighlightColorProperty, value);
            }
        }

#endregion



        #region Overriden Base/Control Methods

        /// <summary>
        /// Create a peer for this main control and each of its sub-controls
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer(){
            return new InputAutomationPeer(this);
        }

        /// <summary>
        /// Scale the TextBox for display purpose
        /// </summary>
        private void ScaleTextBox()
        {
            string tempText = m_input.Text;
            // A single "0" is measured so the scale does not depend on the current text, which is
            // put back afterwards.
            m_input.Text = "0";
            double actualHeight = 0;
            double actualWidth = 0;

            // The font size is derived from the character height.
            double textWidth = this.CharWidth;
            double textHeight = this.CharHeight;

            // set the font size as close to the desired width as possible
            m_input.FontSize = textHeight / ControlUtilities.FONT_SIZE_SCALE_FACTOR;

            // update the layout of the text box
            m_input.UpdateLayout();


            // get the actual width of the text box used to scale the text box
            actualHeight = m_input.ActualHeight;
            actualWidth = m_input.ActualWidth;

            if (actualWidth > 0 && actualHeight > 0)
            {
                ScaleTransform scaler = new ScaleTransform();

                // Dividing by the scale factor plus .1 narrows the glyph a little. For example,
                // CharWidth 10, ActualWidth 20 and a factor of 0.9 give 10 / 20 / 1.0 = 0.5.
                m_textScaleX = this.CharWidth / actualWidth / (ControlUtilities.FONT_SIZE_SCALE_FACTOR + .1);
                scaler.ScaleX = m_textScaleX;

                m_textScaleY = this.CharHeight / actualHeight;
                scaler.ScaleY = m_textScaleY;

                // set the transformation
                m_input.RenderTransform = scaler;
            }

            m_input.Text = tempText;

            try
            {
                // The box is enlarged by the inverse of the scale, so after the RenderTransform it
                // still covers the control's Width and Height.
                m_input.Width = this.Width / m_textScaleX;
                m_input.Height = this.Height / m_textScaleY;
            }
            catch (Exception)
            {

            }
        }

    #endregion

    }//End Class

    public class NumericInputValidation
    {
        public static ValidationResult ValidateInput(string value, ValidationContext context)
        {
            string errorMessage = null;
            NumericInput input = context.ObjectInstance as NumericInput;
            double doubleValue = 0;
            bool parseRslt = true;

            // A null ObjectInstance, or one that is not a NumericInput, throws here.
            parseRslt = input.ParseInputValue(value, out doubleValue);
            
            if (parseRslt == false)
            {
                errorMessage = String.Format("Value entered in not a valid {0} type", input.Format.ToString());
            }

            // After a parse failure doubleValue may be NaN, and then both comparisons are false,
            // so the format message stands. A range message replaces it only when a number was
            // read.
            if (!double.IsNaN(input.Minimum) && doubleValue < input.Minimum)
            {
                errorMessage = "Value can not be less than " + input.Minimum.ToString();
            }
            else if (!double.IsNaN(input.Maximum) && doubleValue > input.Maximum)
            {
                errorMessage = "Value can not be greater than " + input.Maximum.ToString();
            }

            if (!string.IsNullOrEmpty(errorMessage))
            {
                return new ValidationResult(errorMessage);
            }
            return ValidationResult.Success;
        }
    }
}
