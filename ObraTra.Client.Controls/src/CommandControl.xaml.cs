#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using ObraTra.Client.Framework;
using ObraTra.Client.Toolkit.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using ObraTra.Client.Framework.ObraTraStringService;
using System.Runtime.CompilerServices;
using ObraTra.Util;
using System.ComponentModel.DataAnnotations;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;

namespace ObraTra.Client.Controls
{
    /// <summary>
    /// Templated command line input; the template must supply all four named parts because
    /// OnApplyTemplate uses them without null checks.
    /// </summary>
    [TemplatePart(Name = "RootElement", Type = typeof(Grid))]
    [TemplatePart(Name = "CommandLine", Type = typeof(TextBox))]
    [TemplatePart(Name = "Border", Type = typeof(Rectangle))]
    [TemplatePart(Name = "Button", Type = typeof(Button))]
    [TemplateVisualState(Name = "Unfocused", GroupName = "FocusStates")]
    [TemplateVisualState(Name = "Focused", GroupName = "FocusStates")]
    [TemplateVisualState(Name = "MouseOver", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "Normal", GroupName = "CommonStates")]
    public class CommandControl : Control, IBehaviorInputFieldColors, IBehaviorInteractiveObject
    {
        //Command Container (Controls that have the Primatives buttons)
        private Grid m_rootElement;
        /// <summary>
        ///Textbox contains the command line e.g. Analog 12       set   123
        /// </summary>
        private TextBox m_cmdline;
        /// <summary>
        /// Gets or sets the border.
        /// </summary>
        private Rectangle m_border;
        /// <summary>
        /// Gets or sets the control click.
        /// </summary>
        private Button m_button;
        string m_cmdString;

        DisplayManager m_displayManager;
        Display m_display;

        /// <summary>
        /// Set true in the constructor; cleared only for the duration of the Enter-key UpdateSource
        /// in m_cmdline_KeyUp.
        /// </summary>
        private bool m_ignoreValidation = false;
        private bool m_hasFocus;
        private string m_previousText;

        //Columns
        /// <summary>
        /// Gets or sets the dimensions height.
        /// </summary>
        /// <value>The dimensions height.</value>
        public int DimensionsHeight { get; set; }
        /// <summary>
        /// Gets or sets the dimensions width.
        /// </summary>
        /// <value>The dimensions width.</value>
        public int DimensionsWidth { get; set; }

        //Colors and Style Properties
        /// <summary>
        /// Gets or sets a value indicating whether [discard input on focus lost].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [discard input on focus lost]; otherwise, <c>false</c>.
        /// </value>
        public bool DiscardInputOnFocusLost { get; set; }

        [System.ComponentModel.DataAnnotations.DisplayAttribute(Name = "Command Line Control")]
        [CustomValidationAttribute(typeof(CommandLineValidation), "ValidateInput")]
        public string CommandString
        {
            get
            {
                return m_cmdString;
            }
            set
            {
                //Make sure that we don't flag an intermediate value during the writing process
                if (m_ignoreValidation == false)
                {
                    System.ComponentModel.DataAnnotations.ValidationContext context = new ValidationContext(this, null, null);
                    context.MemberName = "CommandString";
                    //throws a ValidationException if value is not valid
                    Validator.ValidateProperty(value, context);
                }

                m_cmdString = value;
            }
        }

        /// <summary>
        /// Before the template is applied this reads as empty and writes are dropped.
        /// </summary>
        public string DisplayText
        {
            get
            {
                return (m_cmdline != null) ? 
                    (m_cmdline.Text) :
                    (string.Empty);
            }
            set { if (m_cmdline != null) m_cmdline.Text = value; }
        }

        //Colors
        public SolidColorBrush NotSelectedTextColor { get; set; }

        public SolidColorBrush NotSelectedFillColor { get; set; }

        public SolidColorBrush SelectedTextColor { get; set; }

        public SolidColorBrush SelectedFillColor { get; set; }

        public SolidColorBrush InErrorNotSelectedTextColor { get; set; }

        public SolidColorBrush InErrorNotSelectedFillColor { get; set; }

        public SolidColorBrush InErrorSelectedTextColor { get; set; }

        public SolidColorBrush InErrorSelectedFillColor { get; set; }

        public SolidColorBrush FocusHighlightColor
        {
            get { return (SolidColorBrush)GetValue(FocusHighlightColorProperty); }
            set { SetValue(FocusHighlightColorProperty, value); }
        }

        public static readonly DependencyProperty FocusHighlightColorProperty =
            DependencyProperty.Register("FocusHighlightColor", typeof(SolidColorBrush), typeof(CommandControl), null);
        /// <summary>
        /// Gets or sets a value indicating whether [disable focus highlight].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [disable focus highlight]; otherwise, <c>false</c>.
        /// </value>
        public bool DisableFocusHighlight { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [highlight when cursor passes over].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [highlight when cursor passes over]; otherwise, <c>false</c>.
        /// </value>
        public bool HighlightWhenCursorPassesOver { get; set; }

        public SolidColorBrush InteractiveHighlightColor
        {
            get { return (SolidColorBrush)GetValue(InteractiveHighlightColorProperty); }
            set { SetValue(InteractiveHighlightColorProperty, value); }
        }

        public static readonly DependencyProperty InteractiveHighlightColorProperty =
            DependencyProperty.Register("InteractiveHighlightColor", typeof(SolidColorBrush), typeof(CommandControl), null);

        public CommandControl()
        {
            // Validation stays off for normal typing so intermediate text is never rejected.
            this.DefaultStyleKey = typeof(CommandControl);
            m_ignoreValidation = true;
            this.GotFocus += new RoutedEventHandler(CommandControl_GotFocus);
            this.LostFocus += new RoutedEventHandler(CommandControl_LostFocus);
            this.MouseLeftButtonDown += new MouseButtonEventHandler(CommandControl_MouseLeftButtonDown);
            Loaded += new RoutedEventHandler(CommandControl_Loaded);
            Unloaded += (sender, e) => UnloadHandlers();
        }

        void CommandControl_Loaded(object sender, RoutedEventArgs e)
        {
            ApplyTemplate();
            LoadHandlers();
            base.Foreground = this.NotSelectedTextColor;
            base.BorderBrush = NotSelectedTextColor;

            m_displayManager = DisplayManager.Current;

            // Needs DisplayManager.Current to be set before the control loads; m_display is later
            // used for Execute on Enter.
            m_display = m_displayManager.GetDisplayByChild(this);
        }
        
        /// <summary>
        /// Breaks text into rows DimensionsWidth wide by inserting "\n" after each full row. Each
        /// row's break lands (width+1) characters after the previous one, accounting for the
        /// newlines already inserted. Example: width 4, height 2, "abcdefghij" gives
        /// "abcd\nefgh\nij".
        /// </summary>
        protected void FormatText(ref string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                StringBuilder source = new StringBuilder(text);
                //Remove any carriage returns that may be present in text
                source.Replace("\n", "");
                for (int height = 1; height <= DimensionsHeight; height++)
                {
                    // Row h ends at h*width characters plus the h-1 newlines inserted before it;
                    // with width 4, h=2 gives index 9.
                    int index = (height * DimensionsWidth) + (height - 1);
                    if (source.Length > index)
                    {
                        source.Insert(index, "\n");
                    }
                    else
                    {
                        //Since we are iterating through the text, we are concerned with the length of the text
                        //which we know by checking the length of the source but only when the source has chars
                        break;
                    }
                }
                //Convert the formatted text back to a string
                text = source.ToString();
            }
        }

        private void AdjustInputText()
        {
            //Brute force: Two step process that clamps the text to the display size, enables carriage 
            //             returns and insures that the cursor is in position for continuous typing
            //Caveat: Brute force approach is kludgy in that it causes the cursor to jump to the end
            //        of the input if the cursor is in the middle of text

            //If no change in text, no need to update display!
            if (string.Compare(m_previousText, m_cmdline.Text) != 0)
            {
                //Only adjust text if the double/multiline size allows it!
                if (DimensionsHeight > 1)
                {
                    //1. Record cursor position prior to formatting
                    bool textGrowing = m_previousText.Length < m_cmdline.Text.Length;
                    int cursorIndex = m_cmdline.SelectionStart;

                    //Temp variable to record unaltered version of input text.
                    string changedText = System.Text.RegularExpressions.Regex.Replace(m_cmdline.Text, @"[\n\r\t]", "");
                    //t's possible for the backspace key to cause text to grow but never too large!
                    if (changedText.Length > DimensionsHeight * DimensionsWidth)
                    {
                        //Clamp the text size if it is larger than the control size allows...
                        changedText = changedText.Substring(0, DimensionsHeight * DimensionsWidth);
                    }
                    FormatText(ref changedText);
                    // Setting Text raises TextChanged again; that second pass sees text equal to
                    // m_previousText and stops.
                    m_cmdline.Text = changedText;

                    //2. Now that the text has been updated, there are only three cases of where the cursor should be placed.
                    //   2a. Cursor: if the text it mutating (expanding or shrinking such that it would not be displayed unless the user
                    //               has scrolled-up in the first place, we don't disturb the cursot position).
                    //       a. Text is Growing
                    //          1. Last Position of a row
                    if ((changedText.LastIndexOf('\n') + 1 == cursorIndex) && textGrowing)
                    {
                        //   Then by formatting the text, we know that we have moved ourselved to the last index of the 
                        //        old row; so we want to move the cusrsor +1 so that its pointing to the next row
                        m_cmdline.SelectionStart = cursorIndex + 1;
                    }
                    //          2. All other locations
                    else
                    {
                        //   Then we want our cursor to maintain its previous index
                        m_cmdline.SelectionStart = cursorIndex;
                    }

                    //Last, record the state of the text currently.
                    m_previousText = changedText;

                }//End-If multiline control format function

            }//End-If text hasn't changed

        }//End-Function AdjustInputText

        #region Focus and Validation Visual State Controls
        void CommandControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            m_cmdline.Focus();
        }

        void CommandControl_LostFocus(object sender, RoutedEventArgs e)
        {
            m_hasFocus = false;
            // The stroke is reset to black on every focus loss, whatever highlight was in place.
            m_border.Stroke = new SolidColorBrush(System.Windows.Media.Colors.Black);
            if (Validation.GetHasError(m_cmdline))
            {
                Background = InErrorNotSelectedFillColor;
                Foreground = InErrorNotSelectedTextColor;
            }
            else
            {
                Background = NotSelectedFillColor;
                Foreground = NotSelectedTextColor;
            }

        }

        void CommandControl_GotFocus(object sender, RoutedEventArgs e)
        {
            m_hasFocus = true;
            // Gives AdjustInputText a baseline, so the first keystroke after focus compares
            // against the text as it stood.
            m_previousText = m_cmdline.Text;
            if (Validation.GetHasError(m_cmdline))
            {
                Background = InErrorSelectedFillColor;
                Foreground = InErrorSelectedTextColor;
            }
            else
            {
                Background = SelectedFillColor;
                Foreground = SelectedTextColor;
            }
        }

        /// <summary>
        /// Changes to the visual state.
        /// </summary>
        /// <param name="state">The state.</param>
        /// <param name="useTransitions">if set to <c>true</c> [use transitions].</param>
        private void ChangeVisualState(string state, bool useTransitions)
        {
            // MouseOver and Focused are applied only when their highlight option allows; every
            // other state always applies.
            if (state == "MouseOver")
            {
                if (HighlightWhenCursorPassesOver)
                {
                    VisualStateManager.GoToState(this, state, useTransitions);
                }
            }
            else if (state == "Focused")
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
        #endregion


        /// <summary>
        /// When overridden in a derived class, is invoked whenever
        /// application code or internal processes (such as a rebuilding
        /// layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest
        /// terms, this means the method is called just before a UI element
        /// displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            m_rootElement = base.GetTemplateChild("RootElement") as Grid;
            m_cmdline = base.GetTemplateChild("CommandLine") as TextBox;
            m_border = base.GetTemplateChild("Border") as Rectangle;
            m_button = base.GetTemplateChild("Button") as Button;
            // The template parts are looked up with "as" and used directly, so a template missing
            // any of them throws here.
            m_button.Click += new RoutedEventHandler(commandLineButton_Click);
 

            m_border.Stroke = new SolidColorBrush(System.Windows.Media.Colors.Black);
            
            /* This triggers the logic inside of HandleAppearing,
             * which handles the default Font type
             */
            HandleAppearing();

            base.BorderBrush = this.NotSelectedTextColor;
            m_cmdline.KeyUp += new KeyEventHandler(m_cmdline_KeyUp);
            m_cmdline.TextChanged += new TextChangedEventHandler(m_cmdline_TextChanged);
            m_cmdline.GotFocus += new RoutedEventHandler(m_cmdline_GotFocus);
            m_cmdline.LostFocus += new RoutedEventHandler(m_cmdline_LostFocus);
            base.IsHitTestVisible = true;  
        }

        void commandLineButton_Click(object sender, RoutedEventArgs e)
        {
            Command.CommandWizardDialog dlg = new Command.CommandWizardDialog();

            dlg.Browse(m_displayManager);
            dlg.Closed += new EventHandler(dlg_Closed);

            // Non-modal Show: the command text is copied when the wizard closes with OK, through
            // dlg_Closed.
            dlg.Show();
        }

        void dlg_Closed(object sender, EventArgs e)
        {
            Command.CommandWizardDialog dlg = sender as Command.CommandWizardDialog;

            if (dlg.DialogResult == MessageBoxResult.OK)
            {
                // Writes the TextBox directly; CommandString changes only when the binding next
                // updates.
                this.DisplayText = dlg.CommandLine;
            }
        }

        /// <summary>
        /// Handles the Appearing event of the Element control.
        /// </summary>
        protected virtual void HandleAppearing()
        {
            if (base.FontFamily != null)
            {
                //We do not allow the border font to exceed its initial font type
                if (Array.IndexOf<System.Windows.Media.FontFamily>(ControlUtilities.SUPPORT_FONT_TYPE, base.FontFamily) < 0)
                {
                    base.FontFamily = ControlUtilities.SUPPORT_FONT_TYPE[0];
                }
            }
            base.FontSize = 11;
        }


        void m_cmdline_LostFocus(object sender, RoutedEventArgs e)
        {
            ChangeVisualState("Unfocused", true);
        }

        void m_cmdline_GotFocus(object sender, RoutedEventArgs e)
        {
            ChangeVisualState("Focused", true);
        }

        void m_cmdline_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                //First validate the Tag
                m_ignoreValidation = false;
                BindingExpression be = m_cmdline.GetBindingExpression(TextBox.TextProperty);
                be.UpdateSource();
                m_ignoreValidation = true;
                if (Validation.GetHasError(m_cmdline) == false)
                {
                    Background = SelectedFillColor;
                    Foreground = SelectedTextColor;

                    // operationID is fetched but not used afterwards.
                    string operationID = DisplayManager.GetOperationInstanceID();
                    m_displayManager.StatusBar.AddStatusItem(new ObraTra.Client.Toolkit.Controls.Status(MessageType.Information, this.Name + ": About to call Command Web Service: " + m_cmdline.Text, null));

                    try
                    {
                        // Exceptions from Execute are swallowed, and no status item is posted when
                        // it fails.
                        m_display.Execute(m_cmdline.Text);
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    Background = InErrorSelectedFillColor;
                    Foreground = InErrorSelectedTextColor;
                }
            }
            else if (e.Key == Key.Escape)
            {
                // Escape only drops focus; the typed text is kept.
                ControlUtilities.RemoveFocusFromCurrentControl();
            }
        }

        void m_cmdline_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Colors and reformatting apply only while focused, so programmatic text changes made
            // without focus, such as DisplayText from the wizard, are not reshaped.
            if (m_hasFocus)
            {
                Background = SelectedFillColor;
                Foreground = SelectedTextColor;
                AdjustInputText();
            }
        }


        void m_input_MouseLeave(object sender, MouseEventArgs e)
        {
            ChangeVisualState("Normal", true);
        }

        void m_input_MouseEnter(object sender, MouseEventArgs e)
        {
            ChangeVisualState("MouseOver", true);
        }

        private void LoadHandlers()
        {
            // Removing first means repeated calls never subscribe the mouse handlers twice.
            UnloadHandlers();
            m_cmdline.MouseEnter += new MouseEventHandler(m_input_MouseEnter);
            m_cmdline.MouseLeave += new MouseEventHandler(m_input_MouseLeave);
        }

        private void UnloadHandlers()
        {
            m_cmdline.MouseEnter -= new MouseEventHandler(m_input_MouseEnter);
            m_cmdline.MouseLeave -= new MouseEventHandler(m_input_MouseLeave);
        }


    }

    /// <summary>
    /// Validator target for CommandControl.CommandString; validationMessage is never set, so every
    /// value passes, empty ones included.
    /// </summary>
    public class CommandLineValidation
    {
        public static ValidationResult ValidateInput(string value, ValidationContext context)
        {
            string validationMessage = null;

            CommandControl instance = context.ObjectInstance as CommandControl;
            
            if (!string.IsNullOrEmpty(validationMessage))
            {
                return new ValidationResult(validationMessage);
            }
            else
            {
                return ValidationResult.Success;
            }

        }
    }

}

#pragma warning restore 1591
