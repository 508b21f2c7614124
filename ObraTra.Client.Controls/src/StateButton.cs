namespace ObraTra.Client.Controls
{
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Documents;
  using System.Windows.Ink;
  using System.Windows.Input;
  using System.Windows.Media;
  using System.Windows.Media.Animation;
  using System.Windows.Shapes;
  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.Diagnostics.CodeAnalysis;
  using System.Globalization;
  using ObraTra.Client.API;
  using ObraTra.Client.Controls;
  using ObraTra.Client.Framework;
  using ObraTra.Client.StringServer;
  using ObraTra.Client.Util;
  using LDWebService = ObraTra.Client.Util.LDWebService;

  /// <summary>
  /// sets a state based on tag values.
  /// examples: overriding a state during a paused state
  /// overriding a state during error scenario
  /// </summary>
  [System.Windows.TemplatePart(Name = BackgroundElementName, Type = typeof(Shape))]
  [System.Windows.TemplatePart(Name = BorderElementName, Type = typeof(PanelControl))]
  [System.Windows.TemplatePart(Name = TextElementName, Type = typeof(Text))]
  [System.Windows.TemplatePart(Name = WireframeElementName, Type = typeof(Shape))]
  [System.Windows.TemplatePart(Name = TouchBorderElementName, Type = typeof(Shape))]
  [System.Windows.TemplatePart(Name = TextCanvasElementName, Type = typeof(Canvas))]
  [TemplateVisualState(Name = "Normal", GroupName = "CommonStates")]
  [TemplateVisualState(Name = "Pressed", GroupName = "CommonStates")]
  [TemplateVisualState(Name = "MouseOver", GroupName = "CommonStates")]
  [System.Windows.TemplatePart(Name = ImageElementName, Type = typeof(ImageControl))]
  [System.Windows.TemplatePart(Name = RootElementName, Type = typeof(Grid))]
  public class StateButton : Control, IBlinkable, ObraTra.Client.Framework.IWireframe, ObraTra.Client.API.ITagValueUpdateSubscriber, IBehaviorInteractiveObject, ITagStatusSubscriber, IStringValueUpdateMultiStateSubscriber, IStringValueUpdateSingleStateSubscriber
  {
    #region Contants

    /// <summary>
    /// Index 0 of States is the error state; it is shown whenever the Indicator tag has bad
    /// quality, and before any value arrives on a non-wallpaper button.
    /// </summary>
    protected const int ERROR_STATE_INDEX = 0;
    /// <summary>
    /// Index 1 is the up state; wallpaper buttons start in it on load. LatchedButton declares its
    /// own private constant with the same value.
    /// </summary>
    protected const int UP_STATE_INDEX = 1;

    protected const string CAPTION_PROPERTY = "Caption";
    protected const string TOOLTIP_PROPERTY = "Tooltip";
    protected const string VALUE_PROPERTY_NAME = "Value";
    protected const string INDICATOR_PROPERTY_NAME = "Indicator";
    protected const string HANDSHAKE_PROPERTY_NAME = "Handshake";

    #endregion Contants

    #region UI names used in Template
    internal const string RootElementName = "RootElement";
    internal const string BackgroundElementName = "BackgroundElement";
    internal const string ImageElementName = "ImageElement";
    internal const string BorderElementName = "BorderElement";
    internal const string TextElementName = "TextElement";
    internal const string WireframeElementName = "WireframeElement";
    internal const string TouchBorderElementName = "TouchBorder";
    internal const string TextCanvasElementName = "TextCanvasElement";
    #endregion .

    #region Dependency Property Fields
    public static readonly DependencyProperty WallPaperProperty = DependencyProperty.Register("WallPaper", typeof(bool), typeof(StateButton), null);
    public static readonly DependencyProperty StatesProperty = DependencyProperty.Register("States", typeof(List<State>), typeof(StateButton), null);
    public static readonly DependencyProperty BorderStyleProperty = DependencyProperty.Register("BorderStyle", typeof(string), typeof(StateButton), null);
    public static readonly DependencyProperty HighlightColorProperty = DependencyProperty.Register("HighlightColor", typeof(SolidColorBrush), typeof(StateButton), null);
    public static readonly DependencyProperty InteractiveHighlightColorProperty = DependencyProperty.Register("InteractiveHighlightColor", typeof(SolidColorBrush), typeof(StateButton), null);
    #endregion .

    /// <summary>
    /// Only declared here; ButtonToggle holds it but the shown code never reads or writes that
    /// property.
    /// </summary>
    protected enum Toggle
    {
      UP = 0,
      DOWN = 1,
      ERROR = 2,
    }

    #region Dependency Properties

    public bool WallPaper
    {
      get { return (bool)GetValue(WallPaperProperty); }
      set { SetValue(WallPaperProperty, value); }
    }

    public List<State> States
    {
      get { return (List<State>)GetValue(StatesProperty); }
      set { SetValue(StatesProperty, value); }
    }

    /// <summary>
    /// style may be 'none' 'solid' 'flat' or 'sharp'
    /// </summary>
    public string BorderStyle
    {
      get { return (string)GetValue(BorderStyleProperty); }
      set { SetValue(BorderStyleProperty, value); }
    }

    /// <summary>
    /// when the border is inside; sets the highlight color when pressed
    /// </summary>
    public SolidColorBrush HighlightColor
    {
      get { return (SolidColorBrush)GetValue(HighlightColorProperty); }
      set { SetValue(HighlightColorProperty, value); }
    }

    /// <summary>
    /// when the border is outside; sets the highlight color when pressed
    /// </summary>
    public SolidColorBrush InteractiveHighlightColor
    {
      get { return (SolidColorBrush)GetValue(InteractiveHighlightColorProperty); }
      set { SetValue(InteractiveHighlightColorProperty, value); }
    }
    #endregion Dependency Properties

    #region Pseudo Dependency Properties

    /// <summary>
    /// when border style is raised, flat, or sem flat is the caption
    /// rendered over the border, or is it compressed
    /// into the None of the button, flush to the border
    /// Similar to (True to False ) Win95 Toolbar / Caption Relationship,
    /// </summary>
    public bool CaptionOnBorder { get; set; }

    /// <summary>
    /// deprecated; for backward compatibility
    /// </summary>
    public string Shape { get; set; }

    #endregion Pseudo Dependency Properties

    #region Internal Accessors

    protected Toggle ButtonToggle { get; set; }
    protected int CurrentValue { get; set; }
    /// <summary>
    /// Starts at -1 so the first SetVisualState call always applies, even for index 0.
    /// </summary>
    protected int m_currentVisualStateIndex;
    protected bool IsTagValueAssigned { get; set; }
    protected bool HasSetInitialState { get; set; }
    protected bool HasGoodQualityValueTag { get; set; }
    protected bool IsIndicatorControlled { get; set; }
    private ObraTraDataItem m_pendingIndicatorItem;

    #endregion Pseudo Dependency Properties

    #region BlinkState
    public void OnBlink(bool BlinkOn)
    {
      if (null != m_background)
      {
        m_background.Fill.Opacity = BlinkTimer.GetOpacity(BlinkOn);
      }
    }

    #endregion

    #region IWireframeState

    protected bool m_objectWireframe;
    protected bool m_objectAnimationWireframe;
    protected bool m_groupAnimationWireframe;

    /// <summary>
    /// Three independent sources can each request wireframe; the visuals switch only on the first
    /// request, when the combined flag goes from false to true. A repeated request from the same
    /// source returns early.
    /// </summary>
    public void EnableWireframe(WireframeSource wireframeSource)
    {
      bool previousState = IsWireframed();

      if (wireframeSource == WireframeSource.ObjectConnectionWireframe)
      {
        if (m_objectWireframe == true)
          return;

        m_objectWireframe = true;
      }
      else if (wireframeSource == WireframeSource.ObjectAnimationWireframe)
      {
        if (m_objectAnimationWireframe == true)
          return;

        m_objectAnimationWireframe = true;
      }
      else if (wireframeSource == WireframeSource.GroupAnimationWireframe)
      {
        if (m_groupAnimationWireframe == true)
          return;

        m_groupAnimationWireframe = true;
      }

      if (IsWireframed() && !previousState)
        EnableWireFrame();
    }

    /// <summary>
    /// Visuals are restored only when the last active source clears its flag. Clearing a source
    /// that was never set while another is active leaves the display wireframed.
    /// </summary>
    public void DisableWireframe(WireframeSource wireframeSource)
    {
      bool previousState = IsWireframed();

      if (previousState == false)
        return;

      if (wireframeSource == WireframeSource.ObjectConnectionWireframe)
        m_objectWireframe = false;
      else if (wireframeSource == WireframeSource.ObjectAnimationWireframe)
        m_objectAnimationWireframe = false;
      else if (wireframeSource == WireframeSource.GroupAnimationWireframe)
        m_groupAnimationWireframe = false;

      if (IsWireframed() == false && previousState == true)
        DisableWireFrame();
    }

    public bool IsWireframed()
    {
      return m_objectWireframe || m_objectAnimationWireframe || m_groupAnimationWireframe;
    }

    #endregion

    #region IObraTraDataItemUpdateSubscriber

    /// <summary>
    /// Items are processed in list order. An Indicator item that arrives before the first Value
    /// item, in an earlier batch or earlier in the same one, is kept and applied once the Value
    /// item has been processed.
    /// </summary>
    public virtual void OnValueChanged(List<ObraTraDataItem> dataItems)
    {
      ObraTraDataItem dataItem = null;
      bool isQualityGood = false;
      int enumeratedValue = 0;

      for (int index = 0; index < dataItems.Count; index++)
      {
        dataItem = dataItems[index];
        if (dataItem == null || dataItem.PropertyName == null) continue;

        // Quality 192 is treated as the only good quality; any other code goes down the
        // bad-quality branch.
        isQualityGood = dataItem.Quality == CommonClientAPIUtilities.OPC_QUALITY_GOOD;
        if (isQualityGood == true)
        {
          // assign bool[false] to enum[0] bool[true] to enum[1]
          // assign doubles to their nearest int equivalent
          try
          {
            if (dataItem.Value is bool)
            {
              enumeratedValue = 0;
              if ((bool)dataItem.Value == true)
              {
                enumeratedValue = 1;
              }
            }
            else
            {
              string stringValue = dataItem.Value.ToString();
              double doubleValue = double.Parse(stringValue, CultureInfo.InvariantCulture);
              enumeratedValue = Convert.ToInt32(Math.Round(doubleValue));
            }

            // A good, convertible value clears only the Object wireframe source; animation sources
            // are left as they are.
            DisableWireframe(WireframeSource.ObjectConnectionWireframe);
          }
          catch (Exception)
          {
            isQualityGood = false;
          }
        }


        // Property names are matched case-sensitively here, unlike the caption and tooltip
        // handlers.
        if (dataItem.PropertyName.Equals(INDICATOR_PROPERTY_NAME))
        {
          // Once an Indicator item has been seen, the indicator rather than the button drives the
          // displayed state for good; this flag is never reset.
          IsIndicatorControlled = true;
          if (IsTagValueAssigned)
          {
            if (isQualityGood)
            {
              ChangeStateOnValue(enumeratedValue);
            }
            else
            {
              SetVisualState(ERROR_STATE_INDEX);
            }
          }
          else
          {
            m_pendingIndicatorItem = dataItem;
          }
        }
        else if (dataItem.PropertyName.Equals(VALUE_PROPERTY_NAME))
        {
          IsTagValueAssigned = true;
          if (isQualityGood)
          {
            // Value changes only record CurrentValue. They do not change the visual state, which
            // follows the Indicator tag.
            CurrentValue = enumeratedValue;
            if (HasSetInitialState == false)
            {
              // SetInitialState runs once, on the first good-quality value. Bad-quality values
              // before it leave HasSetInitialState false.
              SetInitialState();
              HasSetInitialState = true;
            }

            HasGoodQualityValueTag = true;
          }
          else
          {
            HasGoodQualityValueTag = false;
          }
        }
      }

      if (IsTagValueAssigned && m_pendingIndicatorItem != null)
      {
        List<ObraTraDataItem> pendingIndicator = new List<ObraTraDataItem> { m_pendingIndicatorItem };
        m_pendingIndicatorItem = null;
        OnValueChanged(pendingIndicator);
      }
    }

    public bool IsRequireConnection
    {
      get { return true; }
    }

    #endregion IObraTraDataItemUpdateSubscriber

    #region IBehaviorInteractiveObject

    protected ToolTip ToolTip
    {
      get;
      set;
    }

    public bool DisableFocusHighlight
    {
      get;
      set;
    }

    public bool HighlightWhenCursorPassesOver
    {
      get;
      set;
    }

    public SolidColorBrush FocusHighlightColor
    {
      get;
      set;
    }

    #endregion IBehaviorInteractiveObject

    #region IObraTraObject

    [SuppressMessage("Microsoft.MSInternal", "CA903:InternalNamespaceShouldNotContainPublicTypes")]
    public virtual void OnWriteValuesComplete(List<DataItemWriteValueCompletionStatus> statusList)
    { }

    [SuppressMessage("Microsoft.MSInternal", "CA903:InternalNamespaceShouldNotContainPublicTypes")]
    public virtual void OnWriteComplete(List<DataItemWriteValueCompletionStatus> statusList)
    { }

    #endregion IObraTraObject

    #region IReadOnlyState

    private bool m_readOnly;

    /// <summary>
    /// Setting this also attaches or detaches the mouse handlers and cursor, so assigning it before
    /// the template is applied still takes effect.
    /// </summary>
    public virtual bool ReadOnly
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

    #endregion IReadOnlyState

    #region IStringValueUpdateMultiStateSubscriber

    /// <summary>
    /// Deals with display state transitions to maintain consistency between required button display behavior and
    /// the actual button display state
    /// </summary>
    /// <param name="strPropertyName"></param>
    /// <param name="nState"></param>
    /// <param name="strNewValue"></param>
    public void OnValueChanged(string strPropertyName, long nState, string strNewValue)
    {
      // Any failure, such as an out-of-range state index or a caption update before the template
      // is applied, is swallowed silently.
      try
      {
        // Process caption change
        if (string.Compare(strPropertyName, CAPTION_PROPERTY, StringComparison.OrdinalIgnoreCase) != 0)
        {
          return;
        }

        // Get state
        int nStateIndex = Convert.ToInt32(nState);
        // The List indexer throws on a negative or too-large index rather than returning null, so
        // the null check below only covers null entries.
        State state = States[nStateIndex];
        if (state == null)
        {
          return;
        }

        // Change in state's caption
        state.CaptionText = strNewValue;

        // Change in currently displayed state's caption
        if (m_currentVisualStateIndex == nStateIndex)
        {
          // SetVisualState draws the visible caption into m_textCav as a new Text, so it is
          // drawn again there.
          m_textCav.Children.Clear();
          m_textCav.Children.Add(SetCaption(state));
        }
      }
      catch (Exception)
      {
      }
    }

    #endregion IStringValueUpdateMultiStateSubscriber

    #region IStringValueUpdateSingleStateSubscriber
    /// <summary>
    /// Deals with display state transitions to maintain consistency between required button display behavior and
    /// the actual button display state
    /// </summary>
    /// <param name="strPropertyName"></param>
    /// <param name="strNewValue"></param>
    public void OnValueChanged(string strPropertyName, string strNewValue)
    {
      if (string.Compare(strPropertyName, TOOLTIP_PROPERTY, StringComparison.OrdinalIgnoreCase) == 0)
      {
        if (ToolTip == null)
        {
          // The tooltip is created lazily on the first Tooltip update and reused afterwards.
          ToolTip = new ToolTip();
          ToolTipService.SetToolTip(this, ToolTip);
        }

        ToolTip.Content = strNewValue;
      }
    }
    #endregion

    #region TemplateFields
    internal Grid m_root;
    internal Shape m_background;
    internal ImageControl m_image;
    internal PanelControl m_border;
    internal Text m_text;
    internal Shape m_wireframe;
    internal Shape m_touchBorder;
    internal Canvas m_textCav;
    #endregion .

    protected DisplayManager m_displayManager;
    protected Display m_display;

    public StateButton()
    {
      this.DefaultStyleKey = typeof(StateButton);

      this.Loaded += new RoutedEventHandler(StateButton_Loaded);

      // -1 means no state shown yet and matches no valid index.
      m_currentVisualStateIndex = -1;

      States = new List<State>();
    }

    private void StateButton_Loaded(object sender, RoutedEventArgs e)
    {
      // Forces template parts to exist before SetVisualState reads m_border, m_image and
      // m_textCav.
      this.ApplyTemplate();

      m_displayManager = DisplayManager.Current;
      // m_displayManager must be set before any SetVisualState call, because subscribing for
      // embedded variables reads its StringManager.
      m_display = m_displayManager.GetDisplayByChild(this);

      if (this.WallPaper)
        this.SetVisualState(UP_STATE_INDEX);
      else
        this.SetVisualState(ERROR_STATE_INDEX);
    }

    /// <summary>
    /// Changes to the visual state for the control with transitions.
    /// The visual state is animated transitions from one state to another.
    /// 1. The states only have an animation
    /// 2. There is no transition between different states
    /// 3. There is no transition between the stoppage of playback of animations within a state and the initial playback of a new state
    /// </summary>
    /// <param name="state">desired name of the new state</param>
    protected void ChangeVisualState(string state, bool useTransitions)
    {
      // HighlightWhenCursorPassesOver member is needed to indicate whether the MouseOver transition state 
      // must be executed
      if (state == "MouseOver")
      {
        if (HighlightWhenCursorPassesOver)
        {
          VisualStateManager.GoToState(this, state, useTransitions);
        }
      }
      else // Normal, Pressed
      {
        VisualStateManager.GoToState(this, state, useTransitions);
      }
    }

    /// <summary>
    /// The user just moves the pointer over the object.
    /// The state changes to MouseOver.
    /// </summary>
    protected virtual void StateButton_MouseEnter(object sender, MouseEventArgs e)
    {
      ChangeVisualState("MouseOver", true);
    }

    /// <summary>
    /// The user just moves the pointer out of the object.
    /// The state changes to Normal.
    /// </summary>
    protected virtual void StateButton_MouseLeave(object sender, MouseEventArgs e)
    {
      ChangeVisualState("Normal", true);
    }

    protected virtual void StateButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      ChangeVisualState("Pressed", true);
    }

    protected virtual void StateButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      ChangeVisualState("MouseOver", true);
    }

    /// <summary>
    /// The last known state of the push button as returned by the server
    /// determines the shadow effect that must ne used.
    /// </summary>
    protected virtual void SetInitialState() { }

    private void LoadHandlers()
    {
      // Detaching first keeps each handler attached at most once when interaction is enabled
      // repeatedly.
      UnloadHandlers();
      this.MouseLeftButtonUp += new MouseButtonEventHandler(this.StateButton_MouseLeftButtonUp);
      this.MouseLeftButtonDown += new MouseButtonEventHandler(this.StateButton_MouseLeftButtonDown);
      this.MouseLeave += new MouseEventHandler(this.StateButton_MouseLeave);
      this.MouseEnter += new MouseEventHandler(this.StateButton_MouseEnter);
    }

    private void UnloadHandlers()
    {
      this.MouseLeftButtonUp -= new MouseButtonEventHandler(this.StateButton_MouseLeftButtonUp);
      this.MouseLeftButtonDown -= new MouseButtonEventHandler(this.StateButton_MouseLeftButtonDown);
      this.MouseLeave -= new MouseEventHandler(this.StateButton_MouseLeave);
      this.MouseEnter -= new MouseEventHandler(this.StateButton_MouseEnter);
    }

    private void ToggleUserInteraction(bool allow)
    {
      if (allow)
      {
        // register handlers
        LoadHandlers();
        this.Cursor = Cursors.Hand;
      }
      else
      {
        // unregister handlers
        UnloadHandlers();
        this.Cursor = Cursors.Arrow;
      }
    }

    /// <summary>
    /// As the control has been inherited from Control base  class and a custom template style has 
    /// been created for the control in Generic.xaml; we also need to override the OnApplyTemplate method.
    /// This method is called automatically whenever a control template is applied. 
    /// In the overridden method, all the child controls of the control template are 
    /// initialized and made available to the control for further processing.
    /// You call ApplyTemplate explicitly to trigger OnApplyTemplate to apply any templates after Measure() was called once, 
    /// but before Arrange() was called. This is useful when one or more callback methods are called in the implementation of 
    /// those methods and you sense that the bad graphic might be obvious to the user. 
    /// More info here: http://msdn.microsoft.com/en-us/library/system.windows.controls.control.template.aspx
    /// </summary>
    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();

      m_root = (Grid)GetTemplateChild(RootElementName);
      m_background = (Shape)GetTemplateChild(BackgroundElementName);
      m_image = (ImageControl)GetTemplateChild(ImageElementName);
      m_border = (PanelControl)GetTemplateChild(BorderElementName);
      m_text = (Text)GetTemplateChild(TextElementName);
      m_wireframe = (Shape)GetTemplateChild(WireframeElementName);
      m_touchBorder = (Shape)GetTemplateChild(TouchBorderElementName);
      m_textCav = (Canvas)GetTemplateChild(TextCanvasElementName);


      // Swapping Style here applies a new template, and OnApplyTemplate is entered again for the
      // round style.
      if (!string.IsNullOrEmpty(this.Shape) && (this.Shape.Equals("ellipse", StringComparison.OrdinalIgnoreCase) || this.Shape.Equals("circle", StringComparison.OrdinalIgnoreCase)))
      {
        Style roundStateButtonStyle = Application.Current.Resources["RoundStateButton"] as Style;
        if (roundStateButtonStyle != null)
        {
          this.Style = roundStateButtonStyle;
        }
      }

      this.IsHitTestVisible = true;

      if (this.WallPaper)
      {
        // A wallpaper button is made read-only, which removes its mouse handlers.
        this.ReadOnly = this.WallPaper;
      }
      ToggleUserInteraction(!this.ReadOnly);
      this.InitializeTemplateProperties();
    }


    private void InitializeTemplateProperties()
    {
      m_border.BorderStyle = this.BorderStyle;
      // A BorderStyle that was never set counts as "none", as it does for the border panel.
      if (null != this.BorderStyle && !this.BorderStyle.Equals("none", StringComparison.OrdinalIgnoreCase))
      {
        /// When it comes to cares of buttons, WallPaper == Read Only entirely!!!!
        /// pushbutton
        /// 1 everything is set in the defaults of the Generic/Theme.xaml
        if (!CaptionOnBorder)
        {
          // Example: a 100 by 40 button with a bottom border thickness of 3 gives a 94 by 34
          // caption area at offset 3,3. The bottom thickness is used for all four sides.
          m_text.Width = this.Width - 2 * this.BorderThickness.Bottom;
          m_text.Height = this.Height - 2 * this.BorderThickness.Bottom;
          m_text.SetValue(Canvas.TopProperty, this.BorderThickness.Bottom);
          m_text.SetValue(Canvas.LeftProperty, this.BorderThickness.Bottom);
        }
      }

      m_touchBorder.StrokeThickness = this.BorderThickness.Top;
      m_text.SizeToFit = false;
    }

    /// <summary>
    /// Checks for the error state display
    /// </summary>
    /// <returns></returns>
    protected bool IsErrorState()
    {
      return m_currentVisualStateIndex == ERROR_STATE_INDEX;
    }

    #region VisualState
    /// <summary>
    /// Throws ArgumentOutOfRangeException if stateIndex is outside States. This covers index 0 when
    /// States is empty at load.
    /// </summary>
    protected void SetVisualState(int stateIndex)
    {
      State newState = States[stateIndex];
      if (newState == null || stateIndex == m_currentVisualStateIndex)
      {
        return;
      }
      // Subscribe for embedded variable updates
      SubscribeForEmbeddedVariableUpdates(stateIndex);
      // Set panel state
      m_currentVisualStateIndex = stateIndex;
      // Sets Control.Background; m_background's fill is what OnBlink dims.
      this.Background = newState.BackColor;


      // Blinking has to be re-programmed
      if (newState.Blink)
      {
        // Blinking is registered or removed on every state change, so a non-blinking state stops
        // the previous state's blink.
        BlinkTimer.Add(this);
      }
      else
      {
        BlinkTimer.Remove(this);
      }

      m_border.BorderBrush = newState.BorderColor;
      m_border.BorderBrushH = newState.BorderColorH;
      m_border.BorderBrushL = newState.BorderColorL;

      m_image.Source = newState.ImageName;
      m_image.Alignment = newState.ImageAlignment;
      m_image.Stretch = newState.ImageScaled;
      m_image.Blink = newState.ImageBlink;

      m_image.UpdateImage();

      m_textCav.Children.Clear();
      m_textCav.Children.Add(SetCaption(newState));
    }

    private Text SetCaption(State state)
    {
      Text captionElement = new Text();
      captionElement.Width = this.Width - 2 * this.BorderThickness.Bottom;
      captionElement.Height = this.Height - 2 * this.BorderThickness.Bottom;
      captionElement.ForeColor = state.CaptionColor.Color.ToString();
      captionElement.BackColor = state.CaptionBackColor.Color.ToString();
      captionElement.BackStyle = state.CaptionBackColor.Color != Colors.Transparent ? "solid" : "";
      captionElement.Bold = state.CaptionBold;
      captionElement.Italic = state.CaptionItalic;
      captionElement.Underline = state.CaptionUnderline;
      captionElement.FontSize = state.CaptionFontSize;
      captionElement.WordWrap = state.CaptionWordWrap;
      captionElement.FontFamily = state.CaptionFontFamily;
      captionElement.Blink = state.CaptionBlink;
      captionElement.Caption = state.CaptionText;

      // The Text is measured before it is added to the tree (ControlUtilities.GetTextSize).
      double frameWidth = ControlUtilities.GetTextSize(captionElement.TextTextBlock).Width;
      double frameHeight = ControlUtilities.GetTextSize(captionElement.TextTextBlock).Height;
      captionElement.Width = frameWidth;
      captionElement.Height = frameHeight;

      double textTop, textLeft;
      ControlUtilities.HandleAlignment(state.CaptionAlignment, out textTop, out textLeft, ControlUtilities.GetTextSize(captionElement.TextTextBlock).Height, ControlUtilities.GetTextSize(captionElement.TextTextBlock).Width,
                                                                                          this.Height, this.Width, this.BorderThickness);
      captionElement.TextTextBlock.SetValue(Canvas.TopProperty, 0.0);
      captionElement.TextTextBlock.SetValue(Canvas.LeftProperty, 0.0);
      captionElement.SetValue(Canvas.TopProperty, textTop);
      captionElement.SetValue(Canvas.LeftProperty, textLeft);
      return captionElement;
    }

    protected void SendStateValue(State state)
    {
      double nValue = 0;

      // Only states whose Value parses as a float under invariant culture are written. An
      // unparsable or null Value writes nothing and reports nothing.
      if (double.TryParse(state.Value, NumberStyles.Float, CultureInfo.InvariantCulture,
                                                                          out nValue))
      {
        // Generate operation instance ID
        string strOperationInstanceID = DisplayManager.GetOperationInstanceID();
        ObservableCollection<LDWebService.WRI> wriList = new ObservableCollection<LDWebService.WRI>();
        wriList.Add(new LDWebService.WRI()
        {
          ObjectReference =
          new LDWebService.OR()
          {
            IID = this.Name,
            PID = VALUE_PROPERTY_NAME
          },
          OperationInstanceID = strOperationInstanceID,
          Value = nValue
        });

        try
        {
          // The write targets this control's Value property, addressed by the control's Name.
          this.m_displayManager.WriteValues(m_display, wriList);
        }
        catch (Exception exc)
        {
          // Only exceptions raised synchronously by WriteValues are reported here; write results
          // arrive in OnWriteValuesComplete.
          m_displayManager.StatusBar.WriteErrorMessage(this.Name + ": failed to write input value: '" + nValue.ToString(CultureInfo.CurrentCulture) + "' due to the following exception: '" + exc.Message + "'", null);
        }
      }
    }

    private void SubscribeForEmbeddedVariableUpdates(int stateIndex)
    {
      // 1. Check if there are embedded variables
      StringManager manager = m_displayManager.StringManager;
      if (manager == null) return;

      if (m_display != null)
      {
        // 2. Build an array of deferred strings request (can be deferred based on string type)
        ObraTra.Client.Framework.ObraTraStringService.SID sid = new ObraTra.Client.Framework.ObraTraStringService.SID()
        {
          IsMulti = true,
          ON = this.Name,
          PN = CAPTION_PROPERTY,
          S = stateIndex
        };
        // A single request, so the status and value arrays are indexed in step with it.
        ObraTra.Client.Framework.ObraTraStringService.SID[] sidRequestList = { sid };

        // 3. Subscribe and retrieve latest value
        // Embedded variables may cache the last retrieved values; hence these values can be sent by the client framework
        StringManager.RequestDeferredStringStatus[] statusList = null;
        string[] valueList = null;
        manager.RequestDeferredStrings(
            m_displayManager.CurrentLanguageID,
            m_display,
            sidRequestList,
            out statusList,
            out valueList);

        // 4. Act on status of request
        if (statusList != null && valueList != null)
        {
          for (int i = 0; i < statusList.Length; i++)
          {
            // 4.2. Value has been retrieved
            if (statusList[i] == StringManager.RequestDeferredStringStatus.InitialStringReturned)
            {
              // Assign to value - notify
              OnValueChanged(sidRequestList[i].PN, sidRequestList[i].S, valueList[i]);
            }
          }
        }
      }
    }

    /// <summary>
    /// based on the +tagValue+ integer the state of the 
    ///  push button is determined and then set.
    /// </summary>
    protected void ChangeStateOnValue(int tagValue)
    {
      // FindStateIndexOnValue returns -1 when no state matches, and -1 is mapped to the error
      // state at index 0.
      int newStateIndex = FindStateIndexOnValue(tagValue);

      // Enabled the lower index or interpret no-suitable-value-found as a 'default/null'
      newStateIndex = (newStateIndex == -1) ? ERROR_STATE_INDEX : newStateIndex;

      SetVisualState(newStateIndex);
    }

    protected int FindStateIndexOnValue(int value)
    {
      State state = null;
      // The search runs from the end, so if states share a value, the highest index wins. Index 0
      // is also matched if its value fits.
      int i = States.Count - 1;
      for (; i >= 0; i--)
      {
        state = States[i];
        // State values are read as SendStateValue writes them, so a state value like "1.5" is
        // matched by no integer value instead of throwing.
        double stateValue;
        if (double.TryParse(state.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out stateValue) && stateValue == value)
        {
          break;
        }
      }

      return i;
    }
    #endregion

    protected void DisableWireFrame()
    {
      this.ToggleUserInteraction(!this.ReadOnly);
      this.ChangeVisualState("Normal", false);
    }

    /// <summary>
    /// Disables interaction whatever ReadOnly is; DisableWireFrame restores interaction according
    /// to ReadOnly.
    /// </summary>
    protected void EnableWireFrame()
    {
      this.ToggleUserInteraction(false);
      this.ChangeVisualState("Disabled", false);
    }
  }

}
