/*
 * Extends the WPF ListBox to show ListStateData rows whose captions come from the display's
 * StringManager, and adds a tooltip string, blinking and wireframe visual states. Loading the
 * control applies its template, which fetches the named parts, sets up the border and trigger
 * type, and sizes every row from the measured height of one line of text. Loaded then paints the
 * colors, finds the owning Display, clears the selection, hooks SelectionChanged and requests
 * captions for the first visible window of rows. Each later selection change requests captions for
 * a window around the selected index, and OnValueChanged writes the replies onto the row objects.
 * Keyboard handling treats scroll offsets as row counts and steps the viewer one row at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.ComponentModel;
using ObraTra.Client.API;
using ObraTra.Client.Framework;
using ObraTra.Client.Util;
using ObraTra.Client.Toolkit;
using ObraTra.Client.StringServer;
using ObraTraStringService = ObraTra.Client.Framework.ObraTraStringService;

namespace ObraTra.Client.Controls
{
    /// <summary>
    /// These template parts are fetched in OnApplyTemplate. LoadVisuals and
    /// InitializeTemplateProperties use the border part directly, and the key handlers use the
    /// scroll viewer directly, so the template must supply both before those run.
    /// </summary>
    [TemplatePart(Name = RootElementName, Type = typeof(Grid))]
    [TemplatePart(Name = ScrollViewerName, Type = typeof(ScrollViewer))]
    [TemplatePart(Name = BackgroundElementName, Type = typeof(Shape))]
    [TemplatePart(Name = WireframeElementName, Type = typeof(Shape))]
    [TemplatePart(Name = BorderElementName, Type = typeof(PanelControl))]
    public class ListControl : ListBox, IWireframe, IStringValueUpdateMultiStateSubscriber, IBlinkable, IBehaviorInteractiveObject, IStringValueUpdateSingleStateSubscriber
    {
        #region Constants

        /// <summary>
        /// Used as the PN of every caption request, and as the filter in the state-indexed
        /// OnValueChanged, where it is matched case-insensitively.
        /// </summary>
        protected const string CAPTION_PROPERTY = "Caption";
        /// <summary>
        /// Only this property name, matched case-insensitively, updates the tooltip in the
        /// two-argument OnValueChanged.
        /// </summary>
        protected const string TOOLTIP_PROPERTY = "Tooltip";
        protected const string RootElementName = "RootElement";
        protected const string ScrollViewerName = "ScrollViewer";
        protected const string BackgroundElementName = "BackgroundElement";
        protected const string BorderElementName = "BorderElement";
        protected const string WireframeElementName = "WireframeElement";

        #endregion

        #region Members
        protected bool m_InErrorState = false;
        protected bool m_BorderNeeded = false;
        /// <summary>
        /// Last index handled by SetState. The starting value of -1 makes the first SetState with a
        /// real index proceed.
        /// </summary>
        protected int m_currentStateIndex = -1;
        /// <summary>
        /// Set by InitializeTemplateProperties only when TriggerType is exactly "value".
        /// </summary>
        protected bool m_IsValueTriggerType = false;
        /// <summary>
        /// Row height measured from the first item in LoadData and given to every item.
        /// GetNumberOfItemsToDisplay divides by it.
        /// </summary>
        protected double m_stateHeight;
        protected DisplayManager m_displayManager;
        protected Display m_display;
        /// <summary>
        /// Backing field for CurrentlySelectedItem: the row whose IsSelected flag was last set to
        /// 1.
        /// </summary>
        protected ListStateData m_selectedItem;
        /// <summary>
        /// Three independent wireframe sources. The control counts as wireframed while any of them
        /// is true.
        /// </summary>
        protected bool m_objectWireframe = false;
        protected bool m_objectAnimationWireframe = false;
        protected bool m_groupAnimationWireframe = false;

        // This Display instance is hooking our embedded variables
        protected Display m_parentDisplay;

        // Whether or not this Instance shold subscribe for variable update events
        // Optimization for scrolling lists of this type
        protected bool m_SubscribedForEmbeddedVariableUpdates = false;

        /// <summary>
        /// Backing field for Blink. The setter also adds the control to or removes it from
        /// BlinkTimer.
        /// </summary>
        protected bool m_Blink;
        #endregion

        #region Properties
        public bool WallPaper
        {
            get { return (bool)GetValue(WallPaperProperty); }
            set { SetValue(WallPaperProperty, value); }
        }
        #endregion

        #region Static Dependency Properties

        // Dependency Property for WallPaper property
        public static readonly DependencyProperty WallPaperProperty =
            DependencyProperty.Register("WallPaper", typeof(bool), typeof(ListControl), null);

        // Dependency Property for BorderStyle property
        public static readonly DependencyProperty BorderStyleProperty =
            DependencyProperty.Register("BorderStyle", typeof(string), typeof(ListControl), null);

        // Dependency Property for FocusHighlightColor property
        public static readonly DependencyProperty FocusHighlightColorProperty =
            DependencyProperty.Register("FocusHighlightColor", typeof(SolidColorBrush), typeof(ListControl), null);

        // Dependency Property for InteractiveHighlightColor property
        public static readonly DependencyProperty InteractiveHighlightColorProperty =
            DependencyProperty.Register("InteractiveHighlightColor", typeof(SolidColorBrush), typeof(ListControl), null);
        #endregion


        #region RDS Properties
        public virtual SolidColorBrush SelectionBackColor { get; set; }
        public virtual SolidColorBrush SelectionForeColor { get; set; }
        /// <summary>
        /// Used by GetEndStateIndex and OnValueChanged as an inclusive upper index, so states 0
        /// through NumberOfStates are accepted.
        /// </summary>
        public virtual int NumberOfStates { get; set; }
        /// <summary>
        /// Compared case-sensitively with "value" in InitializeTemplateProperties.
        /// </summary>
        public virtual string TriggerType { get; set; }      
        public virtual double BorderWidth { get; set; }
        /// <summary>
        /// When true, a Down or Up key that leaves SelectedIndex unchanged after base handling
        /// jumps to the first or the last row.
        /// </summary>
        public bool WrapAround { get; set; }
        /// <summary>
        /// Copied into IsTabStop when the template is applied and again whenever focus is lost.
        /// </summary>
        public bool KeyNavigation { get; set; }
        /// <summary>
        /// Passed to the border part. The value "none", in any case, also zeroes BorderThickness.
        /// </summary>
        public string BorderStyle
        {
            get { return (string)GetValue(BorderStyleProperty); }
            set { SetValue(BorderStyleProperty, value); }
        }
        public virtual string StateValues { get; set; }       
        public virtual SolidColorBrush BackColor { get; set; }
        public virtual SolidColorBrush BorderColor { get; set; }
        public virtual SolidColorBrush BorderColorL { get; set; }
        public virtual SolidColorBrush BorderColorH { get; set; }
        public virtual bool Bold { get; set; }
        public virtual bool Italic { get; set; }
        public virtual bool Underline { get; set; }
        public virtual bool Strikethrough { get; set; }
        /// <summary>
        /// Setting true registers the control with BlinkTimer, which drives OnBlink. Setting false
        /// unregisters it.
        /// </summary>
        public virtual bool Blink
        {
            get
            {
                return m_Blink;
            }
            set
            {
                m_Blink = value;
                if (value)
                {
                    BlinkTimer.Add(this);
                }
                else
                {
                    BlinkTimer.Remove(this);
                }
            }
        }
        
        /// <summary>
        /// Copied onto each item in LoadData.
        /// </summary>
        public virtual string CaptionTruncate { get; set; }

        /// <summary>
        /// Get or set the tool tip for this control instance.
        /// </summary>
        protected ToolTip ToolTip { get; set; }
        #endregion

        #region Dependency Properties
        public SolidColorBrush FocusHighlightColor
        {
            get { return (SolidColorBrush)GetValue(FocusHighlightColorProperty); }
            set { SetValue(FocusHighlightColorProperty, value); }
        }

        public SolidColorBrush InteractiveHighlightColor
        {
            get { return (SolidColorBrush)GetValue(InteractiveHighlightColorProperty); }
            set { SetValue(InteractiveHighlightColorProperty, value); }
        }

        /// <summary>
        /// Read by ChangeVisualState. DisableFocusHighlight suppresses the Focused state, and
        /// HighlightWhenCursorPassesOver enables the MouseOver state.
        /// </summary>
        public bool DisableFocusHighlight { get; set; }
        public bool HighlightWhenCursorPassesOver { get; set; }

        #endregion

        #region Element Names
        protected Grid m_rootElement;
        protected ScrollViewer m_scrollViewer;
        protected Shape m_backgroundElement;
        protected PanelControl m_borderElement;
        protected Shape m_wireframeElement;
        #endregion


        #region Constructor
        /// <summary>
        /// Initializes a new instance of the ListControl class.
        /// </summary>
        public ListControl()
        {
            // The style keyed by this type supplies the template. Setup that needs the Display
            // tree waits for Loaded.
            DefaultStyleKey = typeof(ListControl);
            Loaded += new RoutedEventHandler(ListControl_Loaded);
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Requests captions from selected−n−1 to selected+n−1, where n is the number of visible
        /// rows. For example, selected 10 and n 6 give states 3..15. With nothing selected (−1),
        /// the range is 0..n−2.
        /// </summary>
        protected virtual void ListControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int itemsToDisplay = GetNumberOfItemsToDisplay();
            SubscribeForEmbeddedVariableUpdates(GetStartStateIndex(SelectedIndex, itemsToDisplay), GetEndStateIndex(SelectedIndex, itemsToDisplay));
        }

        /// <summary>
        /// Keeps one row flagged: the setter clears IsSelected on the previous row before it flags
        /// the new one. Assigning null only clears.
        /// </summary>
        protected ListStateData CurrentlySelectedItem
        {
            get
            {
                return m_selectedItem;
            }
            set
            {
                if (m_selectedItem != null)
                {
                    m_selectedItem.IsSelected = 0;
                }

                m_selectedItem = value;

                if (m_selectedItem != null)
                {
                    m_selectedItem.IsSelected = 1;
                }
            }
        }
        #endregion

        #region Result Handlers

        /// <summary>
        /// Handles when the mouse button is released
        /// </summary>
        /// <param name="e">The event data</param>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            // A click makes the control a tab stop and focuses it. OnLostFocus later restores
            // IsTabStop from KeyNavigation.
            AllowFocusOnMouseLeftButtonDown();
            base.OnMouseLeftButtonUp(e);
        }

        /// <summary>
        /// Handles when the mouse is entering ListControl control
        /// </summary>
        /// <param name="e">The event data</param>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            // Ignored by ChangeVisualState unless HighlightWhenCursorPassesOver is set.
            ChangeVisualState("MouseOver", true);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            // ChangeVisualState applies Normal without any condition.
            ChangeVisualState("Normal", true);
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            // Skipped when DisableFocusHighlight is set.
            ChangeVisualState("Focused", true);
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            ChangeVisualState("Unfocused", true);
            // Undoes the IsTabStop=true forced by a click, so only KeyNavigation decides whether
            // Tab reaches the list.
            IsTabStop = KeyNavigation;
        }

        // allow Focus on MouseLeftButtonDown
        internal virtual void AllowFocusOnMouseLeftButtonDown()
        {
            IsTabStop = true;
            Focus();
        }

        #endregion

        #region Loading Event Handler
        protected void ListControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Makes sure OnApplyTemplate has run, so the parts and the row height exist before
            // LoadVisuals uses the border part and the visible row count is computed.
            ApplyTemplate();
            LoadVisuals();
            // Obtain the display instance which holds element names and embedded variables
            m_displayManager = DisplayManager.Current;
            m_display = m_displayManager.GetDisplayByChild(this);

            // Initialize runs before SelectionChanged is hooked, so clearing the selection there
            // triggers no caption request.
            Initialize();
            SelectionChanged += new SelectionChangedEventHandler(ListControl_SelectionChanged);
            // Explicit first request for the top window. For example, n=6 and NumberOfStates 20
            // give states 0..5.
            SubscribeForEmbeddedVariableUpdates(0, GetEndStateIndex(0, GetNumberOfItemsToDisplay()));
        }
        #endregion

        #region Initialization
        /// <summary>
        /// Virtual hook called once from Loaded. The base version clears the selection.
        /// </summary>
        protected virtual void Initialize()
        {
            // Set selected index to -1 by default.
            SelectedIndex = -1;
        }
        #endregion

        #region Visual States
        /// <summary>
        /// Applies the visual state to the control, honoring the
        /// mouse over and focus highlight settings.
        /// </summary>
        private void ChangeVisualState(string state, bool useTransitions)
        {
            // Only MouseOver and Focused depend on a setting. Every other state name goes straight
            // to VisualStateManager.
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
        /// Handles when the control part template has be applied.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The as casts leave a field null when a part is missing or has another type.
            m_rootElement = GetTemplateChild(RootElementName) as Grid;
            m_scrollViewer = GetTemplateChild(ScrollViewerName) as ScrollViewer;
            m_backgroundElement = GetTemplateChild(BackgroundElementName) as Shape;
            m_wireframeElement = GetTemplateChild(WireframeElementName) as Shape;
            m_borderElement = GetTemplateChild(BorderElementName) as PanelControl;

            // When we are in the designer, we need to give reasonable Highlight Colors.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                HighlightWhenCursorPassesOver = true;
                FocusHighlightColor = new SolidColorBrush(Colors.Green);
                InteractiveHighlightColor = new SolidColorBrush(Colors.Black);
            }

            // The tab stop follows KeyNavigation, and hit testing is forced on.
            IsTabStop = KeyNavigation;
            IsHitTestVisible = true;
            // Runs before LoadData, because the "none" border style zeroes BorderThickness, which
            // LoadData subtracts when it computes row widths.
            InitializeTemplateProperties();
            LoadData();
        }

        #region Constructing Template

        protected void LoadData()
        {
            // Skipped in the designer and when there are no items. In that case m_stateHeight
            // keeps its previous value, which starts at zero.
            if (Items.Count > 0 && !DesignerProperties.GetIsInDesignMode(this))
            {
                ListStateData lsd = Items[0] as ListStateData;
                // The height is measured with the first item's own Bold, Italic and Underline
                // flags. The loop below then overwrites those flags with the control's values.
                m_stateHeight = GetActualTextHeight(lsd);

                foreach (ListStateData item in Items)
                {
                    item.Bold = this.Bold;
                    item.Underline = this.Underline;
                    item.Italic = this.Italic;
                    item.Strikethrough = this.Strikethrough;
                    item.CaptionTruncate = this.CaptionTruncate;

                    item.Height = m_stateHeight;

                    item.FontFamily = this.FontFamily;
                    item.FontSize = this.FontSize;

                    // The row width leaves out both borders and one FontSize. For example, Width
                    // 200, borders 1+1 and FontSize 12 give 186.
                    item.Width = Width - BorderThickness.Left - BorderThickness.Right - FontSize;

                    item.SelectionBackColor = this.SelectionBackColor;
                    // Color.ToString yields the "#AARRGGBB" hex form, so items receive the fore
                    // color as text.
                    item.SelectionForeColor = this.SelectionForeColor.Color.ToString();
                }
            }
        }

        private void LoadVisuals()
        {
            // Copies the configured brushes onto the control and onto the border part's normal,
            // high and low brushes.
            Background = BackColor;
            m_borderElement.BorderBrush = BorderColor;
            m_borderElement.BorderBrushH = BorderColorH;
            m_borderElement.BorderBrushL = BorderColorL;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Captured before base handling, so an unchanged index afterwards shows that ListBox
            // could not move any further.
            int originalSelectedIndex = SelectedIndex;
            base.OnKeyDown(e);
            if (e.Key == Key.Down)
            {
                if (SelectedIndex == originalSelectedIndex && WrapAround)
                {
                    SelectedIndex = 0;
                    m_scrollViewer.ScrollToVerticalOffset(0);
                }
                else
                {
                    // Scrolls one row once the selection reaches the bottom of the viewport. For
                    // example, offset 2, viewport 5 and a new index of 6 give 6−2+1=5 ≥ 5, so the
                    // offset becomes 3.
                    if ((SelectedIndex - m_scrollViewer.VerticalOffset + 1) >= m_scrollViewer.ViewportHeight)
                    {
                        m_scrollViewer.ScrollToVerticalOffset(m_scrollViewer.VerticalOffset + 1);
                    }
                }
            }
            else if (e.Key == Key.Up)
            {
                if (SelectedIndex == originalSelectedIndex && WrapAround)
                {
                    // Wrapping upward selects the last row without changing the scroll offset
                    // here.
                    SelectedIndex = Items.Count - 1;
                }
                else
                {
                    // Scrolls up one row when the selection moves onto the top visible row, for
                    // example index 3 at offset 3.
                    if (SelectedIndex == m_scrollViewer.VerticalOffset)
                    {
                        m_scrollViewer.ScrollToVerticalOffset(m_scrollViewer.VerticalOffset - 1);
                    }
                }
            }
        }

        private void ScrollIntoView()
        {
            double scrollOffset = 0;

            // Keeps one row above the selection visible when there is one. Index 0 scrolls to 0,
            // and index 5 scrolls to 4.
            if (SelectedIndex - 1 < 0)
            {
                scrollOffset = SelectedIndex;
            }
            else
            {
                scrollOffset = SelectedIndex - 1;
            }

            m_scrollViewer.ScrollToVerticalOffset(scrollOffset);
        }

        private void SetSelectedState(int stateIndex)
        {
            // Out-of-range indices are ignored and leave the current selection as it is.
            if (stateIndex >= 0 && stateIndex < Items.Count)
            {
                // The flagged row and the ListBox selection are set to the same item.
                CurrentlySelectedItem = (ListStateData)Items[stateIndex];
                SelectedItem = CurrentlySelectedItem;

                ScrollIntoView();
            }
        }

        /// <summary>
        /// Disable wireframe
        /// </summary>
        protected void DisableWireFrame()
        {
            // Leaving wireframe returns the control to the Normal visual state.
            ChangeVisualState("Normal", true);
        }

        /// <summary>
        /// Enable wireframe
        /// </summary>
        protected void EnableWireFrame()
        {
            // Wireframe is shown through the Disabled visual state.
            ChangeVisualState("Disabled", true);
        }

        protected int GetNumberOfItemsToDisplay()
        {
            // Rounds up so a partly visible row still counts. For example, ActualHeight 100 and
            // row height 18 give 5.56, which becomes 6.
            return (int) Math.Ceiling(m_scrollViewer.ActualHeight / m_stateHeight);
        }

        /// <summary>
        /// Gets the start index of the state changes we need to subscribe to
        /// </summary>
        /// <param name="currentStateIndex">The current state index of the value triggered list control</param>
        /// <param name="numberOfItemsBeingDisplayed">The number of items being displayed in the control</param>
        /// <returns></returns>
        private static int GetStartStateIndex(int currentStateIndex, int numberOfItemsBeingDisplayed)
        {
            // Clamped at 0. For example, index 10 with 6 visible rows gives 3, and index 2 gives
            // −5, which becomes 0.
            return Math.Max(currentStateIndex - numberOfItemsBeingDisplayed - 1, 0);
        }

        /// <summary>
        /// Gets the end index of the state changes we need to subscribe to
        /// </summary>
        /// <param name="currentStateIndex">The current state index of the value triggered list control</param>
        /// <param name="numberOfItemsBeingDisplayed">The number of items being displayed in the control</param>
        /// <returns></returns>
        protected int GetEndStateIndex(int currentStateIndex, int numberOfItemsBeingDisplayed)
        {
            // Capped at NumberOfStates. For example, index 10 with 6 rows gives 15, and with
            // NumberOfStates 12 the result is 12.
            return Math.Min(currentStateIndex + numberOfItemsBeingDisplayed - 1, NumberOfStates);
        }

        protected void InitializeTemplateProperties()
        {
            m_borderElement.BorderStyle = BorderStyle;
            // The border style comparison ignores case.
            if (BorderStyle.Equals("none", StringComparison.OrdinalIgnoreCase))
            {
                BorderThickness = new Thickness(0);
            }

            // Bind Trigger Type property to determine if the control is String triggred or Value trigger.
            if ((TriggerType != null))
            {
                // Exact, case-sensitive match. A null or different TriggerType leaves
                // m_IsValueTriggerType false.
                if (string.CompareOrdinal(TriggerType, "value") == 0)
                {
                    m_IsValueTriggerType = true;
                }
            }
        }

        protected double GetActualTextHeight(ListStateData lsd)
        {
            // A throwaway TextBlock measures the height of one line. Without an item, only the
            // unscaled FontSize applies.
            TextBlock textBlock = new TextBlock();
            textBlock.FontSize = FontSize;

            if (lsd != null)
            {
                // Setting up the font family
                if (FontFamily != null)
                {
                    // A font outside the supported list replaces the control's own FontFamily with
                    // the first supported font, and that change persists after measuring.
                    if (Array.IndexOf(ControlUtilities.SUPPORT_FONT_TYPE, FontFamily) < 0)
                    {
                        FontFamily = ControlUtilities.SUPPORT_FONT_TYPE[0];
                    }
                    textBlock.FontFamily = FontFamily;
                }
                // The measuring size is FontSize divided by the shared scale factor.
                textBlock.FontSize = FontSize / ControlUtilities.FONT_SIZE_SCALE_FACTOR;
                if (lsd.Italic)
                {
                    textBlock.FontStyle = FontStyles.Italic;
                }
                else
                {
                    textBlock.FontStyle = FontStyles.Normal;
                }

                if (lsd.Bold)
                {
                    // Bold measures as SemiBold and non-bold as ExtraLight, not as Bold and
                    // Normal.
                    textBlock.FontWeight = FontWeights.SemiBold;
                }
                else
                {
                    textBlock.FontWeight = FontWeights.ExtraLight;
                }

                if (lsd.Underline)
                {
                    textBlock.TextDecorations = TextDecorations.Underline;
                }
                else
                {
                    textBlock.TextDecorations = null;
                }
            }

            // A single character gives the line height without depending on caption text.
            textBlock.Text = "A";
            return ControlUtilities.GetTextSize(textBlock).Height;
        }

        protected virtual void SetErrorState()
        {
            // Clears both the flagged row and the ListBox selection, then scrolls to the top.
            CurrentlySelectedItem = null;
            SelectedItem = null;
            m_scrollViewer.ScrollToVerticalOffset(0.0);
        }

        protected void SetState(int stateIndex)
        {
            // Repeating the same index does nothing unless the selection was cleared, for example
            // by SetErrorState.
            if ((stateIndex != m_currentStateIndex) || (SelectedItem == null))
            {
                m_currentStateIndex = stateIndex;
                SetSelectedState(stateIndex);
            }
        }

        # endregion

        #region IStringValueUpdateSubscriber Methods
        /// <summary>
        /// Subscribes for Embedded Variable Value Updates from the String Manager
        /// </summary>
        protected void SubscribeForEmbeddedVariableUpdates(int startStateIndex, int endStateIndex)
        {
            // The flag is set before the manager checks, so it stays true even when no request is
            // sent.
            m_SubscribedForEmbeddedVariableUpdates = true;
            DisplayManager displayManager = DisplayManager.Current;
            if (displayManager == null)
                return;

            StringManager stringManager = displayManager.StringManager;
            if (stringManager == null)
                return;

            // The Display is resolved once and then reused from the cache.
            Display parentDisplay = this.GetParentDisplay(displayManager);

            if (parentDisplay != null)
            {
                // One request per state in the inclusive range. For example, states 3..15 produce
                // 13 SIDs, stored at offset i−start.
                ObraTraStringService.SID[] sids = new ObraTraStringService.SID[endStateIndex - startStateIndex + 1];
                for (long i = startStateIndex; i <= endStateIndex; i++)
                {
                    ObraTraStringService.SID sid = new ObraTraStringService.SID();
                    sid.IsMulti = true;
                    sid.ON = this.Name;
                    sid.PN = CAPTION_PROPERTY;
                    sid.S = i;

                    // This is the list item that is being check for update in the client side
                    sids[i - startStateIndex] = sid;
                }

                StringManager.RequestDeferredStringStatus[] deferStatuses;
                string[] values;
                // The statuses and values come back parallel to sids, in the current language of
                // the display.
                stringManager.RequestDeferredStrings(displayManager.CurrentLanguageID, parentDisplay, sids, out deferStatuses, out values);

                if (deferStatuses != null && values != null)
                {
                    for (int i = 0; i < deferStatuses.Length; i++)
                    {
                        // Only strings returned right away are applied here, through the same
                        // handler that receives later updates.
                        if (deferStatuses[i] == StringManager.RequestDeferredStringStatus.InitialStringReturned)
                        {
                            // Fire the value changed event
                            OnValueChanged(sids[i].PN, sids[i].S, values[i]);
                        }
                    }
                }
            }
        }
        #endregion

        #region IWireframe Members
        /// <summary>
        /// Enable Wireframe.
        /// Set up objectWireframe, objectAnimationWireframe, or groupAnimationWireframe to be true based wireframeSource
        /// </summary>
        /// <param name="wireframeSource"></param>

        public void EnableWireframe(WireframeSource wireframeSource)
        {
            // The state before the change is recorded so the visual state switches only on the
            // move from no source to some source.
            bool wireframed = IsWireframed();
            if (wireframeSource == WireframeSource.ObjectConnectionWireframe)
            {
                // Enabling a source that is already on returns early. Enabling a second source
                // sets its flag but leaves the visual state as it is.
                if (m_objectWireframe)
                    return;
                m_objectWireframe = true;
            }
            else if (wireframeSource == WireframeSource.ObjectAnimationWireframe)
            {
                if (m_objectAnimationWireframe)
                    return;
                m_objectAnimationWireframe = true;
            }
            else if (wireframeSource == WireframeSource.GroupAnimationWireframe)
            {
                if (m_groupAnimationWireframe)
                    return;
                m_groupAnimationWireframe = true;
            }

            // If the visual state has changed
            if (IsWireframed() && !wireframed)
            {
                EnableWireFrame(); 
            }

        }
        /// <summary>
        /// Disable Wireframe.
        /// Resets objectWireframe, objectAnimationWireframe, or groupAnimationWireframe to be false
        /// </summary>
        /// <param name="wireframeSource"></param>
        public void DisableWireframe(WireframeSource wireframeSource)
        {
            // Returns at once when no source is active.
            bool wireframed = IsWireframed();
            if (!wireframed)
                return;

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

            // If the visual state has changed
            if (!IsWireframed() && wireframed)
            {
                // The visual state returns to Normal only when the last active source is cleared.
                DisableWireFrame(); 
            }

        }
        /// <summary>
        /// Return whether Wireframe is enabled or disabled.
        /// </summary>
        /// <returns></returns>
        public bool IsWireframed()
        {
            // The control is wireframed while any of the three sources is active.
            return m_objectWireframe || m_objectAnimationWireframe || m_groupAnimationWireframe;
        }
        #endregion IWireframe Members

        /// <summary>
        /// It changes the caption of the list item based on the string manager update.
        /// </summary>
        /// <param name="strPropertyName">invoked property name</param>
        /// <param name="nState">List Control state</param>
        /// <param name="strNewValue">new PropeVal value</param>

        public void OnValueChanged(string strPropertyName, long nState, string strNewValue)
        {
            // Only caption updates are handled here, matched case-insensitively.
            if (string.Compare(strPropertyName, CAPTION_PROPERTY, StringComparison.InvariantCultureIgnoreCase) != 0)
                return;

            // States outside 0..NumberOfStates are dropped.
            if (nState < 0 || nState > NumberOfStates)
            {
                return;
            }

            // The state must also index an existing row, because NumberOfStates can exceed the
            // item count.
            if (Items != null && nState < Items.Count)
            {
                ListStateData item = Items[(int)nState] as ListStateData;
                if (item != null)
                {
                    // The caption is assigned only when the new text differs by ordinal
                    // comparison.
                    if (string.Compare(item.Caption, strNewValue, StringComparison.Ordinal) != 0)
                    {
                        item.Caption = strNewValue;
                    }
                }
            }
            return;
        }


        /// <summary>
        /// Caches the parent Display instance in the first call to this method
        /// so subsequent calls to this method can return the cached Display instance.
        /// </summary>
        /// <param name="displayManager"></param>
        /// <returns></returns>
        private Display GetParentDisplay(DisplayManager displayManager)
        {
            // The first non-null lookup is cached. A null result is looked up again on the next
            // call.
            if (m_parentDisplay != null)
            {
                return m_parentDisplay;
            }
            m_parentDisplay = displayManager.GetDisplayByChild(this);
            return m_parentDisplay;
        }
        #region IBlinkable Members

        public void OnBlink(bool BlinkOn)
        {
            if (null != m_backgroundElement)
            {
                // BlinkTimer supplies the opacity for the current phase, and only the background
                // part's fill changes.
                m_backgroundElement.Fill.Opacity = BlinkTimer.GetOpacity(BlinkOn);
            }
        }

        #endregion IBlinkable Members
        #region IStringValueUpdateSubscriber Members

        /// <summary>
        /// A PropeVal value has been updated
        /// </summary>
        /// <param name="strPropertyName">invoked property that has a change</param>
        /// <param name="strNewValue">new PropeVal value</param>
        public void OnValueChanged(string strPropertyName, string strNewValue)
        {
            // Other property names are ignored.
            if (string.Compare(strPropertyName, TOOLTIP_PROPERTY, StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                // The tooltip is created and attached to the control once, and later updates only
                // replace its content.
                if (ToolTip == null)
                {
                    ToolTip = new ToolTip();
                    System.Windows.Controls.ToolTipService.SetToolTip(this, ToolTip);
                }
                ToolTip.Content = strNewValue;
            }
        }

        #endregion
    }
}
