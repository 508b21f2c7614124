namespace ObraTra.Client.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using ObraTra.Client.API;
    using ObraTra.Client.Controls.NumericString.AutomationPeers;
    using ObraTra.Client.Framework;
    using ObraTra.Client.Toolkit;
    using ObraTra.Client.Util;
    using ObraTra.Client.Util.LDWebService;
    using Status = ObraTra.Client.Toolkit.Controls.Status;

    /// <summary>
    /// Introduces a simplified String Input control.
    /// </summary>
    [TemplateVisualState(Name = "MouseOver", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "Focused", GroupName = "FocusStates")]
    [TemplateVisualState(Name = "Unfocused", GroupName = "FocusStates")]
    [TemplatePart(Name = "Input", Type = typeof(TextBox))]
    [TemplatePart(Name = "RootElement", Type = typeof(Grid))]
    [TemplatePart(Name = "WireFrame", Type = typeof(Rectangle))]
    [TemplatePart(Name = "Border", Type = typeof(Rectangle))]
    [TemplateVisualState(Name = "Normal", GroupName = "CommonStates")]
    public class StringInput : StringControl, IBehaviorInputFieldColors, IBehaviorInteractiveObject, ITagStatusSubscriber
    {
        /// <summary>
        /// Dependency property for the FocusHighlightColor.
        /// </summary>
        public static readonly DependencyProperty FocusHighlightColorProperty =
            DependencyProperty.Register("FocusHighlightColor", typeof(SolidColorBrush), typeof(StringInput), null);

        /// <summary>
        /// Dependency property for the InteractiveHighlightColor.
        /// </summary>
        public static readonly DependencyProperty InteractiveHighlightColorProperty =
            DependencyProperty.Register("InteractiveHighlightColor", typeof(SolidColorBrush), typeof(StringInput), null);

        /// <summary>
        /// Template for root.
        /// </summary>
        private Grid m_rootElement;

        /// <summary>
        /// Template for the text input.
        /// </summary>        
        private TextBox m_input;

        /// <summary>
        /// Template for wireframe.
        /// </summary>
        private Rectangle m_wireFrame;

        /// <summary>
        /// Template for border.
        /// </summary>
        private Rectangle m_border;

        /// <summary>
        /// Stores the DoubleCollection to draw a dashed line for the border.
        /// </summary>
        private DoubleCollection m_dashBorder;

        /// <summary>
        /// Internal member to store the actual input value.
        /// </summary>
        private string m_inputValue;

        /// <summary>
        /// Local display manager reference instance.
        /// </summary>
        private DisplayManager m_displayManager;

        /// <summary>
        /// The current display.
        /// </summary>
        private Display m_display;

        /// <summary>
        /// This determines whether to ignore the validation in the setter and explicitly call the validator function through the call UpdateSource().
        /// In the setter, we sometimes have to set the text (for example, when we have to adjust text with scaling, etc).
        /// At that time, we don't really need to validate the text.  Instead, we validate when the user presses the Enter key, which in turn,
        /// signals validation on the text.  We decided to validate manually by to the call to UpdateSource().
        /// </summary>
        private bool m_ignoreValidation;

        /// <summary>
        /// Stores whether the string input has focus.
        /// </summary>
        private bool m_hasFocus;

        /// <summary>
        /// Stores whether the written changes have been committed;
        /// </summary>
        private bool m_changesCommitted;

        /// <summary>
        /// Stores the previous text value.
        /// </summary>
        private string m_previousText;

        /// <summary>
        /// Stores the vertical scaling factor in case the size (i.e., the font) does not fit the control.
        /// </summary>
        private double m_textScaleY = 1;

        /// <summary>
        /// Stores the horizontal scaling factor in case the size (i.e., the font) does not fit the control.
        /// </summary>
        private double m_textScaleX = 1;

        /// <summary>
        /// Initializes a new instance of the StringInput class.
        /// </summary>
        public StringInput()
        {
            // The template is looked up by this type, so a derived control without its own style
            // still gets the StringInput template.
            this.DefaultStyleKey = typeof(StringInput);
            this.m_changesCommitted = true;
            // Validation stays off by default so that programmatic text changes never throw; only
            // the Enter key turns it on for one UpdateSource call.
            this.m_ignoreValidation = true;
            this.Loaded += this.StringInput_Loaded;
        }

        /// <summary>
        /// Fires after the control has been loaded.
        /// </summary>
        /// <param name="sender">The event publisher.</param>
        /// <param name="e">The event arguments.</param>
        private void StringInput_Loaded(object sender, RoutedEventArgs e)
        {
            // The template parts must exist before sizing, because CalculateSize and the else
            // branch below use m_input directly.
            this.ApplyTemplate();
            this.CalculateSize();
            if (this.m_ifNeedScale)
            {
                this.ScaleTextBox();
            }
            else
            {
                // Without scaling the text box fills the control exactly, so the scale factors
                // reset to 1 to keep later width and height divisions neutral.
                this.m_textScaleX = 1;
                this.m_textScaleY = 1;
                this.m_input.Width = this.Width;
                this.m_input.Height = this.Height;
            }

            // Initial color will be not-selected for all settings.
            this.Foreground = this.NotSelectedTextColor;
            this.BorderBrush = this.NotSelectedTextColor;
            this.DisplayValue = null;
            this.DisplayText = this.DefaultData;
            this.m_displayManager = DisplayManager.Current;
            // The display is resolved here rather than at construction because the control must be
            // in the visual tree before its parent display can be found.
            this.m_display = this.m_displayManager.GetDisplayByChild(this);
            // A wallpaper control is always forced to read only; a false WallPaper leaves ReadOnly
            // as configured.
            if (this.WallPaper)
            {
                this.ReadOnly = this.WallPaper;
                this.ToggleUserInteraction(!this.ReadOnly);
            }
        }

        /// <summary>
        /// Calculates the size of the text area based upon user input.
        /// </summary>
        private void CalculateSize()
        {
            // For multi-line input the box is filled with a worst-case block of wide characters,
            // laid out, and then the real text is put back, so layout is measured at full size.
            if (this.DimensionsHeight > 1)
            {
                string inputText = this.m_input.Text;
                string formattedText = new string('W', this.DimensionsHeight * this.DimensionsWidth);
                this.FormatText(ref formattedText);
                this.m_input.Text = formattedText;
                this.m_input.UpdateLayout();
                this.m_input.Text = inputText;
            }

            // Each line break between rows costs one character, so 3 rows of 10 give a limit of 30
            // + 2 = 32.
            this.m_input.MaxLength = (this.DimensionsHeight * this.DimensionsWidth) + (this.DimensionsHeight - 1);
        }

        /// <summary>
        /// Fires whenever the input text must be adjusted for multi-line when the dimensions are larger than 1.
        /// </summary>
        private void AdjustInputText()
        {
            // Runs only for multi-line controls and only when the text really changed, which also
            // stops the reassignment below from recursing through TextChanged.
            if (string.Compare(this.m_previousText, this.m_input.Text) != 0 && this.DimensionsHeight > 1)
            {
                // A longer text than before is taken as typing, which decides whether the caret
                // should hop over a newline that FormatText inserts.
                bool typing = this.m_previousText.Length < this.m_input.Text.Length;
                int caretPosition = this.m_input.SelectionStart;
                // Existing breaks and tabs are stripped so FormatText can rewrap the text from
                // scratch; overflow past rows times columns is cut off.
                string input = Regex.Replace(this.m_input.Text, @"[\n\r\t]", string.Empty);
                if (input.Length > this.DimensionsHeight * this.DimensionsWidth)
                {
                    input = input.Substring(0, this.DimensionsHeight * this.DimensionsWidth);
                }

                this.FormatText(ref input);

                this.m_input.Text = input;
                // When typing lands the caret exactly at the start of the last line, it moves past
                // the inserted break so the next character goes on the new row.
                if ((input.LastIndexOf('\n') + 1 == caretPosition) && typing)
                {
                    this.m_input.SelectionStart = caretPosition + 1;
                }
                else
                {
                    this.m_input.SelectionStart = caretPosition;
                }

                // Recording the reformatted text makes the TextChanged raised by the assignment
                // above compare equal and do nothing.
                this.m_previousText = input;
            }
        }

        /// <summary>
        /// Fires when the control backing the field has been left-clicked.
        /// </summary>
        /// <param name="sender">The event publisher.</param>
        /// <param name="e">The event arguments.</param>
        private void StringInput_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {   
            this.m_input.Focus();
        }

        /// <summary>
        /// Fires when the control is not visually selected.
        /// </summary>
        /// <param name="sender">The event publisher.</param>
        /// <param name="e">The event arguments.</param>
        private void StringInput_LostFocus(object sender, RoutedEventArgs e)
        {
            this.m_hasFocus = false;

            // Discarding input marks the edit as committed, so the error colours are dropped and
            // live server values may overwrite the text again.
            if (this.DiscardInputOnFocusLost)
            {
                this.m_changesCommitted = true;
            }

            // Perform the Continuously Update
            if (this.m_changesCommitted && this.ContinuouslyUpdate)
            {
                this.m_border.StrokeDashArray = this.m_dashBorder;
            }

            // Error colours show only while an invalid edit is still pending; a committed value
            // always returns to the normal colours.
            if (Validation.GetHasError(this.m_input) && !this.m_changesCommitted)
            {
                this.Background = this.InErrorNotSelectedFillColor;
                this.Foreground = this.InErrorNotSelectedTextColor;
            }
            else
            {
                this.Background = this.NotSelectedFillColor;
                this.Foreground = this.NotSelectedTextColor;
            }
        }

        /// <summary>
        /// Fires when the control is visually selected.
        /// </summary>
        /// <param name="sender">The event publisher.</param>
        /// <param name="e">The event arguments.</param>
        private void StringInput_GotFocus(object sender, RoutedEventArgs e)
        {
            // Remove our reapplication after we have the focused
            this.m_border.StrokeDashArray = null;

            this.m_hasFocus = true;
            // The baseline for AdjustInputText is taken on focus so the first keystroke is
            // compared against the text the user started from.
            this.m_previousText = this.m_input.Text;

            if (Validation.GetHasError(this.m_input) && !this.m_changesCommitted)
            {
                this.Background = this.InErrorSelectedFillColor;
                this.Foreground = this.InErrorSelectedTextColor;
            }
            else
            {
                this.Background = this.SelectedFillColor;
                this.Foreground = this.SelectedTextColor;
            }
        }

        /// <summary>
        /// Changes the wireframe state.
        /// </summary>
        /// <param name="state">The new state.</param>
        /// <param name="useTransitions">Whether the state change should use transitions; this only applies if using transitions has been specified as available</param>
        private void ChangeVisualState(string state, bool useTransitions)
        {
            // MouseOver and Focused states are suppressed by their options; every other state,
            // including ReadOnly and Disabled, always applies.
            if (state == "MouseOver")
            {
                if (this.HighlightWhenCursorPassesOver)
                {
                    VisualStateManager.GoToState(this, state, useTransitions);
                }
            }
            else if (state == "Focused")
            {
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

        /// <summary>
        /// Convert raw value to final display format.
        /// </summary>
        protected override void ConvertToDisplayFormat()
        {
            // Without continuous update the displayed text is left alone, so server values do not
            // overwrite what the user is typing.
            if (this.ContinuouslyUpdate)
            {
                base.ConvertToDisplayFormat();
            }
        }

        /// <summary>
        /// Applies all of the necessary template to the control as necessary for the application to use.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.m_rootElement = (Grid)this.GetTemplateChild("RootElement");
            this.m_input = (TextBox)this.GetTemplateChild("Input");
            this.m_wireFrame = (Rectangle)this.GetTemplateChild("WireFrame");
            this.m_border = (Rectangle)this.GetTemplateChild("Border");

            // A 5 on, 3 off dash marks a border that is tracking live server values; focus removes
            // it while editing.
            this.m_dashBorder = new DoubleCollection();
            this.m_dashBorder.Add(5.0);
            this.m_dashBorder.Add(3.0);

            if (this.ContinuouslyUpdate)
            {
                this.m_border.StrokeDashArray = this.m_dashBorder;
            }

            this.HandleAppearing();

            // Setup events and visual states that need to be available for our control
            this.BorderBrush = this.NotSelectedTextColor;

            // These text box handlers are attached once per template and are not removed in
            // read-only mode; the mouse and focus handlers are managed by LoadHandlers instead.
            this.m_input.KeyUp += this.m_input_KeyUp;
            this.m_input.TextChanged += this.m_input_TextChanged;
            this.m_input.GotFocus += this.m_input_GotFocus;
            this.m_input.LostFocus += this.m_input_LostFocus;

            this.ToggleUserInteraction(!this.ReadOnly);
        }

        /// <summary>
        /// Called when the input field has lost focus.
        /// </summary>
        /// <param name="sender">The event publisher.</param>
        /// <param name="e">Event data.</param>
        private void m_input_LostFocus(object sender, RoutedEventArgs e)
        {
            this.ChangeVisualState("Unfocused", true);
        }

        /// <summary>
        /// Called when the input field has gained focus.
        /// </summary>
        /// <param name="sender">The event publisher.</param>
        /// <param name="e">Event data.</param>
        private void m_input_GotFocus(object sender, RoutedEventArgs e)
        {
            this.ChangeVisualState("Focused", true);
        }

        /// <summary>
        /// This function is called when a key up event occurs in our text box.
        /// </summary>
        /// <param name="sender">The event publisher.</param>
        /// <param name="e">The key up event argument.</param>
        private void m_input_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {   
                // Validation is enabled only around UpdateSource so the InputValue setter runs the
                // validator for this one push, then turns it off again.
                this.m_ignoreValidation = false;
                var exp = this.m_input.GetBindingExpression(TextBox.TextProperty);
                exp.UpdateSource();
                this.m_ignoreValidation = true;
                // Only a value that passed validation is written; a failed one keeps the edit
                // uncommitted and shows the selected error colours.
                if (!Validation.GetHasError(this.m_input))
                {
                    this.m_changesCommitted = true;
                    this.Background = this.SelectedFillColor;
                    this.Foreground = this.SelectedTextColor;

                    // Forward the input value back to the simulation database as a tag.
                    string operationInstanceID = DisplayManager.GetOperationInstanceID();

                    ObservableCollection<WRI> wris = new ObservableCollection<WRI>();
                    // The write targets the property named Value on the object whose identifier is
                    // this control's Name, so the Name must match the server-side item.
                    wris.Add(new WRI()
                    {
                        ObjectReference = new OR()
                        {
                            IID = this.Name,
                            PID = "Value"
                        },
                        OperationInstanceID = operationInstanceID,
                        Value = this.m_input.Text,
                    });

                    // A failed write is reported on the status bar instead of thrown, and the edit
                    // still counts as committed.
                    try
                    {
                        this.m_displayManager.WriteValues(this.m_display, wris);
                    }
                    catch (Exception ex)
                    {
                        this.m_displayManager.StatusBar.AddStatusItem(
                            new Status(
                                Toolkit.Controls.MessageType.Error,
                                string.Concat(this.Name, ": failed to write input value: '", this.InputValue, "' due to the following exception: '", ex.Message, "'"), null));
                    }
                }
                else
                {
                    this.Background = this.InErrorSelectedFillColor;
                    this.Foreground = this.InErrorSelectedTextColor;
                }
            }
            else if (e.Key == Key.Escape && this.ContinuouslyUpdate)
            {
                // Escape abandons the edit only in continuous-update mode, letting the next server
                // value replace the typed text.
                this.m_changesCommitted = true;
                ControlUtilities.RemoveFocusFromCurrentControl();
            }
        }

        /// <summary>
        /// This function fires whenever the text within the body of the control changes.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The arguments for the event including the text values before and after the change.</param>
        private void m_input_TextChanged(object sender, TextChangedEventArgs e)
        {
            // we only want to do the follow processing when we have focus
            if (this.m_hasFocus)
            {
                // Any change made while focused marks the edit pending, which blocks incoming
                // server values in OnValueChanged until Enter, Escape or discard.
                this.m_changesCommitted = false;
                this.Background = this.SelectedFillColor;
                this.Foreground = this.SelectedTextColor;
                this.AdjustInputText();
            }
        }

        /// <summary>
        /// When the mouse is no longer over us, restore visual appearance.
        /// </summary>
        /// <param name="sender">The event publisher.</param>
        /// <param name="e">Event data.</param>
        private void m_input_MouseLeave(object sender, MouseEventArgs e)
        {
            this.ChangeVisualState("Normal", true);
        }

        /// <summary>
        /// When the mouse is over us, change the visual appearance.
        /// </summary>
        /// <param name="sender">The event publisher.</param>
        /// <param name="e">Event data.</param>
        private void m_input_MouseEnter(object sender, MouseEventArgs e)
        {
            this.ChangeVisualState("MouseOver", true);
        }

        /// <summary>
        /// Load the required event handlers.
        /// </summary>
        private void LoadHandlers()
        {
            // Removing first keeps handlers from being attached twice when interaction is toggled
            // on more than once.
            this.UnloadHandlers();

            this.GotFocus += this.StringInput_GotFocus;
            this.LostFocus += this.StringInput_LostFocus;
            this.MouseLeftButtonDown += this.StringInput_MouseLeftButtonDown;
            this.m_input.MouseEnter += this.m_input_MouseEnter;
            this.m_input.MouseLeave += this.m_input_MouseLeave;
        }

        /// <summary>
        /// Unload the event handlers.
        /// </summary>
        private void UnloadHandlers()
        {
            this.GotFocus -= this.StringInput_GotFocus;
            this.LostFocus -= this.StringInput_LostFocus;
            this.MouseLeftButtonDown -= this.StringInput_MouseLeftButtonDown;
            this.m_input.MouseEnter -= this.m_input_MouseEnter;
            this.m_input.MouseLeave -= this.m_input_MouseLeave;
        }

        /// <summary>
        /// Toggle control hit for use in tooltips
        /// </summary>
        /// <param name="allow">True to allow.  False to deny.</param>
        private void ToggleUserInteraction(bool allow)
        {
            if (allow)
            {
                this.IsHitTestVisible = true;

                this.ChangeVisualState("Normal", true);

                this.LoadHandlers();
            }
            else
            {
                ControlUtilities.HandleHitTestForTooltip(this);
                this.ChangeVisualState("ReadOnly", true);
                this.UnloadHandlers();
            }
        }

        /// <summary>
        /// Gets or sets whether we will update the control continuously,
        /// or only after we lose focus.
        /// </summary>
        public bool ContinuouslyUpdate { get; set; }

        /// <summary>
        /// Gets or sets whether to discard the input on loss of focus.  This
        /// property is useful in extremely space-limited situations.
        /// </summary>
        public bool DiscardInputOnFocusLost { get; set; }

        /// <summary>
        /// Gets or sets the default data display when ready for input.
        /// </summary>
        public string DefaultData { get; set; }

        /// <summary>
        /// Gets or sets the input value of the text box.
        /// </summary>
        [CustomValidation(typeof(StringInputValidation), "ValidateInput")]
        [Display(Name = "String Input Control")]
        public string InputValue
        {
            get
            {
                return this.m_inputValue;
            }

            set
            {
                // When validation is on, an invalid value throws from ValidateProperty and the
                // field keeps its old value.
                if (!this.m_ignoreValidation)
                {
                    var context = new ValidationContext(this, serviceProvider: null, items: null);
                    context.MemberName = "InputValue";
                    Validator.ValidateProperty(value, context);
                }

                this.m_inputValue = value;
            }
        }

        /// <summary>
        /// Called when selecting the control.
        /// </summary>
        protected override void EnableWireFrame()
        {
            this.ChangeVisualState("Disabled", false);
        }

        /// <summary>
        /// Called when the wireframe is removed.
        /// </summary>
        protected override void DisableWireFrame()
        {
            if (this.ReadOnly)
            {
                this.ChangeVisualState("ReadOnly", false);
            }
            else
            {
                this.ChangeVisualState("Normal", false);
            }
        }

        /// <summary>
        /// Overridden to receive notification of value changed.
        /// </summary>
        /// <param name="dataItems">List of data items where the value has changed.</param>
        public override void OnValueChanged(List<ObraTraDataItem> dataItems)
        {
            // Wallpaper controls ignore all incoming server values.
            if (this.WallPaper)
            {
            }
            else
            {
                // Get the data item that corresponds to this control.
                ObraTraDataItem dataItem = CommonClientAPIUtilities.GetDataItemForProperty(
                        dataItems, this.ConnectionName);

                // Set the data to display only if the data is not null.
                if (
                    (dataItem != null) &&
                    (dataItem.Quality == CommonClientAPIUtilities.OPC_QUALITY_GOOD) &&
                    (dataItem.Value != null))
                {
                    // A good value is shown only when no edit is pending and the user is not in
                    // the field, so live data never clobbers typing.
                    if (this.m_changesCommitted && !this.m_hasFocus)
                    {
                        this.HandleTagItem(dataItem);
                    }
                    else if (this.IsWireframed())
                    {
                        this.DisableWireframe(WireframeSource.ObjectConnectionWireframe);
                    }
                }
                else
                {
                    // Missing, null or bad-quality data clears the displayed value.
                    this.DisplayValue = null;
                }
            }
        }

        /// <summary>
        /// Gets whether the control will require a continuous connection to the source.
        /// This value is governed by <see cref="ContinuouslyUpdate"/>
        /// <remarks>Certain other actions may still require a persistent connection.</remarks>
        /// </summary>
        public override bool IsRequireConnection
        {
            get
            {
                return this.ContinuouslyUpdate;
            }
        }

        /// <summary>
        /// This function is called when the data bound to this control
        /// has completed writing its data to the server.
        /// </summary>
        /// <param name="statusList">The status of the operation or operations for each connection name.</param>
        public virtual void OnWriteComplete(List<DataItemWriteValueCompletionStatus> statusList)
        {
        }

        /// <summary>
        /// Gets or sets whether we are to treat this control as one that is going to display data, but not be 
        /// able to be updated.
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// This function is called when the data bound to this control
        /// has completed writing its data to the server.
        /// </summary>
        /// <param name="statusList">The status of the operation or operations for each connection name.</param>
        public void OnWriteValuesComplete(List<DataItemWriteValueCompletionStatus> statusList)
        {
        }

        /// <summary>
        /// Gets or sets the display field of the text box.
        /// </summary>
        public override string DisplayText
        {
            get
            {
                return this.m_input != null ? this.m_input.Text : string.Empty;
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
        /// Gets or sets the color of the text when not in focus.
        /// </summary>
        public SolidColorBrush NotSelectedTextColor { get; set; }

        /// <summary>
        /// Gets or sets the color of the area around the input field when not in focus.
        /// </summary>
        public SolidColorBrush NotSelectedFillColor { get; set; }

        /// <summary>
        /// Gets or sets the color of the text when in focus.
        /// </summary>
        public SolidColorBrush SelectedTextColor { get; set; }

        /// <summary>
        /// Gets or sets the color of the area around the input field when in focus.
        /// </summary>
        public SolidColorBrush SelectedFillColor { get; set; }

        /// <summary>
        /// Gets or sets the color of the text when in an error state and not in focus.
        /// </summary>
        public SolidColorBrush InErrorNotSelectedTextColor { get; set; }

        /// <summary>
        /// Gets or sets the color of the area around the input field when in an error state and not in focus.
        /// </summary>
        public SolidColorBrush InErrorNotSelectedFillColor { get; set; }

        /// <summary>
        /// Gets or sets the color of the text when in an error state and in focus.
        /// </summary>
        public SolidColorBrush InErrorSelectedTextColor { get; set; }

        /// <summary>
        /// Gets or sets the color of the area around the input field when in an error state and in focus.
        /// </summary>
        public SolidColorBrush InErrorSelectedFillColor { get; set; }

        /// <summary>
        /// Gets or sets the focus highlight color.
        /// </summary>
        public SolidColorBrush FocusHighlightColor
        {
            get
            {
                return (SolidColorBrush)this.GetValue(FocusHighlightColorProperty);
            }

            set
            {
                this.SetValue(FocusHighlightColorProperty, value);
            }
        }        

        /// <summary>
        /// Gets or sets whether to disable the focus highlight color.
        /// </summary>
        public bool DisableFocusHighlight { get; set; }

        /// <summary>
        /// Gets or sets whether to highlight the control when cursor passes over.   Highlighting only occurs if the control 
        /// is in an interactive state.
        /// </summary>
        public bool HighlightWhenCursorPassesOver { get; set; }

        /// <summary>
        /// Gets or sets the interactive state highlight color.
        /// </summary>
        public SolidColorBrush InteractiveHighlightColor 
        {
            get
            {
                return (SolidColorBrush)this.GetValue(InteractiveHighlightColorProperty);
            }

            set
            {
                this.SetValue(InteractiveHighlightColorProperty, value);
            }
        }

        /// <summary>
        /// Scales TextBox up to the size it should have so its writing corresponds to the bounding
        /// rectangle size we want it to have.
        /// </summary>
        private void ScaleTextBox()
        {
            // Save text value of the control to a temporary string variable
            string tempText = this.m_input.Text;
            // A single character is laid out to measure the box height and width the chosen font
            // produces.
            this.m_input.Text = "0";
            double txtBoxHeight = 0;
            double txtBoxWidth = 0;

            // Compute character size
            double charWidth = this.CharWidth;
            double charHeight = this.CharHeight;

            // Set font size in a special way to fit character bounding size
            this.m_input.FontSize = charHeight / ControlUtilities.FONT_SIZE_SCALE_FACTOR;
            this.m_input.UpdateLayout();
            txtBoxHeight = this.m_input.ActualHeight;
            txtBoxWidth = this.m_input.ActualWidth;
            if ((txtBoxWidth > 0) && (txtBoxHeight > 0))
            {
                // Width and height are scaled separately so one character fills CharWidth by
                // CharHeight even when the font's aspect differs.
                this.m_textScaleX = (this.CharWidth / txtBoxWidth) / ControlUtilities.FONT_SIZE_SCALE_FACTOR;
                ScaleTransform scale = new ScaleTransform();
                scale.ScaleX = this.m_textScaleX;
                this.m_textScaleY = this.CharHeight / txtBoxHeight;
                scale.ScaleY = this.m_textScaleY;
                this.m_input.RenderTransform = scale;
            }

            this.m_input.Text = tempText;

            try
            {
                // The box is enlarged by the inverse of the scale so after the transform it covers
                // exactly the control's width and height.
                this.m_input.Width = this.Width / this.m_textScaleX;
                this.m_input.Height = this.Height / this.m_textScaleY;
            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>
        /// Automation Peer for accessibility.
        /// </summary>
        /// <returns>Returns an AutomationPeer type associated with the control</returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new InputAutomationPeer(this);
        }
    }
}
