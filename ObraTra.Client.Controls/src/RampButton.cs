/*
 * Templated push button that steps a tag value: a left-button press adds Ramp to the current Value
 * or subtracts it, refuses to go past Limit, and writes the result back through the
 * DisplayManager. Value, Ramp and Limit arrive from good-quality data items in OnValueChanged,
 * while the caption and tooltip arrive as named strings. On Loaded the template is applied, its
 * parts are fetched and mouse handlers are attached unless ReadOnly, and then LoadVisuals copies
 * the colors, image and caption settings onto the parts. Three wireframe sources share a set of
 * flags; while any flag is set the control ignores the mouse and shows the Disabled state.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System;
using ObraTra.Client.Util.LDWebService;
using ObraTra.Client.API;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ObraTra.Client.Framework;
using System.Globalization;
using System.Windows.Shapes;

namespace ObraTra.Client.Controls
{
    /// <summary>
    /// IBlinkable is served by OnBlink and IWireframe by the three-source wireframe methods; the
    /// subscriber interfaces are served by the two OnValueChanged overloads and the
    /// write-completion callbacks.
    /// </summary>
    public class RampButton : Control, IBehaviorInteractiveObject, IBlinkable, IWireframe, ITagValueUpdateSubscriber, ITagStatusSubscriber, IStringValueUpdateSingleStateSubscriber
    {
        #region Template parts
        /// <summary>
        /// Property names that the string OnValueChanged overload matches case-insensitively; any
        /// other name is ignored.
        /// </summary>
        protected const string CAPTION_PROPERTY = "Caption";
        protected const string TOOLTIP_PROPERTY = "Tooltip";

        /// <summary>
        /// Names of the template parts fetched in OnApplyTemplate; the border, text, touch border
        /// and image parts are used later without null checks, so the template must supply them
        /// with matching types.
        /// </summary>
        internal const string RootElementName = "RootElement";
        internal const string BackgroundElementName = "BackgroundElement";
        internal const string ImageElementName = "ImageElement";
        internal const string BorderElementName = "BorderElement";
        internal const string TextElementName = "TextElement";
        internal const string WireframeElementName = "WireframeElement";
        internal const string TouchBorderElementName = "TouchBorder";

        /// <summary>
        /// One flag per WireframeSource; the control counts as wireframed while any flag is true,
        /// so sources can overlap without clearing each other.
        /// </summary>
        protected bool m_objectWireframe;
        protected bool m_objectAnimationWireframe;
        protected bool m_groupAnimationWireframe;

        /// <summary>
        /// Resolved in the Loaded handler and used by SendRampValue for status messages and for the
        /// write itself.
        /// </summary>
        protected DisplayManager m_displayManager;
        protected Display m_display;

        internal Grid m_root;
        internal Shape m_background;
        internal ImageControl m_image;
        internal PanelControl m_border;
        internal Text m_text;
        internal Shape m_wireframe;
        internal Shape m_touchBorder;
        #endregion Template Parts

        #region Dependency Properties

        public static readonly DependencyProperty WallPaperProperty =
            DependencyProperty.Register("WallPaper", typeof(bool),
            typeof(RampButton), null);

        public bool WallPaper
        {
            get { return (bool)GetValue(WallPaperProperty); }
            set { SetValue(WallPaperProperty, value); }
        }

        /// <summary>
        /// Backing field for ReadOnly; the property setter also toggles interaction, so assign
        /// through the property.
        /// </summary>
        private bool m_readOnly;


        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(Caption),
            typeof(RampButton), null);

        public Caption Caption
        {
            get { return (Caption)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        public static readonly DependencyProperty ImageSettingsProperty =
            DependencyProperty.Register("ImageSettings", typeof(ImageSettings),
            typeof(RampButton), null);

        public ImageSettings ImageSettings
        {
            get { return (ImageSettings)GetValue(ImageSettingsProperty); }
            set { SetValue(ImageSettingsProperty, value); }
        }

        public static readonly DependencyProperty BorderStyleProperty =
            DependencyProperty.Register("BorderStyle", typeof(string),
            typeof(RampButton), null);

        public string BorderStyle
        {
            get { return (string)GetValue(BorderStyleProperty); }
            set { SetValue(BorderStyleProperty, value); }
        }

        public static readonly DependencyProperty HighlightColorProperty =
            DependencyProperty.Register("HighlightColor", typeof(SolidColorBrush),
            typeof(RampButton), null);

        public SolidColorBrush HighlightColor
        {
            get { return (SolidColorBrush)GetValue(HighlightColorProperty); }
            set { SetValue(HighlightColorProperty, value); }
        }

        public static readonly DependencyProperty InteractiveHighlightColorProperty =
            DependencyProperty.Register("InteractiveHighlightColor", typeof(SolidColorBrush),
            typeof(RampButton), null);

        public SolidColorBrush InteractiveHighlightColor
        {
            get { return (SolidColorBrush)GetValue(InteractiveHighlightColorProperty); }
            set { SetValue(InteractiveHighlightColorProperty, value); }
        }

        /// <summary>
        /// Set to NaN in the constructor to mean no value has been read yet; SendRampValue refuses
        /// to write until OnValueChanged delivers a good-quality Value.
        /// </summary>
        public double Value { get; set; }
        /// <summary>
        /// Kept as text and parsed with the invariant culture only when the button is pressed, so a
        /// bad value shows up as a status-bar error at that moment rather than when it is set.
        /// </summary>
        public string Limit { get; set; }
        public string Ramp { get; set; }
        /// <summary>
        /// A case-insensitive "up" ramps upward; any other non-null value ramps downward.
        /// </summary>
        public string RampType { get; set; }
        public bool CaptionOnBorder { get; set; }
        /// <summary>
        /// "ellipse" or "circle", in any letter case, makes OnApplyTemplate switch to the
        /// RoundRampButton style.
        /// </summary>
        public string Shape { get; set; }
        public bool Blink { get; set; }
        public SolidColorBrush PatternColor { get; set; }
        public string PatternStyle { get; set; }
        public SolidColorBrush BackColor { get; set; }
        public SolidColorBrush BorderColor { get; set; }
        public SolidColorBrush BorderColorL { get; set; }
        public SolidColorBrush BorderColorH { get; set; }
        /// <summary>
        /// True only when the last good Value arrived boxed as Int32; it makes SendRampValue round
        /// the ramp step.
        /// </summary>
        public bool IsValueTagInteger { get; private set; }

        protected ToolTip ToolTip { get; set; }
        public SolidColorBrush FocusHighlightColor { get; set; }
        public bool DisableFocusHighlight { get; set; }
        public bool HighlightWhenCursorPassesOver { get; set; }
        #endregion Dependency Properties

        #region Constructors/Destructors

        /// <summary>
        /// Caption and ImageSettings get fresh instances so LoadVisuals can read their members
        /// without null checks, and Value starts as NaN, the not-yet-read marker.
        /// </summary>
        public RampButton()
        {
            DefaultStyleKey = typeof(RampButton);
            Loaded += RampButton_Loaded;
            Caption = new Caption();
            ImageSettings = new ImageSettings();

            this.Value = Double.NaN;
        }

        #endregion Constructors/Destructors

        #region Event Handlers

        #region UserInteractionEventHandlers
        #region PushButtonMouseEventHandlers

        private void RampButton_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            ChangeVisualState("MouseOver", true);
        }

        private void RampButton_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            ChangeVisualState("Normal", true);
        }

        /// <summary>
        /// The write happens on press, not on release; the release only moves the state back to
        /// MouseOver.
        /// </summary>
        private void RampButton_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ChangeVisualState("Pressed", true);
            SendRampValue();
        }

        private void RampButton_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Because ChangeVisualState drops MouseOver when HighlightWhenCursorPassesOver is
            // false, the Pressed state then stays until MouseLeave sets Normal.
            ChangeVisualState("MouseOver", true);
        }

        #endregion PushButtonMouseEventHandlers

        private void RampButton_Loaded(object sender, RoutedEventArgs e)
        {
            // ApplyTemplate comes first so the template parts exist before LoadVisuals uses them;
            // LoadVisuals then overwrites the caption size and position that
            // InitializeTemplateProperties set.
            this.ApplyTemplate();
            m_displayManager = DisplayManager.Current;
            m_display = m_displayManager.GetDisplayByChild(this);

            LoadVisuals();

            // WallPaper forces read-only on load; a false WallPaper leaves any ReadOnly value
            // already set untouched.
            if (WallPaper)
            {
                ReadOnly = WallPaper;
            }
        }

        #region Helper Methods

        /// <summary>
        /// MouseOver is only entered when HighlightWhenCursorPassesOver is set; Normal, Pressed and
        /// Disabled always go to the VisualStateManager.
        /// </summary>
        private void ChangeVisualState(string state, bool useTransitions)
        {
            if (state == "MouseOver")
            {
                if (HighlightWhenCursorPassesOver)
                {
                    VisualStateManager.GoToState(this, state, useTransitions);
                }
            }
            else
            {
                VisualStateManager.GoToState(this, state, useTransitions);
            }
        }

        private void LoadHandlers()
        {
            // Removing first keeps each handler attached once, however many times interaction is
            // re-enabled; removing a handler that is not attached does nothing.
            UnloadHandlers();
            MouseLeftButtonUp += RampButton_MouseLeftButtonUp;
            MouseLeftButtonDown += RampButton_MouseLeftButtonDown;
            MouseLeave += RampButton_MouseLeave;
            MouseEnter += RampButton_MouseEnter;
        }

        private void UnloadHandlers()
        {
            MouseLeftButtonUp -= RampButton_MouseLeftButtonUp;
            MouseLeftButtonDown -= RampButton_MouseLeftButtonDown;
            MouseLeave -= RampButton_MouseLeave;
            MouseEnter -= RampButton_MouseEnter;
        }

        /// <summary>
        /// Called from OnApplyTemplate, the ReadOnly setter and the wireframe transitions, so the
        /// latest of these calls decides whether the control responds to the mouse.
        /// </summary>
        private void ToggleUserInteraction(bool allow)
        {
            if (allow)
            {
                IsHitTestVisible = true;
                LoadHandlers();
                Cursor = System.Windows.Input.Cursors.Hand;
            }
            else
            {
                // The allow branch sets IsHitTestVisible directly; this branch leaves hit testing
                // to ControlUtilities.HandleHitTestForTooltip.
                ControlUtilities.HandleHitTestForTooltip(this);
                UnloadHandlers();
                Cursor = System.Windows.Input.Cursors.Arrow;
            }           
        }
        #endregion

        #endregion

        #region ApplyTemplateEventHandler

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // A part of the wrong type makes these direct casts throw; a missing part leaves its
            // field null.
            this.m_root = (Grid)GetTemplateChild(RootElementName);
            this.m_background = (Shape)GetTemplateChild(BackgroundElementName);
            this.m_image = (ImageControl)GetTemplateChild(ImageElementName);
            this.m_border = (PanelControl)GetTemplateChild(BorderElementName);
            this.m_text = (Text)GetTemplateChild(TextElementName);
            this.m_wireframe = (Shape)GetTemplateChild(WireframeElementName);
            this.m_touchBorder = (Shape)GetTemplateChild(TouchBorderElementName);

            // Set round ramp button style if shape is ellipse or circle
            if (!string.IsNullOrEmpty(Shape) && (Shape.Equals("ellipse", StringComparison.OrdinalIgnoreCase) || Shape.Equals("circle", StringComparison.OrdinalIgnoreCase)))
            {
                // If the RoundRampButton resource is absent or is not a Style, the current style
                // stays.
                Style rampButtonStyle = Application.Current.Resources["RoundRampButton"] as Style;
                if (rampButtonStyle != null)
                {
                    this.Style = rampButtonStyle;
                }
            }

            // Read-only controls get the arrow cursor and no mouse handlers; the others get the
            // hand cursor and all four handlers.
            ToggleUserInteraction(!ReadOnly);
            InitializeTemplateProperties();
        }
        #endregion
        #endregion

        #region protected Methods

        private void InitializeTemplateProperties()
        {
            // A BorderStyle that was never set counts as "none", as it does for the border panel.
            m_border.BorderStyle = BorderStyle;
            // The text is inset by the bottom thickness on every side only when a border is
            // visible and the caption is not on the border. Example: Width 100, Height 40 and
            // BorderThickness.Bottom 3 give a 94 by 34 text area at left 3, top 3.
            if (null != BorderStyle && !BorderStyle.Equals("none", StringComparison.OrdinalIgnoreCase))
            {               
                if (!CaptionOnBorder)
                {
                    m_text.Width = this.Width - (2 * this.BorderThickness.Bottom);
                    m_text.Height = this.Height - (2 * this.BorderThickness.Bottom);
                    m_text.SetValue(Canvas.TopProperty, this.BorderThickness.Bottom);
                    m_text.SetValue(Canvas.LeftProperty, this.BorderThickness.Bottom);
                }
            }

            // The touch border stroke takes the top thickness, whatever the other sides are.
            m_touchBorder.StrokeThickness = this.BorderThickness.Top;
        }

        private void LoadVisuals()
        {
            // Brushes are copied once here, so later changes to BackColor or the border colors
            // show only when LoadVisuals runs again on the next load.
            base.Background = BackColor;
            m_border.BorderBrush = BorderColor;
            m_border.BorderBrushH = BorderColorH;
            m_border.BorderBrushL = BorderColorL;

            // Running with Blink false takes the control back out of BlinkTimer, so registration
            // follows the current flag.
            if (Blink)
            {
                BlinkTimer.Add(this);
            }
            else
            {
                BlinkTimer.Remove(this);
            }

            m_image.Source = ImageSettings.ImageName;
            m_image.Alignment = ImageSettings.Alignment;
            m_image.Stretch = ImageSettings.Scaled;
            m_image.Blink = ImageSettings.Blink;
            m_image.UpdateImage();

            m_text.SizeToFit = false;
            // Colors are passed as strings from Color.ToString, such as #FFFF0000 for opaque red;
            // a missing color becomes an empty string.
            m_text.ForeColor = Caption.Color != null ? Caption.Color.Color.ToString() : "";
            m_text.BackColor = Caption.BackColor != null ? Caption.BackColor.Color.ToString() : "";
            // A solid back style is used only for a caption back color that exists and is not
            // transparent.
            m_text.BackStyle = (Caption.BackColor != null && Caption.BackColor.Color != Colors.Transparent) ? "solid" : "";
            m_text.Bold = Caption.Bold;
            m_text.Italic = Caption.Italic;
            m_text.Underline = Caption.Underline;
            m_text.FontSize = Caption.FontSize;
            m_text.WordWrap = Caption.WordWrap;
            m_text.FontFamily = Caption.FontFamily;
            m_text.Blink = Caption.Blink;
            m_text.Caption = Caption.Text;
            // The text part is sized to its measured text, and HandleAlignment then places it from
            // Caption.Alignment, the text size, the control size and the border thickness.
            m_text.Width = ControlUtilities.GetTextSize(m_text.TextTextBlock).Width;
            m_text.Height = ControlUtilities.GetTextSize(m_text.TextTextBlock).Height;

           
            double top;
            double left;
            ControlUtilities.HandleAlignment(Caption.Alignment, out top, out left, ControlUtilities.GetTextSize(m_text.TextTextBlock).Height, ControlUtilities.GetTextSize(m_text.TextTextBlock).Width, this.Height, this.Width, this.BorderThickness);
            m_text.SetValue(Canvas.TopProperty, top);
            m_text.SetValue(Canvas.LeftProperty, left);
        }

        #endregion Private Methods

        #region IInteractiveObject Implementation

        /// <summary>
        /// Runs only when the last wireframe source clears; interaction returns to what ReadOnly
        /// allows and the state goes to Normal without transitions.
        /// </summary>
        private void DisableWireFrame()
        {
            ToggleUserInteraction(!this.ReadOnly);
            ChangeVisualState("Normal", false);
        }

        /// <summary>
        /// Runs on the change from no wireframe source to at least one; mouse interaction is cut
        /// off and the Disabled state is shown without transitions.
        /// </summary>
        private void EnableWireFrame()
        {
            ToggleUserInteraction(false);
            ChangeVisualState("Disabled", false);
        }

        private void SendRampValue()
        {
            // NaN means no Value has been read, so nothing is written.
            if (Double.IsNaN(this.Value))
            {
                m_displayManager.StatusBar.WriteErrorMessage(Name + ": unable to write to unassigned control", "Possible reasons why this control failed to write:\n  - this control has an unassigned tag value\n  - the value tag has not been read yet");
            }
            else
            {
                double ramp, newValue, limit;
              
                // Parsing uses the invariant culture and allows thousands separators, so "1,000.5"
                // reads as 1000.5; an unparsable or missing Limit falls back to 0 after an error
                // message.
                if (!Double.TryParse(this.Limit, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out limit))
                {
                    m_displayManager.StatusBar.WriteErrorMessage(Name + ": ramp limit is 0.  The variable limit must be a number.", null);                    
                    limit = 0;
                }

                // An unparsable or missing Ramp falls back to a step of 1 after an error message.
                if (!Double.TryParse(this.Ramp, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out ramp))
                {
                    m_displayManager.StatusBar.WriteErrorMessage(Name + ": ramp value is 1.  The variable ramp must be a positive number.", null);                    
                    ramp = 1;
                }

                // Math.Round rounds halves to even, so for an integer tag a ramp of 2.5 becomes 2
                // and a ramp of 3.5 becomes 4.
                ramp = (IsValueTagInteger ? Math.Round(ramp) : ramp);

                // Reaching the limit exactly is allowed; only going past it stops the write.
                // Example: Value 8, Ramp 2 and Limit 10 write 10; if Value has become 10, the next
                // press computes 12 > 10 and only warns.
                if (this.RampType.Equals("up", StringComparison.OrdinalIgnoreCase))
                {
                    newValue = ramp + Value;
                    if (newValue > limit)
                    {
                        m_displayManager.StatusBar.WriteWarningMessage(Name + ": limit has been reached", null);
                        return;
                    }
                }
                else
                {
                    // Downward ramps stop below the limit: Value 5, Ramp 2 and Limit 4 give 3 < 4,
                    // so nothing is written.
                    newValue = Value - ramp;
                    if (newValue < limit)
                    {
                        m_displayManager.StatusBar.WriteWarningMessage(Name + ": limit has been reached", null);
                        return;
                    }
                }

                // The request addresses this control's own Value property by its Name, and Value
                // is not changed locally; it moves only when OnValueChanged brings the tag's new
                // Value, so every press before that starts from the old Value.
                string operationInstanceID = DisplayManager.GetOperationInstanceID();

                ObservableCollection<WRI> writeList = new ObservableCollection<WRI>();
                writeList.Add(new WRI()
                {
                    ObjectReference = new OR()
                    {
                        IID = this.Name,
                        PID = "Value"
                    },
                    OperationInstanceID = operationInstanceID,
                    Value = newValue
                });
                
                try
                {
                    // A write that throws is reported on the status bar with the value formatted
                    // in the current culture, and it is not retried.
                    m_displayManager.WriteValues(m_display, writeList);
                }
                catch (Exception ex)
                {
                    m_displayManager.StatusBar.WriteErrorMessage(Name + ": failed to write input value: '" + newValue.ToString(CultureInfo.CurrentCulture) + "' due to the following exception: '" + ex.Message + "'", null);
                }
            }
        }

        /// <summary>
        /// Sets the background fill to the opacity BlinkTimer gives for the phase; before the
        /// template is applied there is no background and nothing happens.
        /// </summary>
        public void OnBlink(bool BlinkOn)
        {
            if (null != this.m_background)
            {
                this.m_background.Fill.Opacity = BlinkTimer.GetOpacity(BlinkOn);
            }
        }

        /// <summary>
        /// Each source is tracked separately, and a repeat call for a source already set returns at
        /// once. Example: enabling the connection source and then the animation source calls
        /// EnableWireFrame only on the first call.
        /// </summary>
        public void EnableWireframe(WireframeSource wireframeSource)
        {
            bool isWireframed = IsWireframed();
            if (wireframeSource == WireframeSource.ObjectConnectionWireframe)
            {
                if (m_objectWireframe == true) return;
                m_objectWireframe = true;
            }
            else if (wireframeSource == WireframeSource.ObjectAnimationWireframe)
            {
                if (m_objectAnimationWireframe == true) return;
                m_objectAnimationWireframe = true;
            }
            else if (wireframeSource == WireframeSource.GroupAnimationWireframe)
            {
                if (m_groupAnimationWireframe == true) return;
                m_groupAnimationWireframe = true;
            }

            // Change state
            if (IsWireframed() && !isWireframed)
            {
                EnableWireFrame();
            }
        }

        /// <summary>
        /// Clears one source, and the visual change happens only when the last set source clears.
        /// Example: with the connection and group flags set, disabling connection changes nothing
        /// visible, and disabling group then calls DisableWireFrame.
        /// </summary>
        public void DisableWireframe(WireframeSource wireframeSource)
        {
            // Is the object wireframed right now
            bool isWireframed = IsWireframed();
            if (!isWireframed) return;

            // Disable one of the wireframe source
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

            // If the object is not wireframed and it was previously wireframed.

            if (!IsWireframed() && isWireframed)
            {
                DisableWireFrame();
            }
        }
       
        public bool IsWireframed()
        {
            return (m_objectWireframe != false || m_objectAnimationWireframe != false || m_groupAnimationWireframe != false);
        }
        #endregion

        #region ITagStatusSubscriber
        /// <summary>
        /// Items are handled in list order; only good-quality items update properties, and property
        /// names are matched case-sensitively.
        /// </summary>
        public void OnValueChanged(List<ObraTraDataItem> dataItems)
        {
            ObraTraDataItem dataItem = null;
            for (int i = 0; i < dataItems.Count; i++)
            {
                dataItem = dataItems[i];

                if (dataItem != null && dataItem.Quality == CommonClientAPIUtilities.OPC_QUALITY_GOOD)
                {
                    // A conversion failure is swallowed, and the property keeps its previous
                    // value.
                    try
                    {
                        if (dataItem.PropertyName.Equals("Ramp"))
                        {
                            // Ramp and Limit are stored as invariant-culture text so that the
                            // invariant parse in SendRampValue reads them back; 2.5 becomes "2.5".
                            Ramp = Convert.ToString(dataItem.Value, CultureInfo.InvariantCulture);
                        }
                        else if (dataItem.PropertyName.Equals("Limit"))
                        {
                            Limit = Convert.ToString(dataItem.Value, CultureInfo.InvariantCulture);
                        }
                        else if (dataItem.PropertyName.Equals("Value"))
                        {
                            // IsValueTagInteger is true only for a boxed Int32; other integer
                            // types count as non-integer, so their ramp step is not rounded.
                            Value = Convert.ToDouble(dataItem.Value, CultureInfo.InvariantCulture);
                            IsValueTagInteger = (dataItem.Value is Int32);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                // Every item clears the connection wireframe source, even one that is null, has
                // bad quality or failed to convert.
                DisableWireframe(WireframeSource.ObjectConnectionWireframe);
            }
        }
        #endregion

        #region IMessageValueUpdateSubscriber Implementation

        public bool IsRequireConnection
        {
            get
            {
                // Always true for this control.
                return true;
            }
        }

        #endregion

        #region ITagValueUpdateSubscriber Implementations

        /// <summary>
        /// Write completion statuses are not acted on here.
        /// </summary>
        public void OnWriteComplete(List<DataItemWriteValueCompletionStatus> statusList)
        {
        }

        #endregion

        #region public API
        /// <summary>
        /// Setting it toggles hit testing, mouse handlers and the cursor at once; Loaded forces it
        /// to true when WallPaper is set.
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

                ToggleUserInteraction(!this.m_readOnly);
            }
        }

        public void OnWriteValuesComplete(List<DataItemWriteValueCompletionStatus> statusList)
        {
        }

        /// <summary>
        /// Caption updates go straight to the text part rather than to the Caption property, so
        /// LoadVisuals on a later load shows Caption.Text again; they use m_text, which exists only
        /// after the template is applied.
        /// </summary>
        public void OnValueChanged(string strPropertyName, string strNewValue)
        {
            if (string.Compare(strPropertyName, CAPTION_PROPERTY, StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                m_text.Caption = strNewValue;
            }
            else if (string.Compare(strPropertyName, TOOLTIP_PROPERTY, StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                // The ToolTip is created and attached once, and later updates only replace its
                // content.
                if (ToolTip == null)
                {
                    ToolTip = new ToolTip();

                    ToolTipService.SetToolTip(this, ToolTip);
                }
                ToolTip.Content = strNewValue;
            }
        }
        
        #endregion

    }
}
