/*
 * Shows one of several configured appearances, picked by a live tag value, on a templated control
 * made of a canvas, a border panel, an image, a text element and a wireframe rectangle. Per-state
 * settings come in as delimited strings, and when the template is applied they are split into
 * arrays indexed by state. Index 0 is the initial and unknown-value look, and the configured state
 * values map to indices 1 and up. Tag updates are turned into an int, looked up, and the
 * appearance is reapplied only when the state index changes. Three wireframe flags, set and
 * cleared by connection quality and animation sources, hide the content behind an outline, and
 * per-state captions are fetched from the string manager and may arrive later through the string
 * OnValueChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Globalization;
using ObraTra.Client.Framework;
using ObraTra.Client.API;

namespace ObraTra.Client.Controls
{
    /// <summary>
    /// OnApplyTemplate casts each named part directly, so a missing part leaves its field null
    /// while a part of another type throws InvalidCastException.
    /// </summary>
    [TemplatePart(Name = "TextElement", Type = typeof(Text))]
    [TemplatePart(Name = "RootElement", Type = typeof(Canvas))]
    [TemplatePart(Name = "BorderElement", Type = typeof(PanelControl))]
    [TemplatePart(Name = "WireframeElement", Type = typeof(Rectangle))]
    [TemplatePart(Name = "ImageElement", Type = typeof(ImageControl))]
    public class MultiStateIndicatorControl : Control, IBlinkable, ITagValueUpdateSubscriber, IWireframe, IStringValueUpdateMultiStateSubscriber
    {
        /// <summary>
        /// Unlike the plain-field settings further down, this is a registered dependency property
        /// with no metadata, so it reads false until set.
        /// </summary>
        public bool WallPaper 
        {
            get { return (bool)GetValue(WallPaperProperty); }
            set { SetValue(WallPaperProperty, value); }
        }
        public static readonly DependencyProperty WallPaperProperty = DependencyProperty.Register(
            "WallPaper", typeof(bool), typeof(MultiStateIndicatorControl), null);

        /// <summary>
        /// Property name put into each caption string request; it is also the only name the string
        /// OnValueChanged accepts, compared without regard to case.
        /// </summary>
        private const string CAPTION_PROPERTY = "Caption";

        private Canvas m_rootElement;
        private PanelControl m_borderElement;
        private ImageControl m_imageElement;
        private Text m_textElement;
        private Rectangle m_wireframeElement;

        /// <summary>
        /// Maps a configured state value to its state index, which counts from 1.
        /// </summary>
        private Dictionary<int, int> m_stateIndexLookup;
        /// <summary>
        /// Set once index 0 is shown for an unknown value, so further unknown values in a row do
        /// nothing; a known value clears it.
        /// </summary>
        private bool m_InErrorState;
        /// <summary>
        /// Index whose appearance is currently applied; it starts at 0, matching the
        /// SetStateIndexProperties(0, true) call in OnApplyTemplate.
        /// </summary>
        private int m_currentStateIndex;

        private bool m_BorderNeeded;
        private bool m_BackStyleSolid;
        private bool m_captionOnBorder;
        private bool m_IsValueTriggerType;

        /// <summary>
        /// All arrays below are indexed by state index except this one, whose position k holds the
        /// value of state k + 1.
        /// </summary>
        private string[] m_StateValueArray;
        private string[] m_BackColorArray;
        private string[] m_CaptionArray;
        private string[] m_CaptionBackColorArray;
        private string[] m_CaptionForeColorArray;
        private string[] m_BorderColorArray;
        private string[] m_BorderColorLArray;
        private string[] m_BorderColorHArray;
        private string[] m_BoldArray;
        private string[] m_ItalicArray;
        private string[] m_UnderlineArray;
        private string[] m_FontFamilyArray;
        private string[] m_FontSizeArray;
        private string[] m_WordWrapArray;
        private string[] m_CaptionAlignmentArray;
        private string[] m_ImageNameArray;
        private string[] m_ImageStretchArray;
        private string[] m_ImageBlinkArray;
        private string[] m_CaptionBlinkArray;
        private string[] m_BlinkArray;
        private string[] m_ImageAlignmentArray;

        /// <summary>
        /// One flag per wireframe source; the control is wireframed while any of them is set.
        /// </summary>
        private bool m_objectWireframe;
        private bool m_objectAnimationWireframe;
        private bool m_groupAnimationWireframe;

        /// <summary>
        /// Cached by GetParentDisplay once a display is found.
        /// </summary>
        private Display m_parentDisplay;

        private int m_numberOfStates;
        private string m_captionOnBorderSetting;
        private string m_triggerType;
        private double m_borderWidth;
        private string m_borderStyle;
        private string m_backStyle;
        private string m_stateValues;
        private string m_blinks;
        private string m_captionBlinks;
        private string m_captions;
        private string m_captionBackColors;
        private string m_captionForeColors;
        private string m_backColors;
        private string m_borderColors;
        private string m_borderColorLs;
        private string m_borderColorHs;
        private string m_bolds;
        private string m_italics;
        private string m_underlines;
        private string m_fontFamilys;
        private string m_fontSizes;
        private string m_wordWraps;
        private string m_captionAlignments;
        private string m_imageStretches;
        private string m_imageBlinks;
        private string m_imageAlignments;
        private string m_imageNames;
      
        public MultiStateIndicatorControl()
        {
            // Lets the platform find the default template for this type.
            DefaultStyleKey = typeof(MultiStateIndicatorControl);

            m_stateIndexLookup = new Dictionary<int, int>();

            // Forcing ApplyTemplate on Loaded makes sure OnApplyTemplate, which does all setup,
            // has run once the control is loaded.
            Loaded += new RoutedEventHandler(MultiStateIndicatorControl_Loaded);
        }

        void MultiStateIndicatorControl_Loaded(object sender, RoutedEventArgs e)
        {
            ApplyTemplate();
        }

        /// <summary>
        /// Order matters: the parts must be fetched and both InitializeStateArrays and
        /// InitializeTemplateProperties must run before SetStateIndexProperties, which reads the
        /// arrays and the m_BackStyleSolid and m_BorderNeeded flags.
        /// </summary>
        public override void OnApplyTemplate()
        {
            m_rootElement = (Canvas)GetTemplateChild("RootElement");
            m_borderElement = (PanelControl)GetTemplateChild("BorderElement");
            m_imageElement = (ImageControl)GetTemplateChild("ImageElement");
            m_textElement = (Text)GetTemplateChild("TextElement");
            m_wireframeElement = (Rectangle)GetTemplateChild("WireframeElement");

            base.OnApplyTemplate();

            BorderThickness = new Thickness(BorderWidth);

            InitializeStateArrays();

            InitializeTemplateProperties();

            SetStateIndexProperties(0, true);

            // EnableWireframe skips WireframeControl while m_rootElement is null, so flags set
            // before the template existed are applied here; the connection flag then enabled keeps
            // the control wireframed until a good-quality tag value arrives.
            if(IsWireframed())
            {
                WireframeControl();
            }

            // Enable the parent display of this control as a wireframing source
            EnableWireframe(WireframeSource.ObjectConnectionWireframe);
        }

        /// <summary>
        /// Every list property must be non-null here, since each is split without a null check.
        /// </summary>
        private void InitializeStateArrays()
        {
            // Position k (counting from 1) in StateValues becomes state index k. With "10,,30", 10
            // maps to 1 and 30 maps to 3; an empty, non-numeric or out-of-range entry still uses
            // up an index but adds no lookup entry.
            m_StateValueArray = StateValues.Split(',');

            int actualStateIndex = 0;
            foreach (string val in m_StateValueArray)
            {
                actualStateIndex++;

                if (false == String.IsNullOrEmpty(val))
                {
                    try
                    {
                        int newStateValue = Convert.ToInt32(val, System.Globalization.NumberFormatInfo.InvariantInfo);
                        // Add needs each value to appear once; a repeated value raises
                        // ArgumentException, which is not among the exceptions caught here.
                        m_stateIndexLookup.Add(newStateValue, actualStateIndex);
                    }
                    catch (FormatException) { }
                    catch (OverflowException) { }
                }
            }

            // These lists are indexed directly by state index, so entry 0 belongs to state 0 and
            // each needs NumberOfStates + 1 entries for every state to be read.
            m_BackColorArray = BackColors.Split(',');
            // Captions are split on backticks rather than commas, so a comma inside a caption
            // stays part of that caption.
            m_CaptionArray = Captions.Split('`');
            m_CaptionBackColorArray = CaptionBackColors.Split(',');
            m_CaptionForeColorArray = CaptionForeColors.Split(',');
            m_BorderColorArray = BorderColors.Split(',');
            m_BorderColorLArray = BorderColorLs.Split(',');
            m_BorderColorHArray = BorderColorHs.Split(',');
            m_BoldArray = Bolds.Split(',');
            m_ItalicArray = Italics.Split(',');
            m_UnderlineArray = Underlines.Split(',');
            m_FontFamilyArray = FontFamilys.Split(',');
            m_FontSizeArray = FontSizes.Split(',');
            m_WordWrapArray = WordWraps.Split(',');
            m_CaptionAlignmentArray = CaptionAlignments.Split(',');
            m_ImageAlignmentArray = ImageAlignments.Split(',');
            m_ImageStretchArray = ImageStretches.Split(',');
            m_ImageBlinkArray = ImageBlinks.Split(',');
            m_CaptionBlinkArray = CaptionBlinks.Split(',');
            m_BlinkArray = Blinks.Split(',');
            m_ImageNameArray = ImageNames.Split(',');
        }

        /// <summary>
        /// Applies the appearance settings of the given state
        /// to the template elements of the control.
        /// </summary>
        /// <param name="stateIndex"></param>
        private void SetStateIndexProperties(int stateIndex, bool bSubscribeForEmbeddedVariableUpdates)
        {
            // Accepts indices 0 through NumberOfStates; with NumberOfStates 3, indices 0–3 are
            // applied and larger ones are ignored without any change.
            if (stateIndex < (NumberOfStates + 1))
            {
                if(bSubscribeForEmbeddedVariableUpdates)
                {
                    // Subscribing before the text is set lets a caption that comes back at once be
                    // stored in m_CaptionArray before the caption is read further down.
                    SubscribeForEmbeddedVariableUpdates(stateIndex);
                }

                // While wireframed, the background and blink registration are left alone;
                // HandleAppearing gives the background back when the wireframe is removed.
                bool isNotWireframed = (!IsWireframed());

                if (m_rootElement != null && isNotWireframed)
                {
                    if (m_BackStyleSolid)
                    {
                        m_rootElement.Background = ControlUtilities.GetSolidColorBrush(m_BackColorArray[stateIndex]);
                    }

                    // A non-empty blink entry registers the control with BlinkTimer, which then
                    // drives OnBlink; an empty one unregisters it.
                    if (!String.IsNullOrEmpty(m_BlinkArray[stateIndex]))
                    {
                        BlinkTimer.Add(this);
                    }
                    else
                    {
                        BlinkTimer.Remove(this);
                    }
                }

                if (m_borderElement != null)
                {
                    if (m_BorderNeeded)
                    {
                        // An empty border color falls back to the state's back color.
                        if (String.IsNullOrEmpty(m_BorderColorArray[stateIndex]))
                        {
                            m_borderElement.BorderBrush = ControlUtilities.GetSolidColorBrush(m_BackColorArray[stateIndex]);
                        }
                        else
                        {
                            m_borderElement.BorderBrush = ControlUtilities.GetSolidColorBrush(m_BorderColorArray[stateIndex]);
                        }
                        m_borderElement.BorderBrushL = ControlUtilities.GetSolidColorBrush(m_BorderColorLArray[stateIndex]);
                        m_borderElement.BorderBrushH = ControlUtilities.GetSolidColorBrush(m_BorderColorHArray[stateIndex]);
                    }
                }

                if (m_imageElement != null)
                {
                    m_imageElement.Source = m_ImageNameArray[stateIndex];
                    m_imageElement.Alignment = m_ImageAlignmentArray[stateIndex];
                    // For these per-state flags any non-empty entry counts as on and an empty one
                    // as off; the same holds for the text flags below.
                    m_imageElement.Stretch = !String.IsNullOrEmpty(m_ImageStretchArray[stateIndex]);
                    m_imageElement.Blink = !String.IsNullOrEmpty(m_ImageBlinkArray[stateIndex]);
                    m_imageElement.UpdateImage();
                }

                if (m_textElement != null)
                {
                    // When the state's caption is empty, only Caption is set, so the text keeps
                    // the colors and font of the state shown before.
                    if (!String.IsNullOrEmpty(m_CaptionArray[stateIndex]) )
                    {
                        m_textElement.ForeColor = m_CaptionForeColorArray[stateIndex];
                        // The caption gets its own solid background only when a caption back color
                        // is given; otherwise it is transparent.
                        if (!String.IsNullOrEmpty(m_CaptionBackColorArray[stateIndex]))
                        {
                            m_textElement.BackStyle = "solid";
                            m_textElement.BackColor = m_CaptionBackColorArray[stateIndex];
                        }
                        else
                        {
                            m_textElement.BackStyle = "transparent";
                        }

                        m_textElement.Bold = !String.IsNullOrEmpty(m_BoldArray[stateIndex]);
                        m_textElement.Italic = !String.IsNullOrEmpty(m_ItalicArray[stateIndex]);
                        m_textElement.Underline = !String.IsNullOrEmpty(m_UnderlineArray[stateIndex]);
                        // Parsed with the invariant culture, so "10.5" is read the same on every
                        // locale.
                        m_textElement.FontSize = Convert.ToDouble(m_FontSizeArray[stateIndex], System.Globalization.NumberFormatInfo.InvariantInfo);

                        m_textElement.WordWrap = !String.IsNullOrEmpty(m_WordWrapArray[stateIndex]);
                        m_textElement.Alignment = m_CaptionAlignmentArray[stateIndex];
                        m_textElement.FontFamily = new FontFamily(m_FontFamilyArray[stateIndex]);
                        m_textElement.Blink = !String.IsNullOrEmpty(m_CaptionBlinkArray[stateIndex]);
                        m_textElement.Caption = m_CaptionArray[stateIndex];
                    }
                    else
                    {
                        m_textElement.Caption = m_CaptionArray[stateIndex];
                    }
                }
            }
        }

        /// <summary>
        /// Requests the caption of the given state from the string manager for this control's
        /// display; with no display manager, string manager or parent display it returns without a
        /// request, and the caption stays as split from Captions.
        /// </summary>
        private void SubscribeForEmbeddedVariableUpdates(int stateIndex)
        {
            // Optimization to return string database imediataly
            DisplayManager displayManager = DisplayManager.Current;
            if( null == displayManager)
            {
                return;
            }

            StringManager stringManager = displayManager.StringManager;
            if( null == stringManager)
            {
                return;
            }

            Display parentDisplay = GetParentDisplay(displayManager);
            if( null != parentDisplay )
            {
                // A one-element request filled from this control's Name, CAPTION_PROPERTY and the
                // state index.
                ObraTra.Client.Framework.ObraTraStringService.SID[] embeddedSID = new ObraTra.Client.Framework.ObraTraStringService.SID[1];
                embeddedSID[0] = new ObraTra.Client.Framework.ObraTraStringService.SID();
                embeddedSID[0].IsMulti = true;
                embeddedSID[0].ON = this.Name;
                embeddedSID[0].PN = CAPTION_PROPERTY;
                embeddedSID[0].S = stateIndex;

                StringManager.RequestDeferredStringStatus[] status = null;
                String[] strings = null;

                // Strings that are already available come back as InitialStringReturned and are
                // applied at once through the string-update handler. Any others are expected to
                // arrive later through the same handler.
                stringManager.RequestDeferredStrings(displayManager.CurrentLanguageID, parentDisplay, embeddedSID, out status, out strings);
                if( null != status && null != strings)
                {
                    // status and strings line up by position with the entries of embeddedSID.
                    for( int item = 0; item < status.Length; item++)
                    {
                        if( status[item] == StringManager.RequestDeferredStringStatus.InitialStringReturned)
                        {
                            OnValueChanged(embeddedSID[item].PN, embeddedSID[item].S, strings[item]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns the string settings into flags and sizes the parts. The comparisons are ordinal
        /// and case-sensitive, so "Solid" or "True" leave the flags off.
        /// </summary>
        private void InitializeTemplateProperties()
        {
            if (BorderStyle != null)
            {
                if (!BorderStyle.Equals("none", StringComparison.Ordinal))
                {
                    m_BorderNeeded = true;
                }
            }
            else
            {
                // A null BorderStyle becomes "none", so later reads see a value and no border is
                // drawn.
                BorderStyle = "none";
            }

            if (BackStyle != null)
            {
                if (BackStyle.Equals("solid", StringComparison.Ordinal))
                {
                    m_BackStyleSolid = true;
                }
            }
            else
            {
                BackStyle = "transparent";
            }

            if (CaptionOnBorder != null)
            {
                if (CaptionOnBorder.Equals("true", StringComparison.Ordinal))
                {
                    m_captionOnBorder = true;
                }
            }

            if (TriggerType != null)
            {
                if (TriggerType.Equals("value", StringComparison.Ordinal))
                {
                    m_IsValueTriggerType = true;
                }
            }

            if( m_rootElement != null )
            {
                if( !m_BackStyleSolid )
                {
                    // Make it transparent
                    SolidColorBrush scb = m_rootElement.Background as SolidColorBrush;
                    if( scb != null )
                    {
                        // The existing background brush has its color changed in place rather than
                        // being replaced.
                        scb.Color = Colors.Transparent;
                    }
                }
            }

            if (m_textElement != null)
            {
                m_textElement.SizeToFit = false;
            }

            if (m_borderElement != null)
            {
                if (m_BorderNeeded)
                {
                    m_borderElement.BorderThickness = new Thickness(BorderWidth);
                    m_borderElement.BorderStyle = BorderStyle;
                }

                // The root canvas is sized only inside this block, so it keeps its template size
                // when there is no border part.
                m_rootElement.Width = Width;
                m_rootElement.Height = Height;

                if (m_wireframeElement != null)
                {
                    m_wireframeElement.Width = Width;
                    m_wireframeElement.Height = Height;
                }
            }

            if (m_textElement != null)
            {
                // A caption drawn on the border covers the whole control; otherwise it is inset by
                // the border width on each side, e.g. Width 100 and BorderWidth 3 give a 94-wide
                // text placed at left 3.
                if (!m_BorderNeeded || m_captionOnBorder)
                {
                    m_textElement.Width = Width;
                    m_textElement.Height = Height;
                    m_textElement.SetValue(Canvas.TopProperty, 0.0);
                    m_textElement.SetValue(Canvas.LeftProperty, 0.0);
                }
                else
                {
                    m_textElement.Width = Width - 2 * BorderWidth;
                    m_textElement.Height = Height - 2 * BorderWidth;
                    m_textElement.SetValue(Canvas.TopProperty, BorderWidth);
                    m_textElement.SetValue(Canvas.LeftProperty, BorderWidth);
                }
            }

            if (m_borderElement != null)
            {
                if (m_BorderNeeded)
                {
                    m_borderElement.Width = Width;
                    m_borderElement.Height = Height;
                }
            }
        }

        /// <summary>
        /// Undoes WireframeControl. It shows the text, shows the image only when it has a source,
        /// and shows the border only when one is configured. It then sets the background again from
        /// the current state, since WireframeControl made the old brush transparent.
        /// </summary>
        private void HandleAppearing()
        {
            if (m_rootElement == null)
            {
                return;
            }

            if (m_textElement != null)
            {
                m_textElement.Visibility = Visibility.Visible;
            }

            if (m_imageElement != null && m_imageElement.Source != null)
            {
                m_imageElement.Visibility = Visibility.Visible;
                m_imageElement.UpdateImage();
            }

            if (m_borderElement != null)
            {
                if (!m_BorderNeeded)
                {
                    m_borderElement.Visibility = Visibility.Collapsed;
                }
                else
                {
                    m_borderElement.Visibility = Visibility.Visible;
                }
            }

            if (m_BackStyleSolid)
            {
                m_rootElement.Background = ControlUtilities.GetSolidColorBrush(m_BackColorArray[m_currentStateIndex]);
            }
        }

        /// <summary>
        /// Update the caption and colors of the control based on the newStateValue
        /// </summary>
        /// <param name="newStateValue"></param>
        private void ChangeState(int newStateValue)
        {
            // An unknown value leads to the error state; a known one leaves the error state and
            // shows its index.
            int stateIndex;
            bool foundState = m_stateIndexLookup.TryGetValue(newStateValue, out stateIndex);

            if (foundState)
            {
                // Clearing the flag lets the next unknown value show the error state again.
                m_InErrorState = false;
                ShowStateIndex(stateIndex);
            }
            else
            {
                ShowErrorState();
            }
        }

        private void ShowErrorState()
        {
            // Only the first unknown value in a row reapplies index 0.
            if (!m_InErrorState)
            {
                m_InErrorState = true;
                ShowStateIndex(0);
            }
        }

        private void ShowStateIndex(int stateIndex)
        {
            // The same index never reapplies; showing the error state while index 0 is already
            // current, as right after template setup, changes nothing.
            if (stateIndex != m_currentStateIndex)
            {
                SetStateIndexProperties(stateIndex, true);
                // The current index is updated only after the apply, so a caption returned during
                // the subscription is stored without a second apply and then shown by that same
                // apply.
                m_currentStateIndex = stateIndex;
            }
        }

        /// <summary>
        /// Clears one source's flag and restores the content only when this leaves no flag set.
        /// </summary>
        public void DisableWireframe(WireframeSource wireframeSource)
        {
            bool wasWireframed = IsWireframed();

            // With no flag set there is nothing to clear or restore.
            if (!wasWireframed)
            {
                // Already not wireframed
                return;
            }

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

            bool isWireframed  = IsWireframed();

            // With connection and group-animation flags both set, clearing the connection flag
            // leaves the control wireframed, because the group-animation flag is still set.
            if (m_rootElement != null && false == isWireframed && wasWireframed)
            {
                m_wireframeElement.Visibility = Visibility.Collapsed;
                HandleAppearing();
            }
        }

        /// <summary>
        /// Sets one source's flag and hides the content only when this is the first flag set.
        /// </summary>
        public void EnableWireframe(WireframeSource wireframeSource)
        {
            bool wasWireframed = IsWireframed();

            if (wireframeSource == WireframeSource.ObjectConnectionWireframe)
            {
                if (m_objectWireframe)
                {
                    // Already wireframed
                    return;
                }

                m_objectWireframe = true;
            }
            else if (wireframeSource == WireframeSource.ObjectAnimationWireframe)
            {
                if (m_objectAnimationWireframe)
                {
                    // Already wireframed
                    return;
                }

                m_objectAnimationWireframe = true;
            }
            else if (wireframeSource == WireframeSource.GroupAnimationWireframe)
            {
                if (m_groupAnimationWireframe)
                {
                    // Already wireframed
                    return;
                }

                m_groupAnimationWireframe = true;
            }

            bool isWireframed = IsWireframed();

            // Before the template exists only the flag is stored; OnApplyTemplate applies the
            // wireframe later.
            if (m_rootElement != null && isWireframed && false == wasWireframed)
            {
                WireframeControl();
            }

        }

        /// <summary>
        /// Shows the outline rectangle and hides the text, border and image; a solid background is
        /// made transparent in place.
        /// </summary>
        private void WireframeControl()
        {
            if( m_rootElement != null)
            {
                m_wireframeElement.Visibility = Visibility.Visible;

                // The template's stroke is kept when it has one; otherwise black is used.
                if (m_wireframeElement.Stroke == null)
                {
                    m_wireframeElement.Stroke = new SolidColorBrush(Colors.Black);
                }

                m_textElement.Visibility = Visibility.Collapsed;
                m_borderElement.Visibility = Visibility.Collapsed;
                m_imageElement.Visibility = Visibility.Collapsed;

                // Hide the background color
                if (m_BackStyleSolid)
                {
                    SolidColorBrush scb = m_rootElement.Background as SolidColorBrush;
                    if (scb != null)
                    {
                        scb.Color = Colors.Transparent;
                    }
                }
            }
        }

        public bool IsWireframed()
        {
            return m_objectWireframe || m_objectAnimationWireframe || m_groupAnimationWireframe;
        }

        /// <summary>
        /// Handles tag updates. Good quality with a non-null value clears the connection wireframe
        /// before parsing, so a failed parse can set it again. Anything else leaves the control
        /// wireframed.
        /// </summary>
        public void OnValueChanged(List<ObraTraDataItem> dataItems)
        {
            ObraTraDataItem dataItem = CommonClientAPIUtilities.GetDataItemForDefaultProperty(dataItems);
            int intValue = 0;
            if (dataItem != null && dataItem.Quality == CommonClientAPIUtilities.OPC_QUALITY_GOOD && dataItem.Value != null)
            {
                DisableWireframe(WireframeSource.ObjectConnectionWireframe);

                try
                {
                    // Booleans become 0 or 1 and go straight to the lookup, without the
                    // trigger-type check below.
                    if (dataItem.Value is bool)
                    {
                        intValue = 0;
                        if ((bool)dataItem.Value)
                        {
                            intValue = 1;
                        }
                    }
                    else
                    {
                        string sValue = dataItem.Value.ToString();
                        // Parsed with the current culture, the same culture ToString used to
                        // format the value. Math.Round rounds halves to even: 3.6 becomes 4, 2.5
                        // becomes 2 and 3.5 becomes 4.
                        double newStateValue = Double.Parse(sValue, NumberFormatInfo.CurrentInfo);
                        intValue = Convert.ToInt32(Math.Round(newStateValue));

                        // Unless TriggerType is exactly "value", only int values are accepted, so
                        // a double such as 4.0 shows the error state; an accepted int goes through
                        // LeastSignificantBit and the result is looked up like any state value.
                        if (!m_IsValueTriggerType)
                        {
                            if (!(dataItem.Value is int))
                            {
                                // Data type mismatch
                                ShowErrorState();
                                return;
                            }

                            // The value will be the same as (2 to the power of (the index - 1))
                            intValue = ControlUtilities.LeastSignificantBit(intValue);
                        }
                    }

                    ChangeState(intValue);
                }
                catch (Exception)
                {
                    EnableWireframe(WireframeSource.ObjectConnectionWireframe);
                }
            }
            else
            {
                EnableWireframe(WireframeSource.ObjectConnectionWireframe);
            }

        }

        #region ITagValueUpdateSubscriber Members

        /// <summary>
        /// Always true.
        /// </summary>
        public bool IsRequireConnection
        {
            get { return true; }
        }

        #endregion

        #region IStringValueUpdateSubscriber Members

        /// <summary>
        /// Receives caption strings, both those returned at once by
        /// SubscribeForEmbeddedVariableUpdates and those delivered later; other property names and
        /// states outside 0 through NumberOfStates are ignored.
        /// </summary>
        public void OnValueChanged(String strPropertyName, long nState, String strNewValue)
        {
            if (0 != String.Compare(strPropertyName, CAPTION_PROPERTY, StringComparison.InvariantCultureIgnoreCase))
            {
                return;
            }

            if (nState < 0 || nState > NumberOfStates)
            {
                return;
            }

            // A caption that arrives before InitializeStateArrays has run is not stored.
            if (m_CaptionArray != null)
            {
                m_CaptionArray[nState] = strNewValue;
            }

            if (nState == m_currentStateIndex)
            {
                // false stops the reapply from requesting the caption again, since that request
                // can call back into this method for the same state.
                SetStateIndexProperties((int)nState, false);
            }
        }

        /// <summary>
        /// Get the parent display that this control belongs to
        /// It should be cached, so it does not need to run every time
        /// </summary>
        /// <param name="displayManager"></param>
        /// <returns></returns>
        private Display GetParentDisplay(DisplayManager displayManager)
        {
            if (m_parentDisplay != null)
            {
                return m_parentDisplay;
            }

            // A null result is not cached, so the lookup runs again on the next call.
            m_parentDisplay = displayManager.GetDisplayByChild(this);
            return m_parentDisplay;
        }

        #endregion

        #region Dependency Property Definitions 

        /// <summary>
        /// These CLR wrappers store their values in plain fields; the display's XAML reaches these
        /// setters because no dependency property of the same name is registered (WPF would set
        /// such a property past the wrapper).
        /// </summary>
        public int NumberOfStates
        {
            // Highest state index; the per-state lists need NumberOfStates + 1 entries because
            // index 0 is the initial and error look.
            get { return m_numberOfStates; }
            set { m_numberOfStates = value; }
        }

        public string CaptionOnBorder
        {
            get { return m_captionOnBorderSetting; }
            set { m_captionOnBorderSetting = value; }
        }

        public string TriggerType
        {
            // Only the exact text "value" selects value mode; any other text, or null, requires
            // int values and passes them through LeastSignificantBit.
            get { return m_triggerType; }
            set { m_triggerType = value; }
        }

        public double BorderWidth
        {
            get { return m_borderWidth; }
            set { m_borderWidth = value; }
        }

        public string BorderStyle
        {
            get { return m_borderStyle; }
            set { m_borderStyle = value; }
        }

        public string BackStyle
        {
            get { return m_backStyle; }
            set { m_backStyle = value; }
        }

        public string StateValues
        {
            // Comma-separated integers; the k-th entry, counting from 1, is the value that selects
            // state k.
            get { return m_stateValues; }
            set { m_stateValues = value; }
        }

        public string Blinks
        {
            // A non-empty entry makes that state's background blink.
            get { return m_blinks; }
            set { m_blinks = value; }
        }

        public string CaptionBlinks
        {
            get { return m_captionBlinks;}
            set { m_captionBlinks = value;}
        }

        public string Captions
        {
            // Backtick-separated, unlike the other lists, and entries can be replaced at run time
            // by the string OnValueChanged.
            get { return m_captions; }
            set { m_captions = value; }
        }

        public string CaptionBackColors
        {
            get { return m_captionBackColors; }
            set { m_captionBackColors = value; }
        }

        public string CaptionForeColors
        {
            get { return m_captionForeColors; }
            set { m_captionForeColors = value; }
        }

        public string BackColors
        {
            get { return m_backColors; }
            set { m_backColors = value; }
        }

        public string BorderColors
        {
            get { return m_borderColors; }
            set { m_borderColors = value; }
        }

        public string BorderColorLs
        {
            get { return m_borderColorLs; }
            set { m_borderColorLs = value; }
        }

        public string BorderColorHs
        {
            get { return m_borderColorHs; }
            set { m_borderColorHs = value; }
        }

        public string Bolds
        {
            get { return m_bolds; }
            set { m_bolds = value; }
        }

        public string Italics
        {
            get { return m_italics; }
            set { m_italics = value; }
        }

        public string Underlines
        {
            get { return m_underlines; }
            set { m_underlines = value; }
        }

        public string FontFamilys
        {
            get { return m_fontFamilys; }
            set { m_fontFamilys = value; }
        }

        public string FontSizes
        {
            get { return m_fontSizes; }
            set { m_fontSizes = value; }
        }

        public string WordWraps
        {
            get { return m_wordWraps; }
            set { m_wordWraps = value; }
        }

        public string CaptionAlignments
        {
            get { return m_captionAlignments; }
            set { m_captionAlignments = value; }
        }

        public string ImageStretches
        {
            get { return m_imageStretches; }
            set { m_imageStretches = value; }
        }

        public string ImageBlinks
        {
            get { return m_imageBlinks; }
            set { m_imageBlinks = value; }
        }

        public string ImageAlignments
        {
            get { return m_imageAlignments; }
            set { m_imageAlignments = value; }
        }

        public string ImageNames
        {
            get { return m_imageNames; }
            set { m_imageNames = value; }
        }


        #endregion

        #region IBlinkable Members

        /// <summary>
        /// Called by BlinkTimer while this control is registered; only the root background's
        /// opacity changes here, as the text and image get their own Blink settings in
        /// SetStateIndexProperties.
        /// </summary>
        public void OnBlink(bool BlinkOn)
        {
            if (m_rootElement != null && null != m_rootElement.Background)
            {
                m_rootElement.Background.Opacity = BlinkTimer.GetOpacity(BlinkOn);
            }
        }


        #endregion
    }
}
