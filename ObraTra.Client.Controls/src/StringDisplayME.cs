/*
 * Shows one string value from a tag connection inside a templated WPF control, drawing it in a
 * text part framed by an optional border on a canvas background. OnApplyTemplate fetches the named
 * parts, copies the plain scripting properties onto them, lays them out, then draws whatever value
 * is already held. New values arrive through OnValueChanged or the DisplayValue setter, and both
 * end in UpdateDisplay, which either shows the text or falls back to a black wireframe outline.
 * Three independent flags record which sources asked for the wireframe. The visuals change only
 * when the set of raised flags goes from empty to non-empty or back, and leaving wireframe reruns
 * HandleAppearing to restore the normal layout.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using ObraTra.Client.API;
using ObraTra.Client.Framework;

namespace ObraTra.Client.Controls
{
    /// <summary>
    /// These part names are the ones OnApplyTemplate fetches; its explicit casts throw if the
    /// template supplies a part of another type, while a missing part just leaves the matching
    /// field null.
    /// </summary>
    [TemplatePart(Name = "WireframeElement", Type = typeof(Rectangle))]
    [TemplatePart(Name = "RootElement", Type = typeof(Canvas))]
    [TemplatePart(Name = "BorderElement", Type = typeof(PanelControl))]
    [TemplatePart(Name = "TextElement", Type = typeof(Text))]
    public class StringDisplayME : Control, IWireframe, IDisposable, ITagValueUpdateSubscriber
    {

            #region Dependency Properties containing the Property Values

            /// <summary>
            /// The CLR properties below keep their values in plain fields; the display's XAML
            /// reaches these setters because no dependency property of the same name is registered
            /// (WPF would set such a property past the wrapper).
            /// </summary>
            #endregion Dependency Properties contain the Property Values

            #region private members

            private string m_DisplayValue;
            /// <summary>
            /// Template parts, assigned in OnApplyTemplate; they stay null until the template is
            /// applied, so earlier property assignments only store values and draw nothing.
            /// </summary>
            private Canvas m_rootElement;
            private PanelControl m_borderElement;
            private Text m_textElement;
            private Rectangle m_wireframeElement;
            /// <summary>
            /// Wireframe request flags, one per WireframeSource; the control counts as wireframed
            /// while any of them is true.
            /// </summary>
            bool m_objectWireframe;
            bool m_objectAnimationWireframe;
            bool m_groupAnimationWireframe;
            /// <summary>
            /// Set when the template is applied with a non-empty value already present and
            /// ConnectionName exactly "Value"; it stops OnValueChanged from replacing that text
            /// with padding when a bad or missing value arrives.
            /// </summary>
            bool m_bIsInitializedWithStaticText;
            /// <summary>
            /// Guards Dispose so the text part is disposed at most once.
            /// </summary>
            private bool m_Disposed;
            #endregion

            #region scripting interface
            /// <summary>
            /// Backing fields for the scripting properties below; assigning them does not redraw,
            /// and they take effect when the template is applied or, for a few of them, when
            /// HandleAppearing or OnValueChanged runs.
            /// </summary>
            private string connectionName;
            private string foreColor;
            private string backColor;
            private string borderColor;
            private string borderColorL;
            private string borderColorH;
            private double borderWidth;
            private string borderStyle;
            private string backStyle;
            private bool bold;
            private bool italic;
            private bool underline;
            private bool strikethrough;
            private string patternColor;
            private string patternStyle;
            private string alignment;
            private bool blink;
            private bool wallpaper;
            /// <summary>
            /// Nullable so IsRequireConnection can fill it on first read.
            /// </summary>
            private bool? m_IsRequireConnection;

            #endregion scripting interface

            public StringDisplayME()
            {
                // Makes WPF look up the default style, and with it the template holding the parts
                // named above, by this exact type.
                DefaultStyleKey = typeof(StringDisplayME);
            }

            /// <summary>
            /// Called when the application code applies a Template for this String Display.
            /// </summary>
            public override void OnApplyTemplate()
            {
                base.OnApplyTemplate();

                // Set the memeber variables to the Template Parts Controls        
                m_rootElement = (Canvas)GetTemplateChild("RootElement");
                m_textElement = (Text)GetTemplateChild("TextElement");
                m_borderElement = (PanelControl)GetTemplateChild("BorderElement");
                m_wireframeElement = (Rectangle)GetTemplateChild("WireframeElement");

                // Update member properties of the Template Parts based on the properties specified in the Attribute file.
                UpdateTemplateProperties();

                // Update the location and the boarders of the String Display
                HandleAppearing();

                // Static text counts only when a value was set before the template arrived; an
                // empty string is treated like no value.
                if (!String.IsNullOrEmpty(m_DisplayValue))
                {
                    // Ordinal compare, so the connection name must match "Value" including case.
                    if (String.CompareOrdinal(ConnectionName, "Value") == 0)
                        m_bIsInitializedWithStaticText = true;
                }
                // Draws a value set before the parts existed, since the setter could not reach the
                // text part at that time.
                UpdateDisplay();
            }

            /// <summary>
            /// Initializes the members of the String Display to the properties specified in the Attribute file.
            /// </summary>
            private void UpdateTemplateProperties()
            {
                #region RootElement - The border between the Panel and the Display Text

                // Background defaults are filled in only when the root part exists;
                // HandleAppearing relies on BackStyle being non-null, which holds because it also
                // returns early when the root part is missing.
                if (m_rootElement != null)
                {
                    if (this.BackStyle == null)
                        this.BackStyle = "transparent";

                    if (this.BackColor == null)
                        this.BackColor = "Blue";

                    // Equals is case-sensitive, so "Solid" falls to the transparent branch;
                    // "solid" and "gradient" both paint the same solid brush built from BackColor.
                    if (this.BackStyle.Equals("solid"))
                    {
                        m_rootElement.Background = ControlUtilities.GetSolidColorBrush(this.BackColor);
                    }

                    else if (this.BackStyle.Equals("gradient"))
                    {
                        m_rootElement.Background = ControlUtilities.GetSolidColorBrush(this.BackColor);
                    }

                    else
                    {
                        // Any other style makes the template's existing background brush
                        // transparent in place rather than replacing it; a background that is not
                        // a SolidColorBrush is left as it is.
                        SolidColorBrush backColorBrush = m_rootElement.Background as SolidColorBrush;
                        if (backColorBrush != null)
                        {
                            backColorBrush.Color = Colors.Transparent;
                        }
                    }
                }

                #endregion RootElement

                #region TextElement - The Display Text

                // Colour, alignment and font family are copied only when set, so the template's
                // own values survive otherwise, while the boolean flags and FontSize are copied
                // every time and auto-fit is forced off.
                if (m_textElement != null)
                {
                    // Text Color
                    if (this.ForeColor != null)
                        m_textElement.ForeColor = this.ForeColor;

                    // Bold
                    m_textElement.Bold = this.Bold;

                    // Italic
                    m_textElement.Italic = this.Italic;

                    // Underline
                    m_textElement.Underline = this.Underline;

                    // Strikethrough
                    m_textElement.Strikethrough = this.Strikethrough;

                    // FontSize
                    m_textElement.FontSize = this.FontSize;

                    // FontAutoFit
                    m_textElement.SizeToFit = false;

                    // Blink
                    m_textElement.Blink = this.Blink;

                    // Alignment 
                    if (this.Alignment != null)
                        m_textElement.Alignment = this.Alignment;

                    // FontFamily                                                
                    if (this.FontFamily != null)
                        m_textElement.FontFamily = new FontFamily(this.FontFamily.ToString());

                }

                #endregion TextElement

                #region BorderElement - The border surrounding the Element

                // Border thickness, colours and style are copied only when the border is on; with
                // it off the part keeps its template values and HandleAppearing collapses it.
                if (m_borderElement != null)
                {
                    if (!this.IsBorderOff)
                    {
                        // One uniform thickness on all four sides; HandleAppearing insets the text
                        // by the same amount.
                        m_borderElement.BorderThickness = new Thickness(this.BorderWidth);
                        m_borderElement.BorderBrush = ControlUtilities.GetSolidColorBrush(this.BorderColor);
                        m_borderElement.BorderBrushL = ControlUtilities.GetSolidColorBrush(this.BorderColorL);
                        m_borderElement.BorderBrushH = ControlUtilities.GetSolidColorBrush(this.BorderColorH);
                        m_borderElement.BorderStyle = this.BorderStyle;
                    }
                }
                #endregion
            }

            /// <summary>
            /// Sizes each part to the control's own Width and Height and places the text inside the
            /// border; it runs after the template is applied and again whenever the control leaves
            /// wireframe, undoing the parts EnableWireframe collapsed.
            /// </summary>
            private void HandleAppearing()
            {
                if (m_rootElement == null)
                {
                    return;
                }

                m_rootElement.Width = Width;
                m_rootElement.Height = Height;
                if (m_wireframeElement != null)
                {
                    m_wireframeElement.Width = Width;
                    m_wireframeElement.Height = Height;
                }

                bool borderOff = IsBorderOff;

                if (m_textElement != null)
                {
                    // Made visible here because EnableWireframe collapses it.
                    m_textElement.Visibility = Visibility.Visible;

                    if (borderOff)    // with no border
                    {
                        m_textElement.Width = Width;
                        m_textElement.Height = Height;
                        m_textElement.SetValue(Canvas.TopProperty, (double)0);
                        m_textElement.SetValue(Canvas.LeftProperty, (double)0);
                    }
                    else    // with border
                    {
                        // The text fills the area inside the border on every side, e.g. Width 100,
                        // Height 40 and BorderWidth 2 give a 96 by 36 text area placed at (2, 2).
                        m_textElement.Width = Width - (2 * BorderWidth);
                        m_textElement.Height = Height - (2 * BorderWidth);
                        m_textElement.SetValue(Canvas.TopProperty, BorderWidth);
                        m_textElement.SetValue(Canvas.LeftProperty, BorderWidth);
                    }
                }

                // we do not want to resize the border if the border is off.
                // to do the resizing will cause the borders, when on, to be off by borderWidth
                if (m_borderElement != null)
                {
                    if (borderOff)    // with no border
                    {
                        // Collapsed so an off border is not drawn; its size is left untouched.
                        m_borderElement.Visibility = Visibility.Collapsed;
                    }
                    else    // with border
                    {
                        m_borderElement.Visibility = Visibility.Visible;
                        m_borderElement.Width = Width;
                        m_borderElement.Height = Height;
                    }
                }

                // Repaints the background because EnableWireframe may have made the solid brush
                // transparent; other styles keep whatever brush they have.
                if (BackStyle.Equals("solid"))
                {
                    m_rootElement.Background = ControlUtilities.GetSolidColorBrush(BackColor);
                }

                else if (BackStyle.Equals("gradient"))
                {
                    m_rootElement.Background = ControlUtilities.GetSolidColorBrush(BackColor);
                }

            }

            #region public properties

            /// <summary>
            /// Setting the value always redraws through UpdateDisplay; null sends the control to
            /// wireframe.
            /// </summary>
            public string DisplayValue
            {
                get
                {
                    return m_DisplayValue;
                }
                set
                {
                    m_DisplayValue = value;

                    // Causes a redraw
                    UpdateDisplay();
                }
                }

                /// <summary>
                /// A non-null value clears the connection wireframe flag and shows the text with
                /// every U+00FF character removed; null raises that flag instead. An empty string
                /// counts as a value, so it shows blank text rather than an outline.
                /// </summary>
                private void UpdateDisplay()
                {
                if (DisplayValue != null)
                {
                    DisableWireframe(WireframeSource.ObjectConnectionWireframe); // enable blinking
                    // Before the template is applied only the flag changes; OnApplyTemplate draws
                    // the text later.
                    if (m_textElement != null)
                        m_textElement.Caption = m_DisplayValue.Replace(System.Convert.ToString('\u00FF'), string.Empty);
                }
                // If there is no value to display mark the object as Wireframe 
                else
                {
                    EnableWireframe(WireframeSource.ObjectConnectionWireframe); // disable blinking
                    }
                }

                /// <summary>
                /// The visual reset happens only when this call clears the last active source.
                /// </summary>
                public void DisableWireframe(WireframeSource wireframeSource)
                {
                    // Nothing to undo when no source is active, which also skips the layout pass
                    // on repeated calls.
                    bool isInWireframe = IsWireframed();
                    if (!isInWireframe)
                    {
                        return;
                    }

                    // Clears only the requesting source's flag; an unrecognised source leaves
                    // every flag as it was.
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

                    bool isOutOfWireframe = !IsWireframed();
                    // Restores only on the transition from wireframed to not wireframed: e.g. with
                    // the connection and group flags both set, clearing the connection flag leaves
                    // the group flag raised, so the outline stays.
                    if (m_rootElement != null && isOutOfWireframe && isInWireframe)
                    {
                        m_wireframeElement.Visibility = Visibility.Collapsed;
                        HandleAppearing();
                    }
                }

                /// <summary>
                /// Raises one source's flag and returns at once if it is already raised; the
                /// outline is drawn only when this call moves the control from no active source to
                /// one.
                /// </summary>
                public void EnableWireframe(WireframeSource wireframeSource)
                {
                    bool isInWireframe = IsWireframed();
                    if (wireframeSource == WireframeSource.ObjectConnectionWireframe)
                    {
                        if (m_objectWireframe)
                        {
                            return;
                        }
                        m_objectWireframe = true;
                    }
                    else if (wireframeSource == WireframeSource.ObjectAnimationWireframe)
                    {
                        if (m_objectAnimationWireframe)
                        {
                            return;
                        }
                        m_objectAnimationWireframe = true;
                    }
                    else if (wireframeSource == WireframeSource.GroupAnimationWireframe)
                    {
                        if (m_groupAnimationWireframe)
                        {
                            return;
                        }
                        m_groupAnimationWireframe = true;
                    }

                    bool isStillInWireframe = IsWireframed();
                    // On entering wireframe the text and border are collapsed and a black outline
                    // shown; HandleAppearing brings them back on leaving.
                    if (m_rootElement != null && isStillInWireframe && !isInWireframe)
                    {
                        m_wireframeElement.Visibility = Visibility.Visible;
                        m_wireframeElement.Stroke = new SolidColorBrush(Colors.Black);
                        m_textElement.Visibility = Visibility.Collapsed;
                        m_borderElement.Visibility = Visibility.Collapsed;

                        // Only a solid background is made transparent, by changing the current
                        // brush in place; a gradient background stays painted while wireframed.
                        if (BackStyle.Equals("solid"))
                        {
                            SolidColorBrush backColorBrush = m_rootElement.Background as SolidColorBrush;
                            if (backColorBrush != null)
                            {
                                backColorBrush.Color = Colors.Transparent;
                            }
                        }
                    }
                }

                /// <summary>
                /// Returns whether the control is currently shown as a wireframe.
                /// </summary>
                public bool IsWireframed()
                {
                    // True while any of the three sources holds a request.
                    return (m_objectWireframe || m_objectAnimationWireframe || m_groupAnimationWireframe);
                }

                

                /// <summary>
                /// The border counts as off when BorderStyle is null or exactly "none" by ordinal
                /// compare; any other string, including "None", keeps it on.
                /// </summary>
                private bool IsBorderOff
                {
                    get
                    {
                        if (null == BorderStyle)
                            return true;

                        if (BorderStyle.Equals("none", StringComparison.Ordinal))
                            return true;

                        else
                            return false;
                    }
                }

                #endregion public properties

                #region ITagValueUpdateSubscription Members

                /// <summary>
                /// Takes the data item for the default property; a good-quality, non-null value is
                /// shown as its ToString text and the alignment reapplied. Otherwise the text
                /// becomes a row of padding characters, unless static text was present when the
                /// template was applied, in which case the existing value is simply redrawn.
                /// </summary>
                public void OnValueChanged(List<ObraTraDataItem> dataItems)
                {
                    ObraTraDataItem dataItem = CommonClientAPIUtilities.GetDataItemForDefaultProperty(dataItems);

                    if (null != dataItem && dataItem.Quality == CommonClientAPIUtilities.OPC_QUALITY_GOOD && null != dataItem.Value)
                    {
                        DisplayValue = dataItem.Value.ToString();
                        if (null != m_textElement)
                            m_textElement.Alignment = this.Alignment;
                    }
                    else if (!m_bIsInitializedWithStaticText)
                    {
                        // The padding string is non-null, so a bad value shows blank padding
                        // instead of the wireframe outline.
                        DisplayValue = BlankDisplay;
                    }

                    // Redraws even when DisplayValue was left untouched, so static text is shown
                    // again.
                    UpdateDisplay();
                }

                /// <summary>
                /// Repeats the first FontWidthChar character to fill the text part's width, e.g.
                /// Width 100 and a measured 8 per character give (int)12.5 = 12 characters; before
                /// the template is applied it returns FontWidthChar itself.
                /// </summary>
                private string BlankDisplay
                {
                    get
                    {
                        if (null != m_textElement)
                        {
                            double charWidth = m_textElement.GetTextWidth(CommonAttributeValues.FontWidthChar);
                            return new String(CommonAttributeValues.FontWidthChar[0], (int)(m_textElement.Width / charWidth));
                        }

                        return CommonAttributeValues.FontWidthChar;
                    }
                }

                #endregion ITagValueUpdateSubscription Members

                #region scripting interface

                public string ConnectionName
                {
                        get { return connectionName; }
                        set { connectionName = value; }
                }


                public string ForeColor
                {
                        get { return foreColor; }
                        set { foreColor = value; }
                }

                public string BackColor
                {
                        get { return backColor; }
                        set { backColor = value; }
                }

                public string BorderColor
                {
                        get { return borderColor; }
                        set { borderColor = value; }
                }

                public string BorderColorL
                {
                        get { return borderColorL; }
                        set { borderColorL = value; }
                }


                public string BorderColorH
                {
                        get { return borderColorH; }
                        set { borderColorH = value; }
                }

                 public double BorderWidth 
                {
                        get { return borderWidth; }
                        set { borderWidth = value; }
                 }

                 public string BorderStyle
                 {
                        get { return borderStyle; }
                        set { borderStyle = value; }
                 }

                 public string BackStyle
                 {
                        get { return backStyle; }
                        set { backStyle = value; }
                 }

                public bool Bold
                {
                        get { return bold; }
                        set { bold = value; }
                }

                 public bool Italic
                 {
                        get { return italic; }
                        set { italic = value; }
                 }

                 public bool Underline
                 {
                        get { return underline; }
                        set { underline = value; }
                 }

                 public bool Strikethrough
                 {
                        get { return strikethrough; }
                        set { strikethrough = value; }
                 }

                 public string PatternColor
                 {
                        get { return patternColor; }
                        set { patternColor = value; }
                 }

                 public string PatternStyle
                 {
                        get { return patternStyle; }
                        set { patternStyle = value; }
                 }

                 public string Alignment
                 {
                        get { return alignment; }
                        set { alignment = value; }
                 }

                 public bool Blink
                 {
                        get { return blink; }
                        set { blink = value; }
                 }

                 public bool Wallpaper
                 {
                        get { return wallpaper; }
                        set { wallpaper = value; }
                 }


                 /// <summary>
                 /// Has no setter and is filled with true on first read, so it always returns true.
                 /// </summary>
                 public bool IsRequireConnection
                 {
                         get
                         {
                                if (!m_IsRequireConnection.HasValue)
                                        m_IsRequireConnection = true;

                                return m_IsRequireConnection.Value;
                         }
                 }

                #endregion

                #region Implementation of IDisposable
                /// <summary>
                /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
                /// </summary>
                public void Dispose()
                {
                        // Tells the runtime no finalization is needed once disposal has been done
                        // explicitly.
                        Dispose(true);
                        GC.SuppressFinalize(this);
                }

                /// <summary>
                /// Releases unmanaged resources and performs other cleanup operations before the
                /// <see cref="StringDisplayME"/> is reclaimed by garbage collection.
                /// </summary>
                /// <param name="disposing">true to release both managed and unmanaged resources; 
                ///         false to release only unmanaged resources.</param>
                protected virtual void Dispose(bool disposing)
                {
                        // Only explicit disposal does work: the text part is disposed once and the
                        // flag blocks repeats, while a false argument does nothing.
                        if (disposing && !m_Disposed)
                        {
                                if (null != m_textElement)
                                        m_textElement.Dispose();

                                m_Disposed = true;
                        }
                }

                #endregion
    }

}
