/*
 * A templated input control that opens a scratchpad for text entry on a click or an alphanumeric
 * key press. It writes the entered string, padded to a fixed length, to its "Value" property
 * through the display manager. OnApplyTemplate resolves the named parts, may swap to a round
 * style, applies ReadOnly and sizes the text. The Loaded handler applies the template first,
 * locates the owning display, then pushes colours, image and caption into those parts. LaunchPad
 * and WriteValue depend on the display manager found there. Wireframing tracks three independent
 * sources and shows the "Disabled" visual state while any of them is on.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using ObraTra.Client.API;
using ObraTra.Client.Framework;
using ObraTra.Client.Util;
using ObraTra.Client.Util.LDWebService;
using ObraTra.Client.Toolkit.Controls;

namespace ObraTra.Client.Controls
{
    [TemplatePart(Name = "TextElement", Type = typeof(Text))]
    [TemplatePart(Name = "TouchBorder", Type = typeof(System.Windows.Shapes.Shape))]
    [TemplatePart(Name = "BackgroundElement", Type = typeof(System.Windows.Shapes.Shape))]
    [TemplatePart(Name = "RootElement", Type = typeof(Grid))]
    [TemplatePart(Name = "BorderElement", Type = typeof(PanelControl))]
    [TemplatePart(Name = "WireframeElement", Type = typeof(System.Windows.Shapes.Shape))]
    [TemplatePart(Name = "FocusBorder", Type = typeof(System.Windows.Shapes.Shape))]
    public partial class StringInputEnable : Control, IWireframe, IDisposable, ITagValueUpdateSubscriber, IBehaviorInteractiveObject, ITagStatusSubscriber, IStringValueUpdateSingleStateSubscriber, IBlinkable
    {
        #region Constructor
        public StringInputEnable()
        {
            // Makes the control pick up the default style keyed by its own type, which supplies
            // the template parts listed above.
            DefaultStyleKey = typeof(StringInputEnable);

            this.Loaded += new RoutedEventHandler(StringInputEnable_Loaded);

            // Both objects exist from construction, so LoadVisuals can read their members without
            // null checks.
            Caption = new Caption();
            ImageSettings = new ImageSettings();
        }
        #endregion // Constructor

        #region Member Fields

        /// <summary>
        /// Compared case-insensitively in OnValueChanged to select caption updates.
        /// </summary>
        protected const string CAPTION_PROPERTY = "Caption";
        /// <summary>
        /// Used as the PID of the object reference in each write, alongside the control's Name as
        /// IID.
        /// </summary>
        protected const string VALUE_PROPERTY_NAME = "Value";
        private bool m_Disposed = false;
        private bool m_readOnly;
        /// <summary>
        /// Holds the most recently launched scratchpad. It is cleared on close only when
        /// TakeFocusOnPress is false.
        /// </summary>
        protected object m_pad = null;
        /// <summary>
        /// Captured on mouse-down so focus can be handed back after the scratchpad closes.
        /// </summary>
        private Control m_previousFocusedControl = null;

        internal const string RootElementName = "RootElement";
        internal const string BackgroundElementName = "BackgroundElement";
        internal const string ImageElementName = "ImageElement";
        internal const string BorderElementName = "BorderElement";
        internal const string TextElementName = "TextElement";
        internal const string WireframeElementName = "WireframeElement";
        internal const string FocusBorderElementName = "FocusBorder";
        internal const string TouchBorderElementName = "TouchBorder";

        internal Grid m_root;
        internal System.Windows.Shapes.Shape m_background;
        internal ImageControl m_image;
        internal PanelControl m_border;
        internal Text m_text;
        internal System.Windows.Shapes.Shape m_wireframe;
        internal System.Windows.Shapes.Shape m_focusBorder;
        internal System.Windows.Shapes.Shape m_touchBorder;

        private bool m_objectWireframe;
        private bool m_objectAnimationWireframe;
        private bool m_groupAnimationWireframe;

        DisplayManager m_displayManager;
        Display m_display;

        private Nullable<bool> m_IsRequireConnection = null;
        #endregion // Member Fields
    
        #region Methods
        // required to load the Canvas Resources when StringInputEnable is
        // first loaded in the Canvas.
        void StringInputEnable_Loaded(object sender, RoutedEventArgs e)
        {
            // Template parts must be resolved before LoadVisuals dereferences them. If the
            // template is already applied, this call does nothing further.
            this.ApplyTemplate();
            m_displayManager = DisplayManager.Current;
            // The display found here is the target passed to WriteValues.
            m_display = m_displayManager.GetDisplayByChild(this);

            this.LoadVisuals();
        }

        private void LoadHandlers()
        {
            // Detaching first means repeated calls, such as setting ReadOnly false twice or
            // reapplying the template, never leave a handler attached twice.
            UnloadHandlers();
            this.MouseLeftButtonDown += new MouseButtonEventHandler(StringInputEnable_MouseLeftButtonDown);
            this.MouseLeftButtonUp += new MouseButtonEventHandler(StringInputEnable_MouseLeftButtonUp);
            this.MouseLeave += new MouseEventHandler(StringInputEnable_MouseLeave);
            this.GotFocus += new RoutedEventHandler(StringInputEnable_GotFocus);
            this.LostFocus += new RoutedEventHandler(StringInputEnable_LostFocus);
            this.KeyUp += new KeyEventHandler(StringInputEnable_KeyUp);            
        }

        private void UnloadHandlers()
        {
            this.MouseLeftButtonDown -= StringInputEnable_MouseLeftButtonDown;
            this.MouseLeftButtonUp -= StringInputEnable_MouseLeftButtonUp;
            this.MouseLeave -= StringInputEnable_MouseLeave;
            this.GotFocus -= StringInputEnable_GotFocus;
            this.LostFocus -= StringInputEnable_LostFocus;
            this.KeyUp -= StringInputEnable_KeyUp;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // Makes the control focusable so it can take focus from the click. MouseLeave and
            // LostFocus reset IsTabStop to KeyNavigation.
            IsTabStop = true;
            // Remembers who had keyboard focus before the click, so the scratchpad's Closed
            // handler can restore it.
            m_previousFocusedControl = Keyboard.FocusedElement as Control;
            base.OnMouseLeftButtonDown(e);
        }

        private void StringInputEnable_KeyUp(object sender, KeyEventArgs e)
        {
            Key key = e.Key;
            // The Key enum places the digits and letters in one contiguous range, so this accepts
            // 0–9, A–Z and the keypad digits. Keys such as Enter, Space or Tab do not open a pad.
            // For example, pressing A calls LaunchPad(Key.A).
            if ((Key.D0 <= key && key <= Key.Z) || (Key.NumPad0 <= key && key <= Key.NumPad9))
            {
                LaunchPad(key);
            }
        }

        private void StringInputEnable_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ChangeVisualState("Pressed", true);
            // Key.None tells the scratchpad that it was opened by a click rather than by a typed
            // key.
            LaunchPad(Key.None);
        }

        private void StringInputEnable_MouseLeave(object sender, MouseEventArgs e)
        {
            ChangeVisualState("Normal", true);
            // restore Key Navigation on MouseLeave since IsTabStop was set to true
            // within OnMouseLeftButtonDown
            IsTabStop = KeyNavigation;
        }

        private void StringInputEnable_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ChangeVisualState("Normal", true);
        }

        private void StringInputEnable_LostFocus(object sender, RoutedEventArgs e)
        {
            ChangeVisualState("Unfocused", true);
            // restore Key Navigation when the control is no longer focused because
            // IsTabStop was set to true within OnMouseLeftButtonDown
            IsTabStop = KeyNavigation;
        }

        private void StringInputEnable_GotFocus(object sender, RoutedEventArgs e)
        {
            ChangeVisualState("Focused", true);
        }

        /// <summary>
        /// Both branches detach handlers before anything else, and the enabled branch reattaches
        /// them. This keeps exactly one subscription per event while interaction is allowed.
        /// </summary>
        private void ToggleUserInteraction(bool allow)
        {
            if (allow)
            {
                LoadHandlers();
                IsHitTestVisible = true;
                Cursor = Cursors.Hand;
                // Key navigation decides tab-stop status only while interaction is allowed;
                // read-only controls are never tab stops.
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

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // These are direct casts, so a part of the wrong type throws here. BorderElement,
            // TextElement, TouchBorder and ImageElement must exist, because
            // InitializeTemplateProperties and LoadVisuals use them without null checks.
            m_root = (Grid)GetTemplateChild(RootElementName);
            m_background = (System.Windows.Shapes.Shape)GetTemplateChild(BackgroundElementName);
            m_image = (ImageControl)GetTemplateChild(ImageElementName);
            m_border = (PanelControl)GetTemplateChild(BorderElementName);
            m_text = (Text)GetTemplateChild(TextElementName);
            m_wireframe = (System.Windows.Shapes.Shape)GetTemplateChild(WireframeElementName);
            m_focusBorder = (System.Windows.Shapes.Shape)GetTemplateChild(FocusBorderElementName);
            m_touchBorder = (System.Windows.Shapes.Shape)GetTemplateChild(TouchBorderElementName);

            // RoundStringInputEnable 
            if (!string.IsNullOrEmpty(Shape) && (Shape.Equals("ellipse", StringComparison.OrdinalIgnoreCase) || Shape.Equals("circle", StringComparison.OrdinalIgnoreCase)))
            {
                // If the resource is missing or is not a Style, the current style is kept.
                var style = Application.Current.Resources["RoundStringInputEnable"] as Style;
                if (style != null)
                {
                    Style = style;
                }
            }

            // Reapplies the ReadOnly setting whenever the template is applied, which attaches or
            // detaches the input handlers.
            ToggleUserInteraction(!ReadOnly);

            InitializeTemplateProperties();
        }

        private void InitializeTemplateProperties()
        {
            m_border.BorderStyle = BorderStyle;
            if (!BorderStyle.Equals("none", StringComparison.OrdinalIgnoreCase))
            {
                if (!CaptionOnBorder)
                {
                    // position this text element in the center of the control
                    m_text.Width = this.Width - (2 * this.BorderThickness.Bottom);
                    // The bottom thickness is used as the inset on every side. For example, a
                    // 100x40 control with a bottom thickness of 2 gives a 96x36 text element at
                    // (2,2). LoadVisuals, run from the Loaded handler, later replaces this size
                    // and position with the measured caption size and the alignment offset.
                    m_text.Height = this.Height - (2 * this.BorderThickness.Bottom);
                    m_text.SetValue(Canvas.TopProperty, this.BorderThickness.Bottom);
                    m_text.SetValue(Canvas.LeftProperty, this.BorderThickness.Bottom);
                }
            }

            // The touch border's stroke follows the top border thickness.
            m_touchBorder.StrokeThickness = this.BorderThickness.Top;

            m_text.SizeToFit = false;
        }

        protected void LoadVisuals()
        {
            this.Background = BackColor;
            m_border.BorderBrush = BorderColor;
            m_border.BorderBrushH = BorderColorH;
            m_border.BorderBrushL = BorderColorL;

            if (this.Blink)
            {
                // BlinkTimer then calls OnBlink on each tick. Removing the control in the else
                // branch stops blinking when the control is reloaded with Blink off.
                BlinkTimer.Add(this);
            }
            else
            {
                BlinkTimer.Remove(this);
            }

            // ImageSettings
            m_image.Source = this.ImageSettings.ImageName;
            m_image.Alignment = this.ImageSettings.Alignment;
            m_image.Stretch = this.ImageSettings.Scaled;
            m_image.Blink = this.ImageSettings.Blink;
            m_image.UpdateImage();

            // Caption
            m_text.SizeToFit = false;
            // A missing caption colour becomes an empty string; otherwise Color.ToString gives the
            // "#AARRGGBB" form.
            m_text.ForeColor = (this.Caption.Color != null) ? this.Caption.Color.Color.ToString() : "";
            m_text.BackColor = (this.Caption.BackColor != null) ? this.Caption.BackColor.Color.ToString() : "";
            // A solid text background is used only when a caption back colour is set and is not
            // Transparent.
            m_text.BackStyle = (this.Caption.BackColor != null) && (this.Caption.BackColor.Color != Colors.Transparent) ? "solid" : "";
            m_text.Bold = this.Caption.Bold;
            m_text.Italic = this.Caption.Italic;
            m_text.Underline = this.Caption.Underline;
            m_text.FontSize = this.Caption.FontSize;
            m_text.WordWrap = this.Caption.WordWrap;
            m_text.FontFamily = this.Caption.FontFamily;
            m_text.Blink = this.Caption.Blink;
            m_text.Caption = this.Caption.Text;
            // Going through CaptionOnPad fires its change callback, so an open scratchpad's title
            // follows the caption.
            this.CaptionOnPad = this.Caption.Text;

            // The text element is sized to its measured text. HandleAlignment then derives the top
            // and left offsets from the caption alignment, the control size and the border
            // thickness, and they are applied as Canvas coordinates.
            m_text.Width = ControlUtilities.GetTextSize(m_text.TextTextBlock).Width;
            m_text.Height = ControlUtilities.GetTextSize(m_text.TextTextBlock).Height;

            double topstartvalue = 0;
            double leftstartvalue = 0;

            ControlUtilities.HandleAlignment(this.Caption.Alignment, out topstartvalue, out leftstartvalue, ControlUtilities.GetTextSize(m_text.TextTextBlock).Height, ControlUtilities.GetTextSize(m_text.TextTextBlock).Width, this.Height, this.Width, this.BorderThickness);

            m_text.SetValue(Canvas.TopProperty, topstartvalue);
            m_text.SetValue(Canvas.LeftProperty, leftstartvalue);
        }

        private void LaunchPad(Key key)
        {
            // Every click or accepted key press creates a new scratchpad; an earlier one is not
            // reused.
            Scratchpad scratch = new Scratchpad(m_displayManager.DisplayArea);
            m_pad = scratch;
            scratch.IsNumericScratchPad = false;
            scratch.TriggerObject = this;
            scratch.InputLength = NumberOfInputCharacters;
            // Pressing Enter on the pad routes the entered string to WriteValue.
            scratch.OnScratchpadEnter += new Scratchpad.ScratchpadEnterDelegate(WriteValue);
            scratch.Title = this.CaptionOnPad;
            scratch.IsMaskInput = this.MaskScratchpad;
            scratch.Show(key);
            scratch.Closed += (s, e) =>
            {
                if (TakeFocusOnPress)
                {
                    // In this branch m_pad keeps the closed pad, so later caption changes still
                    // set that pad's Title.
                    Focus();
                }
                else
                {
                    if (m_previousFocusedControl != null)
                    {
                        m_previousFocusedControl.Focus();
                    }
                    m_pad = null;
                }
            };
        }

        /// <summary>
        /// Short entries are padded on the right, while entries of NumberOfInputCharacters or more
        /// are sent unchanged and are not truncated. For example, with length 5, entry "AB" and
        /// FillCharacter "zeroes", the result is "AB000".
        /// </summary>
        private void WriteValue(string value)
        {
            // pad zero's or space's for string input
            int pad;
            if (value.Length < NumberOfInputCharacters)
            {
                pad = NumberOfInputCharacters - value.Length;
                if (FillCharacter.Equals("spaces", StringComparison.OrdinalIgnoreCase))
                {
                    value = value + new string(' ', pad);
                }
                else if (FillCharacter.Equals("zeroes", StringComparison.OrdinalIgnoreCase))
                {
                    value = value + new string('0', pad);
                }
                else if (FillCharacter.Equals("ff", StringComparison.OrdinalIgnoreCase))
                {
                    // Fills with the character U+00FF.
                    value = value + new string('\u00FF', pad);
                }
            }

            string operationInstanceId = DisplayManager.GetOperationInstanceID();

            // A single write item targets this control's Name and the "Value" property under the
            // operation instance ID obtained above.
            ObservableCollection<WRI> values = new ObservableCollection<WRI>();
            values.Add(new WRI()
            {
                ObjectReference = new OR { IID = this.Name, PID = VALUE_PROPERTY_NAME },
                OperationInstanceID = operationInstanceId,
                Value = value
            });

            try
            {
                m_displayManager.WriteValues(m_display, values);
            }
            catch (Exception exception)
            {
                // A write failure is reported on the status bar with the control name, the value
                // and the exception message, and is not rethrown.
                m_displayManager.StatusBar.WriteErrorMessage(this.Name + ": failed to write input value: '" + value.ToString(CultureInfo.CurrentCulture) + "' due to the following exception: '" + exception.Message + "'", null);
            }
        }
        #endregion // Methods

        #region Wireframing
        protected void DisableWireFrame()
        {
            // Returns to the "Normal" visual state immediately, without transitions.
            ChangeVisualState("Normal", false);
        }

        protected void EnableWireFrame()
        {
            // The wireframed look is the template's "Disabled" visual state, applied without
            // transitions.
            ChangeVisualState("Disabled", false);
        }

        public void DisableWireframe(WireframeSource wireframeSource)
        {
            // If no source is active there is nothing to clear, so the visual state is left alone.
            if (!this.IsWireframed())
            {
                return;
            }

            switch (wireframeSource)
            {
                case (WireframeSource.ObjectConnectionWireframe):
                    m_objectWireframe = false;
                    break;
                case (WireframeSource.ObjectAnimationWireframe):
                    m_objectAnimationWireframe = false;
                    break;
                case (WireframeSource.GroupAnimationWireframe):
                    m_groupAnimationWireframe = false;
                    break;
            }

            // The look is restored only after the last source clears. For example, with connection
            // and group sources both on, clearing the group source keeps the wireframe.
            if (!this.IsWireframed())
            {
                this.DisableWireFrame();
            }
        }

        /// <summary>
        /// Each source is recorded; the control is wireframed when the first one turns on.
        /// </summary>
        public void EnableWireframe(WireframeSource wireframeSource)
        {
            // The state before the change is kept so the visual state switches only on the change
            // from no sources to at least one. Turning on a second source, or the same one again,
            // does nothing visible.
            bool wasWireframed = this.IsWireframed();

            switch (wireframeSource)
            {
                case (WireframeSource.ObjectConnectionWireframe):
                    m_objectWireframe = true;
                    break;
                case (WireframeSource.ObjectAnimationWireframe):
                    m_objectAnimationWireframe = true;
                    break;
                case (WireframeSource.GroupAnimationWireframe):
                    m_groupAnimationWireframe = true;
                    break;
            }

            if (this.IsWireframed() && !wasWireframed)
            {
                this.EnableWireFrame();
            }
        }

        public bool IsWireframed()
        {
            // True while any of the three wireframe sources is set.
            return (m_objectWireframe || m_objectAnimationWireframe || m_groupAnimationWireframe);
        }
        #endregion //Wireframing
    }

}
