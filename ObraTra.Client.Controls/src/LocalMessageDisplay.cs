/*
 * Shows a text message chosen by an integer trigger that arrives as a tag value, looking the text
 * up first in a per-control cache and otherwise asking a string service asynchronously for it from
 * a message file. OnApplyTemplate gets the template parts, styles them from the plain properties,
 * sizes the text area inside any border, and builds a row of question marks as wide as the control
 * for use when no message exists. OnValueChanged turns the tag value into the current trigger and
 * sets DisplayValue, either at once from the cache or later from the service callback, which is
 * moved onto the UI thread and dropped if its trigger is no longer current. Setting DisplayValue
 * to null turns on the connection wireframe, which hides text and border behind a black-outlined
 * rectangle until a real value arrives.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using ObraTra.Client.API;
using ObraTra.Client.Framework;
using ObraTra.Client.Framework.ObraTraStringService;
using ObraTra.Client.StringServer;
using ObraTra.Client.Toolkit;
using ObraTra.Util;


namespace ObraTra.Client.Controls
{
  /// <summary>
  /// A Local Message display control
  /// </summary>
  [TemplatePart(Name = "WireframeElement", Type = typeof(Rectangle))]
  [TemplatePart(Name = "RootElement", Type = typeof(Canvas))]
  [TemplatePart(Name = "BorderElement", Type = typeof(PanelControl))]
  [TemplatePart(Name = "TextElement", Type = typeof(Text))]
  public class LocalMessageDisplay : Control, ITagValueUpdateSubscriber, IWireframe, IStringValueUpdateMultiStateSubscriber
  {
    #region Default Constructor
    
    /// <summary>
    /// Only sets the style key and hooks Loaded; the owning display and the string service are
    /// looked up in the Loaded handler, not here.
    /// </summary>
    public LocalMessageDisplay()
      : base()
    {
      DefaultStyleKey = typeof(LocalMessageDisplay);
      Loaded += LocalMessageDisplay_Loaded;

    }
    #endregion Default Constructor

    #region Data Members Declaration

    /// <summary>
    /// Registered with no metadata, so an unset WallPaper reads as false.
    /// </summary>
    public static readonly DependencyProperty WallPaperProperty = DependencyProperty.Register(
                      "WallPaper",
                      typeof(bool),
                      typeof(LocalMessageDisplay),
                      null);

    // The other properties keep plain fields and register no dependency property of the same
    // name, so the display's XAML reaches their setters (WPF sets a dependency property past the
    // wrapper).

    protected const string TRIGGER_PROPERTY = "Trigger";

    /// <summary>
    /// Repeated by CalculateUndefinedString to build the placeholder shown when no message can be
    /// found.
    /// </summary>
    private const char INVALID_CHARACTER = '?';
    /// <summary>
    /// Caps only the entries added from service replies; OnValueChanged(string, long, string)
    /// writes through the indexer and is not limited by this.
    /// </summary>
    private const int MAX_SIZE_LOCALMESSAGE_CACHE = 100;

    /// <summary>
    /// Written only through the DisplayValue setter, so every assignment also refreshes the caption
    /// or the wireframe.
    /// </summary>
    private string m_DisplayValue;

    #region Template Parts
    private Canvas m_rootElement = null;
    private PanelControl m_borderElement = null;
    private Text m_textElement = null;
    private Rectangle m_wireframeElement;
    #endregion Template Parts

    /// <summary>
    /// Three independent wireframe sources; IsWireframed is true while any one is set, so the
    /// wireframe goes away only after every source has been cleared.
    /// </summary>
    private bool m_objectWireframe;
    private bool m_objectAnimationWireframe;
    private bool m_groupAnimationWireframe;

    /// <summary>
    /// Built once by RelativePathMessageFile and then reused, so later changes to MessageFile or
    /// the display's area name are not picked up.
    /// </summary>
    private string m_RelativePathMessageFile = null;
    /// <summary>
    /// Null until OnApplyTemplate runs CalculateUndefinedString.
    /// </summary>
    private string m_UndefinedString = null;
    /// <summary>
    /// Maps a trigger value to its message text; filled from successful service replies and from
    /// embedded-variable string updates.
    /// </summary>
    private Dictionary<int, string> m_LocalMessageCache = new Dictionary<int, string>();
    /// <summary>
    /// Assigned in the Loaded handler only when a display manager and an owning display are found;
    /// while null, cache misses send no request.
    /// </summary>
    private IStringServiceProxy m_iStringService;
    /// <summary>
    /// Trigger from the latest tag update; the reply handler compares replies against it.
    /// </summary>
    private int m_nCurrentTrigger = 0;
    #endregion Data Members Declaration

    #region Callback delegates

    /// <summary>
    /// Matches the reply handler's signature so BeginInvoke can run the handler on the UI thread.
    /// </summary>
    private delegate void GetLocalMessageAsyncCompletedCallbackDelegate(CallStatus callStatus, SSSC? statusCode,
      object objClientInfo, string strLocalMessage, int nTriggerReturned);

    #endregion Callback delegates

    #region Public and Protected Properties

    public bool WallPaper
    {
      get
      {
        return (bool)GetValue(WallPaperProperty);
      }
      set
      {
        SetValue(WallPaperProperty, value);
      }
    }

    public string MessageFile { get; set; }
    /// <summary>
    /// The setter refreshes even when the value is unchanged: null enables the connection
    /// wireframe, and any non-null value, the empty string included, clears it and becomes the
    /// caption.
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
        UpdateLocalMessageDisplay();

      }
    }

    public string ForeColor { get; set; }
    public string BackColor { get; set; }
    public string BorderColor { get; set; }
    public string BorderColorL { get; set; }
    public string BorderColorH { get; set; }
    public double BorderWidth { get; set; }
    public string BorderStyle { get; set; }
    public string BackStyle { get; set; }
    public bool Bold { get; set; }
    public bool Italic { get; set; }
    public bool Underline { get; set; }
    public bool Strikethrough { get; set; }
    public bool WordWrap { get; set; }
    public string Alignment { get; set; }
    public bool Blink { get; set; }

    /// <summary>
    /// Always true for this control.
    /// </summary>
    public bool IsRequireConnection
    {
      get
      {
        return true;
      }
    }

    #endregion Public and Protected Properties

    #region Protected or Internal members

    protected DisplayManager m_displayManager;
    protected Display m_display;
    
    private void LocalMessageDisplay_Loaded(object sender, RoutedEventArgs e)
    {

      // For SL4 support
      this.ApplyTemplate();

      m_displayManager = DisplayManager.Current;
      // The owning display later supplies the area name for the message path and the path and
      // string content for a local string service.
      m_display = m_displayManager.GetDisplayByChild(this);

      System.ServiceModel.BasicHttpBinding binding = null;

      binding = ObraTraHelperClient.GetBasicHttpBinding(System.Windows.Browser.HtmlPage.Document.DocumentUri.GetComponents(UriComponents.SchemeAndServer, UriFormat.Unescaped));       

      DisplayManager dispManager = DisplayManager.Current;
      if (dispManager != null && m_display != null)
      {
        m_iStringService = StringServiceClassFactory.CreateInstance(dispManager);

        // Only a service that implements ILocalStringService is given the display information; any
        // other service is used as created.
        ILocalStringService iLoc = m_iStringService as ILocalStringService;
        if (iLoc != null)
        {
          iLoc.SetDisplayInformation(m_display.DisplayPath, m_display.StringsContent,
               DisplayManager.BaseURL);
        }
        // Replies come back through this event, possibly off the UI thread, which is why the
        // handler checks dispatcher access.
        m_iStringService.GetLocalMessageAsyncCompletedEvent += new GetLocalMessageAsyncCompletedCallback(GetLocalMessageAsyncCompletedCallback);

      }

    }

    /// <summary>
    /// The order matters: CalculateUndefinedString measures against the text width that
    /// HandleAppearing has just set, and the placeholder must exist before ShowInvalidDisplayValue
    /// uses it.
    /// </summary>
    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();

      m_rootElement = (Canvas)GetTemplateChild("RootElement");
      m_textElement = (Text)GetTemplateChild("TextElement");
      m_borderElement = (PanelControl)GetTemplateChild("BorderElement");
      m_wireframeElement = (Rectangle)GetTemplateChild("WireframeElement");

      UpdateTemplateProperties();

      // To support SL3 changes for wireframe and backstyle
      HandleAppearing();

      CalculateUndefinedString();

      // Without a message file no trigger can be resolved, so the question-mark placeholder is
      // shown.
      if (string.IsNullOrEmpty(this.MessageFile))
      {
        ShowInvalidDisplayValue();
      }
      else
      {
        // if the object is wireframed, wireframe the control
        if (IsWireframed())
          WireframeControl();

        // Null turns on the connection wireframe, which stays until a trigger resolves to text.
        DisplayValue = null;
      }
    }

    /// <summary>
    /// These defaults are written back into BackStyle and BackColor, and HandleAppearing and
    /// WireframeControl later call BackStyle.Equals without a null check.
    /// </summary>
    private void UpdateTemplateProperties()
    {
      if (m_rootElement != null)
      {
        // if backstyle isn't set, default to transparent  
        if (BackStyle == null)
        {
          BackStyle = "transparent";
        }

        // if backcolor isn't set, default to blue
        if (BackColor == null) 
        {
          BackColor = "Blue";
        }
        
        // string.Equals is ordinal and case-sensitive, so a value such as "Solid" falls through to
        // the transparent branch; "solid" and "gradient" both get a plain solid brush.
        if (BackStyle.Equals("solid"))
        {

          m_rootElement.Background = ControlUtilities.GetSolidColorBrush(BackColor);

        }
        else if (BackStyle.Equals("gradient"))
        {
          m_rootElement.Background = ControlUtilities.GetSolidColorBrush(BackColor);

        }
        else
        {
          // We need to set the background to TRANSPARENT
          SolidColorBrush brush = m_rootElement.Background as SolidColorBrush;
          if (brush != null)
            brush.Color = Colors.Transparent;

        }
      }

      // Set properties of the text block
      if (m_textElement != null)
      {
        if (ForeColor != null)
          m_textElement.ForeColor = ForeColor;

        m_textElement.Bold = Bold;
        m_textElement.Italic = Italic;
        m_textElement.Underline = Underline;
        m_textElement.Strikethrough = Strikethrough;
        // Passed unscaled here, whereas CalculateUndefinedString divides the text element's size
        // by FONT_SIZE_SCALE_FACTOR before measuring.
        m_textElement.FontSize = FontSize;
        m_textElement.SizeToFit = false;
        m_textElement.WordWrap = WordWrap;
        m_textElement.Blink = Blink;

        if (Alignment != null)
          m_textElement.Alignment = Alignment;

        if (FontFamily != null)
        {
          m_textElement.FontFamily = new FontFamily(FontFamily.ToString());
        }
      }

      if (m_borderElement != null)
      {

        // A null, empty or exactly "none" style means no border, and the border element then keeps
        // its template values.
        bool noBorder = string.IsNullOrEmpty(BorderStyle) || BorderStyle.Equals("none", StringComparison.Ordinal);

        // Only need to set below border parameters only 
        // if its a real border
        if (!noBorder)
        {


          m_borderElement.BorderThickness = new Thickness(BorderWidth);
          m_borderElement.BorderBrush = ControlUtilities.GetSolidColorBrush(BorderColor);
          m_borderElement.BorderBrushL = ControlUtilities.GetSolidColorBrush(BorderColorL);
          m_borderElement.BorderBrushH = ControlUtilities.GetSolidColorBrush(BorderColorH);
          m_borderElement.BorderStyle = BorderStyle;

        }
      }
    }

    /// <summary>
    /// Also rebuilds the visible state after DisableWireframe removes the wireframe. For example,
    /// Width 200 with BorderWidth 3 gives a text area 194 wide placed at (3, 3); with no border the
    /// text fills 200 from (0, 0).
    /// </summary>
    private void HandleAppearing()
    {
      if (m_rootElement == null)
        return;

      // Support SL3 changes
      m_rootElement.Width = Width;
      m_rootElement.Height = Height;

      if (m_wireframeElement != null)
      {
        m_wireframeElement.Width = Width;
        m_wireframeElement.Height = Height;
      }

      bool noBorder = string.IsNullOrEmpty(BorderStyle) || BorderStyle.Equals("none", StringComparison.Ordinal);
      if (m_textElement != null)
      {
        m_textElement.Visibility = Visibility.Visible;
        // if it has no border setp textele width and height to the complete control witdh and height and 
        // position to left corner
        if (noBorder)
        {
          m_textElement.Width = Width;
          m_textElement.Height = Height;
          m_textElement.SetValue(Canvas.TopProperty, 0.0);
          m_textElement.SetValue(Canvas.LeftProperty, 0.0);
        }
        else // else set width without borders and position of text from top and left will be borderwidth
        {
          m_textElement.Width = Width - 2 * BorderWidth;
          m_textElement.Height = Height - 2 * BorderWidth;
          m_textElement.SetValue(Canvas.TopProperty, BorderWidth);
          m_textElement.SetValue(Canvas.LeftProperty, BorderWidth);

        }
      }

      if (m_borderElement != null)
      {
        //if its a no border then set border visibility to collapsed else its visibility to visible
        if (noBorder)
          m_borderElement.Visibility = Visibility.Collapsed;
        else
        {
          m_borderElement.Visibility = Visibility.Visible;
          m_borderElement.Width = Width;
          m_borderElement.Height = Height;

        }
      }

      // Reapplied because WireframeControl may have turned a solid background transparent.
      if (this.BackStyle.Equals("solid"))
      {

        m_rootElement.Background = ControlUtilities.GetSolidColorBrush(BackColor);

      }
      else if (this.BackStyle.Equals("gradient"))
      {
        m_rootElement.Background = ControlUtilities.GetSolidColorBrush(BackColor);
      }
    }


    /// <summary>
    /// Example: if two '?' measure 14 wide, the average is 7; for a width of 100 the estimate is
    /// (int)(100 / 7 + 1.0) = 15, and if fifteen measure 105 the loop drops to fourteen (98). The
    /// added one makes the estimate start high, so the loop only needs to count down.
    /// </summary>
    private void CalculateUndefinedString()
    {
      // Since the text caption may contain unicode characters that need to be displayed,
      // we cannot directly set the caption to ?'s because we do not know what fonts the client 
      // system has. Here we calculate the number of "undefined" characters (?'s) needed to fill up the 
      // control

      TextBlock textTmp = new TextBlock();
      textTmp.FontSize = m_textElement.FontSize / ControlUtilities.FONT_SIZE_SCALE_FACTOR;

      if (this.FontFamily != null)
      {
        FontFamily fontFamily = new FontFamily(FontFamily.ToString());
        // A font not in SUPPORT_FONT_TYPE is replaced by the first supported font, and the
        // replacement is also written to the control's own FontFamily.
        if (Array.IndexOf(ControlUtilities.SUPPORT_FONT_TYPE, fontFamily) < 0)
        {
          this.FontFamily = new FontFamily(ControlUtilities.SUPPORT_FONT_TYPE[0].Source);
          fontFamily = new FontFamily(this.FontFamily.ToString());
        }
        textTmp.FontFamily = fontFamily;
      }

      if (this.Italic)
        textTmp.FontStyle = FontStyles.Italic;

      if (this.Bold)
        textTmp.FontWeight = FontWeights.Bold;

      if (this.Underline)
        textTmp.TextDecorations = TextDecorations.Underline;
      
      textTmp.Text = new string(INVALID_CHARACTER, 1);

      double charMinWidth = ControlUtilities.GetTextSize(textTmp).Width;
      double controlWidth = m_textElement.Width;
      // A zero width or a single '?' wider than the text area leaves the placeholder empty.
      if (charMinWidth == 0 || charMinWidth > controlWidth)
      {
        m_UndefinedString = string.Empty;
        return;
      }

      textTmp.Text = new string(INVALID_CHARACTER, 2);
      double avgCharWidth = ControlUtilities.GetTextSize(textTmp).Width / 2;
      int charCount = (int)(controlWidth / avgCharWidth + 1.0);

      textTmp.Text = new string(INVALID_CHARACTER, charCount);
      while (ControlUtilities.GetTextSize(textTmp).Width > controlWidth && charCount > 0)
      {
        charCount--;
        textTmp.Text = new string(INVALID_CHARACTER, charCount);
      }

      m_UndefinedString = textTmp.Text;
    }

    /// <summary>
    /// Called from the DisplayValue setter; the caption is updated only for non-null values, so a
    /// null keeps the old caption hidden behind the wireframe.
    /// </summary>
    private void UpdateLocalMessageDisplay()
    {
      if (DisplayValue != null)
      {
        // if we have got a valid display value
        // disable the wireframe from object wireframing
        DisableWireframe(WireframeSource.ObjectConnectionWireframe);

        if (m_textElement != null)
        {
          m_textElement.Caption = DisplayValue;
        }

      }
      else
        // Enable wireframe if we dont have valid display value
        EnableWireframe(WireframeSource.ObjectConnectionWireframe);

    }

    private void ShowInvalidDisplayValue()
    {
      DisplayValue = m_UndefinedString;
    }

    /// <summary>
    /// Uses the root element's dispatcher, so the template must have been applied before a reply
    /// arrives.
    /// </summary>
    private void GetLocalMessageAsyncCompletedCallback(CallStatus callStatus, SSSC? statusCode,
      object objClientInfo, string strLocalMessage, int nTriggerReturned)
    {

        if (!m_rootElement.Dispatcher.CheckAccess())
        {
            m_rootElement.Dispatcher.BeginInvoke(
            new GetLocalMessageAsyncCompletedCallbackDelegate(GetLocalMessageAsyncCompletedCallbackImpl), callStatus, statusCode,
            objClientInfo, strLocalMessage, nTriggerReturned);

        }
        else
        {                        
            GetLocalMessageAsyncCompletedCallbackImpl(callStatus, statusCode,
            objClientInfo, strLocalMessage, nTriggerReturned);            
        }
    }


    private void GetLocalMessageAsyncCompletedCallbackImpl(CallStatus callStatus, SSSC? statusCode,
      object objClientInfo, string strLocalMessage, int nTriggerReturned)
    {
        // A reply for a trigger other than the current one is stale and is not shown. A failed
        // call carries no trigger, so it is always applied.
        if (callStatus == null && nTriggerReturned != m_nCurrentTrigger)
            return;

        if (callStatus != null)
        {
            // The call failed, so we wireframe
            DisplayValue = null;

        }
        else if (statusCode == SSSC.Success)
        {
            // Literal backslash-n sequences in the message text become real line breaks.
            if (!string.IsNullOrEmpty(strLocalMessage))
            {
                DisplayValue = strLocalMessage.Replace("\\n", "\n");
            }
            else
            {
                DisplayValue = null;
            }

            // Update cache
            if ((m_LocalMessageCache.Count < MAX_SIZE_LOCALMESSAGE_CACHE) && (DisplayValue != null))
            {
                try
                {
                    m_LocalMessageCache.Add(nTriggerReturned, DisplayValue);
                }
                catch (ArgumentException)
                {
                    // Entry is already in cache
                }
            }
        }
        else if (statusCode == SSSC.LocalMessageNotFound)
        {
            // A missing message shows the question-mark placeholder instead of a wireframe.
            ShowInvalidDisplayValue();
        }
        else
        {
            // Any other status code wireframes the control.
            DisplayValue = null;
        }
    }

    /// <summary>
    /// Asks the string manager for the Trigger property string of this control at the given state;
    /// any initial strings returned go through OnValueChanged(string, long, string) into the cache.
    /// Because OnValueChanged calls this before the cache lookup, an initial string returned here
    /// is found by that lookup straight away.
    /// </summary>
    private void SubscribeForEmbeddedVariableUpdates(int triggerId)
    {
      DisplayManager dm = m_displayManager;
      if (dm == null)
      {
        return;
      }

      if (m_display == null)
      {
        return;
      }

      StringManager stringManager = dm.StringManager;
      if (stringManager == null)
      {
        return;
      }

      SID sid = new SID();
      sid.IsMulti = true;
      sid.ON = Name;
      sid.PN = TRIGGER_PROPERTY;
      sid.S = triggerId;
      SID[] sids = new SID[] { sid };

      StringManager.RequestDeferredStringStatus[] statuses;
      string[] values;

      stringManager.RequestDeferredStrings(dm.CurrentLanguageID, m_display, sids,
        out statuses, out values);

      if (statuses != null && values != null)
      {
        for (int i = 0; i < statuses.Length; i++)
        {
          // Only entries with an initial string carry a value to apply; other statuses are
          // skipped.
          if (statuses[i] == ObraTra.Client.Framework.StringManager.RequestDeferredStringStatus.InitialStringReturned)
          {
            OnValueChanged(sids[i].PN, sids[i].S, values[i]);
          }
        }
      }
    }

    #endregion

    #region IWireFrame Members


    /// <summary>
    /// Example: with both the connection and animation flags set, clearing the connection flag
    /// leaves the wireframe visible; only the change from wireframed to not wireframed hides the
    /// rectangle and restores text, border and background.
    /// </summary>
    public void DisableWireframe(WireframeSource wireframeSource)
    {
      bool oldIsWireframed = IsWireframed();

      // No sense in proceeding if the object isnt wireframed
      if (!oldIsWireframed)
        return;

      if (wireframeSource == WireframeSource.ObjectConnectionWireframe)
        m_objectWireframe = false;
      else if (wireframeSource == WireframeSource.ObjectAnimationWireframe)
        m_objectAnimationWireframe = false;
      else if (wireframeSource == WireframeSource.GroupAnimationWireframe)
        m_groupAnimationWireframe = false;

      bool newIsWireframed = IsWireframed();

      if (m_rootElement != null && newIsWireframed == false &&
          oldIsWireframed == true)
      {
        m_wireframeElement.Visibility = Visibility.Collapsed;
        // To support SL3 changes for wireframe and backstyle
        HandleAppearing();
      }


    }


    /// <summary>
    /// Redraws only on the change from not wireframed to wireframed, so repeated null values do not
    /// repeat the work.
    /// </summary>
    public void EnableWireframe(WireframeSource wireframeSource)
    {
      bool oldIsWireframed = IsWireframed();

      if (wireframeSource == WireframeSource.ObjectConnectionWireframe && m_objectWireframe == false)
        m_objectWireframe = true;
      else if (wireframeSource == WireframeSource.ObjectAnimationWireframe && m_objectAnimationWireframe == false)
        m_objectAnimationWireframe = true;
      else if (wireframeSource == WireframeSource.GroupAnimationWireframe && m_groupAnimationWireframe == false)
        m_groupAnimationWireframe = true;

      bool newIsWireframed = IsWireframed();

      if (m_rootElement != null && newIsWireframed == true && oldIsWireframed == false)
      {
        WireframeControl();
      }

    }
    /// <summary>
    /// Hides text and border and makes a solid background transparent; HandleAppearing undoes these
    /// when the wireframe is removed.
    /// </summary>
    private void WireframeControl()
    {

      if (m_rootElement != null)
      {
        //display the wireframe element
        m_wireframeElement.Visibility = Visibility.Visible;


        // Set the border color of the rectangle
        m_wireframeElement.Stroke = new SolidColorBrush(Colors.Black);
        m_textElement.Visibility = Visibility.Collapsed;
        m_borderElement.Visibility = Visibility.Collapsed;

        if (BackStyle.Equals("solid"))
        {
          // We need to set the background to TRANSPARENT
          SolidColorBrush brush = m_rootElement.Background as SolidColorBrush;
          if (brush != null)
            brush.Color = Colors.Transparent;
        }
      }
    }

    /// <summary>
    /// Returns true if the control is wireframed
    /// </summary>
    public bool IsWireframed()
    {
      return m_objectWireframe || m_objectAnimationWireframe || m_groupAnimationWireframe;
    }
    #endregion

    #region ITagValueUpdateSubscriber Members

    /// <summary>
    /// Only Trigger updates are kept; the state must fit an int, and a conversion failure is
    /// swallowed. The cache entry is overwritten, not added, and the caption is left unchanged.
    /// </summary>
    public void OnValueChanged(string strPropertyName, long nState, string strNewValue)
    {
      try
      {
        if (string.Compare(strPropertyName, TRIGGER_PROPERTY, StringComparison.InvariantCultureIgnoreCase) != 0)
          return; // Not interested in other property updates
        int nStateInt = Convert.ToInt32(nState);

        m_LocalMessageCache[nStateInt] = strNewValue;
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Only a good-quality value counts: a bool maps to 1 or 0, and anything else is parsed as an
    /// invariant double and rounded by Convert.ToInt32, which rounds halves to even (2.5 gives 2,
    /// 3.5 gives 4). A parse failure or overflow leaves bHasValue false, and the control
    /// wireframes.
    /// </summary>
    public void OnValueChanged(List<ObraTraDataItem> dataItems)
    {
      ObraTraDataItem dataItem = CommonClientAPIUtilities.GetDataItemForDefaultProperty(dataItems);

      bool bHasValue = false;

      int nValue = 0;

      if (dataItem != null)
      {
        if (dataItem.Quality == CommonClientAPIUtilities.OPC_QUALITY_GOOD)
        {
          if (dataItem.Value != null)
          {
            if (dataItem.Value is bool)
            {
              nValue = (bool)dataItem.Value ? 1 : 0;
              bHasValue = true;
            }
            else
            {
              try
              {
                double doubleValue = double.Parse(dataItem.Value.ToString(),
                                             System.Globalization.NumberFormatInfo.InvariantInfo);
                nValue = Convert.ToInt32(doubleValue);
                bHasValue = true;
              }
              catch (ArgumentNullException)
              {

              }
              catch (System.FormatException)
              {
              }
              catch (OverflowException)
              {

              }
            }
          }
        }
      }

      // Set before any lookup, even when no value was read, so an older pending reply is then
      // dropped unless its trigger is 0.
      m_nCurrentTrigger = nValue;

      if (bHasValue == true)
      {
        // Trigger 0 shows an empty caption without any lookup.
        if (string.IsNullOrEmpty(this.MessageFile))
          ShowInvalidDisplayValue();
        else if (nValue == 0)
          DisplayValue = string.Empty;
        else
        {
          // The language ID passed with the request is fixed, while the culture name comes from
          // the current culture.
          long nLanguageID = 1033L;

          string strValue = null;

          // We always request for embedded value updates 
          SubscribeForEmbeddedVariableUpdates(nValue);

          if (m_LocalMessageCache.TryGetValue(nValue, out strValue))
          {
            DisplayValue = strValue;
          }
          else
          {
            // A cache miss sends an asynchronous request; the text changes only when
            // GetLocalMessageAsyncCompletedCallback runs. Replies can come back in a different
            // order from the requests, so only the reply for the current trigger is shown.

            if (m_iStringService != null)
            {
              string messageFilePath = RelativePathMessageFile();
              m_iStringService.GetLocalMessageAsync(CultureInfo.CurrentCulture.ToString(), nLanguageID,
                          string.Empty, string.Empty, string.Empty,
                        messageFilePath, nValue, null);


            }
          }
        }
      }
      else
        DisplayValue = null;
    }

    /// <summary>
    /// Example: area "Plant1" and MessageFile "Alarms" give "Plant1\Alarms.locx"; an empty area
    /// gives "Alarms.locx". m_display is non-null here because the service is only created when a
    /// display was found.
    /// </summary>
    private string RelativePathMessageFile()
    {
      if (m_RelativePathMessageFile == null)
      {
        string relativePath = m_display.AreaName;
        if (!String.IsNullOrEmpty(relativePath))
        {
          relativePath += '\\';
        }
        m_RelativePathMessageFile = relativePath + MessageFile + ".locx";
      }

      return m_RelativePathMessageFile;
    }

    #endregion
  }
}
