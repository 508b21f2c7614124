/*
 * A floating window control that lives on a Canvas inside the application. It can be dragged,
 * resized from its border, maximized to fill the canvas, shown plainly or modally, and closed
 * through an animated visual state. All windows on one canvas share a Context, found through the
 * static _contexts map. The Context holds the stacking order, the modal windows, a single shaded
 * modal layer, the active window and a short history of earlier active windows; fixWindowOrder
 * turns that state into Canvas.ZIndex values. Closing takes two steps: Close enters the Closed
 * state, and OnCloseComplete detaches the window once that state's storyboard finishes.
 */
namespace ObraTra.Client.Toolkit.Controls {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Shapes;
    using Utilities;
    /// <summary>
    /// OnApplyTemplate requires Root and Content. Drag, Close, Resize and Maximize are optional;
    /// when one is absent, its feature is simply not wired up.
    /// </summary>
    [TemplatePart(Name = "Drag", Type = typeof(FrameworkElement))]
    [TemplatePart(Name = "Root", Type = typeof(FrameworkElement))]
    [TemplatePart(Name = "Close", Type = typeof(Button))]
    [TemplatePart(Name = "Resize", Type = typeof(Border))]
    [TemplatePart(Name = "Content", Type = typeof(FrameworkElement))]
    [TemplatePart(Name = "Maximize", Type = typeof(Button))]
    [TemplateVisualState(Name = "Open", GroupName = "WindowStates")]
    [TemplateVisualState(Name = "Closed", GroupName = "WindowStates")]
    [TemplateVisualState(Name = "Normal", GroupName = "MaximizedStates")]
    [TemplateVisualState(Name = "Maximized", GroupName = "MaximizedStates")]
    [TemplateVisualState(Name = "Minimized", GroupName = "MaximizedStates")]
    [TemplateVisualState(Name = "Active", GroupName = "ActiveStates")]
    [TemplateVisualState(Name = "Inactive", GroupName = "ActiveStates")]
    public class Window : ContentControl {
        /// <summary>
        /// The Left property.
        /// </summary>
        public static readonly DependencyProperty LeftProperty = DependencyProperty.Register("Left", typeof(double), typeof(Window), new PropertyMetadata(OnLeftPropertyChanged));

        /// <summary>
        /// The Top property.
        /// </summary>
        public static readonly DependencyProperty TopProperty = DependencyProperty.Register("Top", typeof(double), typeof(Window), new PropertyMetadata(OnTopPropertyChanged));

        /// <summary>
        /// The IsActive property.
        /// </summary>
        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register("IsActive", typeof(bool), typeof(Window), new PropertyMetadata(OnIsActivePropertyChanged));

        /// <summary>
        /// The IsMaximized property.
        /// </summary>
        public static readonly DependencyProperty IsMaximizedProperty = DependencyProperty.Register("IsMaximized", typeof(bool), typeof(Window), new PropertyMetadata(OnIsMaximizedPropertyChanged));

        /// <summary>
        /// The IsResizable property.
        /// </summary>
        public static readonly DependencyProperty IsResizableProperty = DependencyProperty.Register("IsResizable", typeof(bool), typeof(Window), new PropertyMetadata(true, OnIsResizablePropertyChanged));

        /// <summary>
        /// The ModalBackground property.
        /// </summary>
        public static readonly DependencyProperty ModalBackgroundProperty = DependencyProperty.Register("ModalBackground", typeof(Brush), typeof(Window), null);

        /// <summary>
        /// The ShowMaximizeButton property.
        /// </summary>
        public static readonly DependencyProperty ShowMaximizeButtonProperty = DependencyProperty.Register("ShowMaximizeButton", typeof(bool), typeof(Window), new PropertyMetadata(true, OnShowMaximizeButtonPropertyChanged));

        /// <summary>
        /// The ShowCloseButton property.
        /// </summary>
        public static readonly DependencyProperty ShowCloseButtonProperty = DependencyProperty.Register("ShowCloseButton", typeof(bool), typeof(Window), new PropertyMetadata(true, OnShowCloseButtonPropertyChanged));

        /// <summary>
        /// The DialogResult property.
        /// </summary>
        public static readonly DependencyProperty DialogResultProperty = DependencyProperty.Register("DialogResult", typeof(MessageBoxResult), typeof(Window), new PropertyMetadata(MessageBoxResult.None, OnDialogResultPropertyChanged));

        /// <summary>
        /// Shared state for every window placed on one canvas; a single instance per canvas is kept
        /// in _contexts.
        /// </summary>
        internal class Context {
            /// <summary>
            /// The most recent entry is last, and the list is capped at maxWindowHistory entries.
            /// OnCloseComplete reactivates the last entry when a window closes.
            /// </summary>
            public List<Window> PreviousActiveWindows = new List<Window>();

            /// <summary>
            /// Ordered back to front; fixWindowOrder uses each window's index here as its
            /// Canvas.ZIndex.
            /// </summary>
            public List<Window> WindowOrder = new List<Window>();

            /// <summary>
            /// Modal windows in the order they were shown. The last visible one is stacked above
            /// the modal layer and the rest below it.
            /// </summary>
            public List<Window> ModalWindow = new List<Window>();

            /// <summary>
            /// One rectangle per canvas that fixWindowOrder inserts just beneath the topmost
            /// visible modal window.
            /// </summary>
            public Rectangle ModalLayer = new Rectangle();

            public Window ActiveWindow;

            /// <summary>
            /// Only the context of the default canvas gets a popup, in InitializeDefaultCanvas.
            /// </summary>
            public Popup Popup;
        }

        /// <summary>
        /// Applied to the default canvas itself, so it sits far beneath siblings that keep the
        /// default z-index.
        /// </summary>
        private const int ZIndex = -10000;

        private const int maxWindowHistory = 5;

        internal const string DragElementName = "Drag";

        internal const string RootElementName = "Root";

        internal const string CloseElementName = "Close";

        internal const string ResizeElementName = "Resize";

        internal const string ContentElementName = "Content";

        internal const string MaximizeElementName = "Maximize";

        /// <summary>
        /// Created in InitializeDragPart only when the template has a Drag part; otherwise it stays
        /// null.
        /// </summary>
        internal MouseHelper dragHelper;

        /// <summary>
        /// Created by the first window ever constructed and reused by all later windows that do not
        /// pick another Canvas.
        /// </summary>
        internal static Canvas _defaultCanvas;

        /// <summary>
        /// Static map from canvas to context, so windows on the same canvas see the same ordering
        /// and activation state.
        /// </summary>
        internal static Dictionary<Canvas, Context> _contexts = new Dictionary<Canvas, Context>();

        internal Canvas _canvas;

        internal Context _context;

        /// <summary>
        /// Last pointer position on the resize border, in the border's own coordinates, corrected
        /// in ResizeMouseMove when the window itself moves.
        /// </summary>
        private Point previousPos = new Point();

        /// <summary>
        /// Each component is -1, 0 or 1 and names the edge being dragged. (0,0) means no resize is
        /// in progress, so mouse moves only update the cursor.
        /// </summary>
        private Point resizeDir;

        /// <summary>
        /// The unclamped size built up from raw pointer movement. Once the pointer has passed a
        /// size limit, it must come back to where clamping began before the size changes again.
        /// </summary>
        private double virtualWidth;

        private double virtualHeight;

        /// <summary>
        /// Bounds saved on maximizing and put back on restoring. Width or Height that were never
        /// set are NaN, so restoring them returns the window to automatic sizing.
        /// </summary>
        private Rect restore;

        /// <summary>
        /// Only ever grows: it holds the largest chrome size seen so far (window size minus content
        /// size), which BoundWidth and BoundHeight treat as a minimum.
        /// </summary>
        private Size minSize;

        /// <summary>
        /// Set at the end of OnCloseComplete. After that, BringToFront, OnIsActiveChanged and Close
        /// do nothing, and Show, ShowModal and the Canvas setter throw.
        /// </summary>
        private bool _hasClosed;

        /// <summary>
        /// Set by Close and cleared when a Closing handler cancels; ChangeVisualStateOpen uses it
        /// to choose Closed or Open.
        /// </summary>
        internal bool _isClosing;

        internal FrameworkElement _elementDrag;

        internal FrameworkElement _elementRoot;

        internal Button _elementClose;

        internal Border _elementResize;

        internal FrameworkElement _elementContent;

        internal Button _elementMaximize;

        /// <summary>
        /// Switch to the Active visual state of the IsActive property.
        /// </summary>
        /// <param name="useTransitions">True to use transitions when updating the visual state, false to not use transitions.</param>
        protected void ChangeVisualStateActive(bool useTransitions) {
            // The two tests are complementary, so exactly one state is entered on each call.
            if(!IsActive) {
                VisualStateHelper.GoToState(this, "Inactive", useTransitions);
            }

            if(IsActive) {
                VisualStateHelper.GoToState(this, "Active", useTransitions);
            }
        }

        /// <summary>
        /// Switch to the Normal or Maximized visual state of the IsMaximized property.
        /// </summary>
        /// <param name="useTransitions">True to use transitions when updating the visual state, false to not use transitions.</param>
        protected void ChangeVisualStateMaximized(bool useTransitions) {
            if(IsMaximized) {
                VisualStateHelper.GoToState(this, "Maximized", useTransitions);
            }

            if(!IsMaximized) {
                VisualStateHelper.GoToState(this, "Normal", useTransitions);
            }
        }

        /// <summary>
        /// Switch to the Open or Closed visual state of the WindowStates group.
        /// </summary>
        /// <param name="useTransitions">True to use transitions when updating the visual state, false to not use transitions.</param>
        protected void ChangeVisualStateOpen(bool useTransitions) {
            // While a close is pending, the Closed state is entered; its storyboard completing is
            // what runs OnCloseComplete.
            if(_isClosing) {
                VisualStateHelper.GoToState(this, "Closed", useTransitions);
                return;
            }
            VisualStateHelper.GoToState(this, "Open", useTransitions);
        }

        /// <summary>
        /// Gets or sets the Left property.
        /// </summary>
        public double Left {
            get {
                return(double)GetValue(LeftProperty);
            }
            set {
                SetValue(LeftProperty, value);
            }
        }

        /// <summary>
        /// LeftProperty property changed handler.
        /// </summary>
        /// <param name="d">Window that changed its Left.</param>
        /// <param name="e">DependencyPropertyChangedEventArgs.</param>
        private static void OnLeftPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            Window source = d as Window;
            double oldValue = (double)e.OldValue;
            double newValue = (double)e.NewValue;
            source.OnLeftChanged(oldValue);
        }

        /// <summary>
        /// Gets or sets the Top property.
        /// </summary>
        public double Top {
            get {
                return(double)GetValue(TopProperty);
            }
            set {
                SetValue(TopProperty, value);
            }
        }

        /// <summary>
        /// TopProperty property changed handler.
        /// </summary>
        /// <param name="d">Window that changed its Top.</param>
        /// <param name="e">DependencyPropertyChangedEventArgs.</param>
        private static void OnTopPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            Window source = d as Window;
            double oldValue = (double)e.OldValue;
            double newValue = (double)e.NewValue;
            source.OnTopChanged(oldValue);
        }

        /// <summary>
        /// Gets or sets the IsActive property.
        /// </summary>
        public bool IsActive {
            get {
                return(bool)GetValue(IsActiveProperty);
            }
            set {
                SetValue(IsActiveProperty, value);
            }
        }

        /// <summary>
        /// IsActiveChanged is raised only while this flag is true.
        /// </summary>
        private bool _throwIsActiveChanged = true;

        /// <summary>
        /// Event for when IsActive changes.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs<bool>> IsActiveChanged;

        /// <summary>
        /// IsActiveProperty property changed handler.
        /// </summary>
        /// <param name="d">Window that changed its IsActive.</param>
        /// <param name="e">DependencyPropertyChangedEventArgs.</param>
        private static void OnIsActivePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            Window source = d as Window;
            bool oldValue = (bool)e.OldValue;
            bool newValue = (bool)e.NewValue;
            // The instance handler runs before the event, so the context's ActiveWindow is already
            // updated when IsActiveChanged subscribers run.
            source.OnIsActiveChanged(oldValue);
            if(source.IsActiveChanged != null && source._throwIsActiveChanged) {
                source.IsActiveChanged(source, new PropertyChangedEventArgs<bool> {
                    OldValue = (bool)e.OldValue,
                    NewValue = (bool)e.NewValue
                });
            }
            source.ChangeVisualStateActive(true);
        }

        /// <summary>
        /// Gets or sets the IsMaximized property.
        /// </summary>
        public bool IsMaximized {
            get {
                return(bool)GetValue(IsMaximizedProperty);
            }
            set {
                SetValue(IsMaximizedProperty, value);
            }
        }

        private bool _throwIsMaximizedChanged = true;

        /// <summary>
        /// Event for when IsMaximized changes.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs<bool>> IsMaximizedChanged;

        /// <summary>
        /// IsMaximizedProperty property changed handler.
        /// </summary>
        /// <param name="d">Window that changed its IsMaximized.</param>
        /// <param name="e">DependencyPropertyChangedEventArgs.</param>
        private static void OnIsMaximizedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            Window source = d as Window;
            bool oldValue = (bool)e.OldValue;
            bool newValue = (bool)e.NewValue;
            // Bounds are changed before the event is raised, so IsMaximizedChanged subscribers
            // already see the maximized or restored size.
            source.OnIsMaximizedChanged(oldValue);
            if(source.IsMaximizedChanged != null && source._throwIsMaximizedChanged) {
                source.IsMaximizedChanged(source, new PropertyChangedEventArgs<bool> {
                    OldValue = (bool)e.OldValue,
                    NewValue = (bool)e.NewValue
                });
            }
            source.ChangeVisualStateMaximized(true);
        }

        /// <summary>
        /// Gets or sets the IsResizable property.
        /// </summary>
        public bool IsResizable {
            get {
                return(bool)GetValue(IsResizableProperty);
            }
            set {
                SetValue(IsResizableProperty, value);
            }
        }

        /// <summary>
        /// IsResizableProperty property changed handler.
        /// </summary>
        /// <param name="d">Window that changed its IsResizable.</param>
        /// <param name="e">DependencyPropertyChangedEventArgs.</param>
        private static void OnIsResizablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            Window source = d as Window;
            bool oldValue = (bool)e.OldValue;
            bool newValue = (bool)e.NewValue;
            source.OnIsResizableChanged(oldValue);
        }

        /// <summary>
        /// Gets or sets the ModalBackground property.
        /// </summary>
        public Brush ModalBackground {
            get {
                return(Brush)GetValue(ModalBackgroundProperty);
            }
            set {
                SetValue(ModalBackgroundProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the ShowMaximizeButton property.
        /// </summary>
        public bool ShowMaximizeButton {
            get {
                return(bool)GetValue(ShowMaximizeButtonProperty);
            }
            set {
                SetValue(ShowMaximizeButtonProperty, value);
            }
        }

        /// <summary>
        /// ShowMaximizeButtonProperty property changed handler.
        /// </summary>
        /// <param name="d">Window that changed its ShowMaximizeButton.</param>
        /// <param name="e">DependencyPropertyChangedEventArgs.</param>
        private static void OnShowMaximizeButtonPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            Window source = d as Window;
            bool oldValue = (bool)e.OldValue;
            bool newValue = (bool)e.NewValue;
            source.OnShowMaximizeButtonChanged(oldValue);
        }

        /// <summary>
        /// Gets or sets the ShowCloseButton property.
        /// </summary>
        public bool ShowCloseButton {
            get {
                return(bool)GetValue(ShowCloseButtonProperty);
            }
            set {
                SetValue(ShowCloseButtonProperty, value);
            }
        }

        /// <summary>
        /// ShowCloseButtonProperty property changed handler.
        /// </summary>
        /// <param name="d">Window that changed its ShowCloseButton.</param>
        /// <param name="e">DependencyPropertyChangedEventArgs.</param>
        private static void OnShowCloseButtonPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            Window source = d as Window;
            bool oldValue = (bool)e.OldValue;
            bool newValue = (bool)e.NewValue;
            source.OnShowCloseButtonChanged(oldValue);
        }

        /// <summary>
        /// Gets or sets the DialogResult property.
        /// </summary>
        public MessageBoxResult DialogResult {
            get {
                return(MessageBoxResult)GetValue(DialogResultProperty);
            }
            set {
                SetValue(DialogResultProperty, value);
            }
        }

        /// <summary>
        /// DialogResultProperty property changed handler.
        /// </summary>
        /// <param name="d">Window that changed its DialogResult.</param>
        /// <param name="e">DependencyPropertyChangedEventArgs.</param>
        private static void OnDialogResultPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            Window source = d as Window;
            MessageBoxResult oldValue = (MessageBoxResult)e.OldValue;
            MessageBoxResult newValue = (MessageBoxResult)e.NewValue;
            source.OnDialogResultChanged(oldValue);
        }

        /// <summary>
        /// The IsMouseOver property.
        /// </summary>
        public static readonly DependencyProperty IsMouseOverProperty = DependencyProperty.Register("IsMouseOver", typeof(bool), typeof(Window), new PropertyMetadata(OnIsMouseOverPropertyChanged));

        /// <summary>
        /// Gets or sets the IsMouseOver property.
        /// </summary>
        public bool IsMouseOver {
            get {
                return(bool)GetValue(IsMouseOverProperty);
            }
            internal set {
                SetValue(IsMouseOverProperty, value);
            }
        }

        private bool _throwIsMouseOverChanged = true;

        /// <summary>
        /// Event for when IsMouseOver changes.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs<bool>> IsMouseOverChanged;

        /// <summary>
        /// IsMouseOverProperty property changed handler.
        /// </summary>
        /// <param name="d">Window that changed its IsMouseOver.</param>
        /// <param name="e">DependencyPropertyChangedEventArgs.</param>
        private static void OnIsMouseOverPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            Window source = d as Window;
            // IsMouseOver has no instance handler; a change only raises the event and refreshes
            // the common visual state.
            if(source.IsMouseOverChanged != null && source._throwIsMouseOverChanged) {
                source.IsMouseOverChanged(source, new PropertyChangedEventArgs<bool> {
                    OldValue = (bool)e.OldValue,
                    NewValue = (bool)e.NewValue
                });
            }
            source.ChangeVisualStateCommon(true);
        }

        /// <summary>
        /// The Title property.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(object), typeof(Window), null);

        /// <summary>
        /// Gets or sets the Title property.
        /// </summary>
        public object Title {
            get {
                return GetValue(TitleProperty);
            }
            set {
                SetValue(TitleProperty, value);
            }
        }

        private void OnLeftChanged(double oldValue) {
            // Only the Canvas.Left actually applied is rounded, which keeps the window on whole
            // pixels. Left itself keeps its fraction, so small drag deltas still add up. For
            // example, Left 10.6 places the window at 11.
            SetValue(Canvas.LeftProperty, Math.Round(Left));
        }

        private void OnTopChanged(double oldValue) {
            // Rounded for the same reason as Canvas.Left in OnLeftChanged.
            SetValue(Canvas.TopProperty, Math.Round(Top));
        }

        private void OnIsActiveChanged(bool oldValue) {
            if(_hasClosed) {
                return;
            }
            // When another window is active, that window is recorded as a previous one, unless it
            // is already the newest entry; the oldest entries are then dropped. For example, with
            // history [A,B,C,D,E] and F active, activating G gives [B,C,D,E,F].
            if(_context.ActiveWindow != this && _context.ActiveWindow != null && _context.PreviousActiveWindows.LastOrDefault() != _context.ActiveWindow) {
                _context.PreviousActiveWindows.Add(_context.ActiveWindow);
                while(_context.PreviousActiveWindows.Count > maxWindowHistory) {
                    _context.PreviousActiveWindows.RemoveAt(0);
                }
            }
            if(IsActive) {
                if(_context.ActiveWindow != this && _context.ActiveWindow != null) {
                    // This re-enters the other window's OnIsActiveChanged while it is still
                    // ActiveWindow. There, the history step is skipped and ActiveWindow is
                    // cleared, and the next line then sets it to this window.
                    _context.ActiveWindow.IsActive = false;
                }
                _context.ActiveWindow = this;
            }
            else {
                // Deactivating a window that is not the active one leaves the context unchanged.
                if(_context.ActiveWindow == this) {
                    _context.ActiveWindow = null;
                }
            }
        }

        private void OnIsMaximizedChanged(bool oldValue) {
            if(IsMaximized) {
                // The current bounds are saved first, then the window is stretched over the whole
                // canvas from its top-left corner.
                restore = new Rect(Left, Top, Width, Height);
                Left = 0.0;
                Top = 0.0;
                Width = _canvas.ActualWidth;
                Height = _canvas.ActualHeight;
            }
            else {
                Left = restore.Left;
                Top = restore.Top;
                Width = restore.Width;
                Height = restore.Height;
            }
            if(_elementResize != null) {
                // The resize border stops taking the mouse while maximized, so a maximized window
                // cannot be resized by dragging.
                _elementResize.IsHitTestVisible = !IsMaximized;
            }
        }

        /// <summary>
        /// Turning resizing off ends any resize in progress. Maximize-button visibility is then
        /// recomputed, because it depends on IsResizable as well; the argument passed is not read.
        /// </summary>
        private void OnIsResizableChanged(bool oldValue) {
            if(_elementResize != null) {
                _elementResize.IsHitTestVisible = IsResizable;
                if(!IsResizable) {
                    ResizeMouseUp();
                }
            }
            OnShowMaximizeButtonChanged(ShowMaximizeButton);
        }

        private void OnShowMaximizeButtonChanged(bool oldValue) {
            if(_elementMaximize != null) {
                // The maximize button is visible only when the window is resizable and the button
                // is enabled.
                _elementMaximize.Visibility = IsResizable && ShowMaximizeButton ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        private void OnShowCloseButtonChanged(bool oldValue) {
            if(_elementClose != null) {
                _elementClose.Visibility = ShowCloseButton ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        private void OnDialogResultChanged(MessageBoxResult oldValue) {
            // Any result other than None closes the window. A change callback only fires on a real
            // change, which is why OnCloseComplete resets the value to None when a close is
            // cancelled.
            if(DialogResult != MessageBoxResult.None) {
                Close();
            }
        }

        /// <summary>
        /// Runs from the constructor. Assigning Canvas registers the window in the default
        /// context's WindowOrder right away, before Show; to use another canvas, set Canvas before
        /// showing the window.
        /// </summary>
        private void SetCustomDefaultValues() {
            InitializeDefaultCanvas();
            IsEnabled = true;
            // A left click anywhere on the window raises it and makes it active.
            MouseLeftButtonDown += (s, e) => {
                BringToFront();
                IsActive = true;
            };
            LostFocus += (s, e) => {
                IsActive = false;
            };
            Canvas = _defaultCanvas;
        }

        protected override void OnGotFocus(RoutedEventArgs e) {
            BringToFront();
            IsActive = true;
        }

        private void InitializeDefaultCanvas() {
            if(_defaultCanvas == null) {
                _defaultCanvas = new Canvas();
                Context c = new Context();
                _contexts[_defaultCanvas] = c;
                // The popup's canvas gets this fixed z-index once, when it is created.
                _defaultCanvas.SetValue(Canvas.ZIndexProperty, ZIndex);
                // A WPF popup is a window of its own: it is laid over the top-left corner of the
                // main page, and its transparent parts let the mouse through.
                c.Popup = new Popup {
                    Child = _defaultCanvas,
                    PlacementTarget = Application.Current.RootVisual,
                    Placement = PlacementMode.Relative,
                    AllowsTransparency = true,
                    IsOpen = true
                };
                // Subscribed once, for the shared canvas. The handler touches only static state,
                // so it does not matter which window instance it belongs to.
                Application.Current.Host.Content.Resized += Content_Resized;
                AttachApplicationRoot();
            }
            else {
                // A page reload puts a new main page in the window; the popup is laid over it.
                _contexts[_defaultCanvas].Popup.PlacementTarget = Application.Current.RootVisual;
                // OnCloseComplete closes the popup when its last window closes; constructing a new
                // window reopens it.
                if(!_contexts[_defaultCanvas].Popup.IsOpen) {
                    _contexts[_defaultCanvas].Popup.IsOpen = true;
                }
            }
        }

        /// <summary>
        /// Runs once the template parts exist. The change handlers that touch those parts are
        /// replayed with the current values. When not maximized, the bounds are reapplied from the
        /// restore rectangle just captured, so they stay as they were.
        /// </summary>
        private void OnAfterApplyTemplate() {
            restore = new Rect(Left, Top, Width, Height);
            OnIsMaximizedChanged(false);
            OnIsResizableChanged(false);
            OnShowMaximizeButtonChanged(false);
            OnShowCloseButtonChanged(false);
            AttachApplicationRoot();
        }

        private void AttachApplicationRoot() {
            // The shared canvas is sized to the application's content area, here and again on each
            // host resize in Content_Resized.
            _defaultCanvas.Width = Application.Current.Host.Content.ActualWidth;
            _defaultCanvas.Height = Application.Current.Host.Content.ActualHeight;
        }

        private void Content_Resized(object sender, EventArgs e) {
            _defaultCanvas.Width = Application.Current.Host.Content.ActualWidth;
            _defaultCanvas.Height = Application.Current.Host.Content.ActualHeight;
        }

        private void InitializeDragPart() {
            dragHelper = new MouseHelper(_elementDrag);
            // The mouse is measured on the canvas, as the position in the handler is.
            dragHelper.RelativeTo = _canvas;
            dragHelper.MouseDoubleClick += (s, e) => {
                // A double-click on the drag area toggles maximize, but only for resizable
                // windows.
                if(IsResizable) {
                    IsMaximized = !IsMaximized;
                }
            };
            dragHelper.MouseDragMove += (s, e) => {
                // Dragging is ignored while maximized, since the window must keep covering the
                // canvas.
                if(!IsMaximized) {
                    Size size = new Size(_canvas.ActualWidth, _canvas.ActualHeight);
                    Point pos = e.GetPosition(_canvas);
                    Point prev = e.PreviousPosition;
                    // Both points are clamped into the canvas before taking the difference, so
                    // pointer travel outside the canvas does not move the window. For example,
                    // with width 800, prev.X 790 and pos.X 850, Left grows by 10, not 60.
                    Left += Math.Min(size.Width, Math.Max(pos.X, 0.0)) - Math.Min(size.Width, Math.Max(prev.X, 0.0));
                    Top += Math.Min(size.Height, Math.Max(pos.Y, 0.0)) - Math.Min(size.Height, Math.Max(prev.Y, 0.0));
                    InvalidateMeasure();
                }
            };
        }

        private void InitializeClosePart() {
            _elementClose.Click += (s, e) => {
                // This does not close directly: the DialogResult change handler calls Close.
                DialogResult = MessageBoxResult.Cancel;
            };
        }

        private void InitializeResizePart() {
            _elementResize.MouseLeftButtonDown += (s, e) => {
                ResizeMouseDown(e.GetPosition(_elementResize));
            };
            _elementResize.MouseMove += (s, e) => {
                ResizeMouseMove(e.GetPosition(_elementResize));
            };
            // Entering the border also updates the cursor, so the resize cursor shows before the
            // first move.
            _elementResize.MouseEnter += (s, e) => {
                ResizeMouseMove(e.GetPosition(_elementResize));
            };
            _elementResize.MouseLeftButtonUp += (s, e) => {
                ResizeMouseUp();
            };
        }

        private void InitializeMaximizePart() {
            _elementMaximize.Click += (s, e) => {
                IsMaximized = !IsMaximized;
            };
        }

        /// <summary>
        /// Capturing the mouse keeps move events coming after the pointer leaves the border. Width
        /// and Height are fixed to the actual size, so the later additions start from real numbers
        /// rather than NaN. A press away from every edge leaves resizeDir at (0,0).
        /// </summary>
        internal void ResizeMouseDown(Point pos) {
            _elementResize.CaptureMouse();
            previousPos = pos;
            resizeDir = ResizeDir(pos);
            Width = virtualWidth = ActualWidth;
            Height = virtualHeight = ActualHeight;
        }

        internal void ResizeMouseMove(Point pos) {
            if(resizeDir != new Point()) {
                // Multiplying by the direction makes outward motion grow the size on every edge.
                // For example, on the left edge with previous X 2 and current X -8, the change is
                // (-1)·(-10) = 10.
                Point change = new Point(resizeDir.X * (pos.X - previousPos.X), resizeDir.Y * (pos.Y - previousPos.Y));
                virtualWidth += change.X;
                virtualHeight += change.Y;
                // Only the part of the requested size that survives the bounds is applied.
                Point actualChange = new Point(BoundWidth(virtualWidth) - Width, BoundHeight(virtualHeight) - Height);
                Width += actualChange.X;
                Height += actualChange.Y;
                if(resizeDir.X < 0.0) {
                    // For left and top edges, the window moves by the applied amount so that the
                    // opposite edge stays put.
                    Left -= actualChange.X;
                }

                if(resizeDir.Y < 0.0) {
                    Top -= actualChange.Y;
                }
                // The border moves with the window, so the pointer's coordinates shift by the same
                // amount. In the example above, the window moves 10 left, so the point at -8 is
                // now at 2, and previousPos becomes -8 + 10 = 2.
                previousPos = new Point(pos.X + (resizeDir.X < 0.0 ? actualChange.X : 0.0), pos.Y + (resizeDir.Y < 0.0 ? actualChange.Y : 0.0));
            }
            else {
                // With no resize in progress, the cursor shows which edge the pointer is on:
                // corners get the hand cursor, sides get a sizing arrow, and the interior gets the
                // plain arrow.
                Point dir = ResizeDir(pos);
                if(dir.X != 0.0 && dir.Y != 0.0) {
                    _elementResize.Cursor = Cursors.Hand;
                }
                else {
                    if(dir.X != 0.0) {
                        _elementResize.Cursor = Cursors.SizeWE;
                    }
                    else {
                        if(dir.Y != 0.0) {
                            _elementResize.Cursor = Cursors.SizeNS;
                        }
                        else {
                            _elementResize.Cursor = Cursors.Arrow;
                        }
                    }
                }
            }
        }

        internal void ResizeMouseUp() {
            _elementResize.ReleaseMouseCapture();
            // Clearing the direction ends the resize; later moves only update the cursor.
            resizeDir = new Point();
        }

        /// <summary>
        /// The edge is found by testing which border-thickness strip the point falls in. For
        /// example, with thickness 4 and width 200, X below 4 gives -1, X at 196 or more gives 1,
        /// and anything else gives 0. The left and top tests win when strips overlap.
        /// </summary>
        private Point ResizeDir(Point pos) {
            Point dir = new Point();
            if(pos.X < _elementResize.BorderThickness.Left) {
                dir.X = -1.0;
            }
            else {
                if(pos.X >= _elementResize.ActualWidth - _elementResize.BorderThickness.Right) {
                    dir.X = 1.0;
                }
            }
            if(pos.Y < _elementResize.BorderThickness.Top) {
                dir.Y = -1.0;
            }
            else {
                if(pos.Y >= _elementResize.ActualHeight - _elementResize.BorderThickness.Bottom) {
                    dir.Y = 1.0;
                }
            }
            return dir;
        }

        private double BoundWidth(double width) {
            // The minimum is the largest of the window's MinWidth, the root's MinWidth and the
            // widest chrome seen so far. The maximum is the smaller of the two MaxWidth values.
            // Math.Min is applied last, so the maximum wins if it is below the minimum.
            minSize.Width = Math.Max(minSize.Width, ActualWidth - _elementContent.ActualWidth);
            double min = Math.Max(MinWidth, Math.Max(_elementRoot.MinWidth, minSize.Width));
            double max = Math.Min(MaxWidth, _elementRoot.MaxWidth);
            return Math.Min(Math.Max(width, min), max);
        }

        private double BoundHeight(double height) {
            // Same rule as BoundWidth, applied to heights.
            minSize.Height = Math.Max(minSize.Height, ActualHeight - _elementContent.ActualHeight);
            double min = Math.Max(MinHeight, Math.Max(_elementRoot.MinHeight, minSize.Height));
            double max = Math.Min(MaxHeight, _elementRoot.MaxHeight);
            return Math.Min(Math.Max(height, min), max);
        }

        /// <summary>
        /// Switch to the enabled or disabled visual state of the IsEnabled property.<br/>Switch to the normal, mouseOver or pressed visual state of the IsMouseOver property.
        /// </summary>
        /// <param name="useTransitions">True to use transitions when updating the visual state, false to not use transitions.</param>
        protected void ChangeVisualStateCommon(bool useTransitions) {
            // Disabled takes precedence over the mouse-over state; otherwise the state follows
            // IsMouseOver.
            if(IsEnabled && !IsMouseOver) {
                VisualStateHelper.GoToState(this, "Normal", useTransitions);
            }
            if(!IsEnabled) {
                VisualStateHelper.GoToState(this, "Disabled", useTransitions);
            }
            if(IsEnabled && IsMouseOver) {
                VisualStateHelper.GoToState(this, "MouseOver", useTransitions);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Window"/> class.
        /// </summary>
        public Window() {
            // The order matters: the default canvas must exist before SetCustomDefaultValues
            // assigns it as this window's Canvas.
            DefaultStyleKey = typeof(Window);
            IsEnabledChanged += delegate(object s, DependencyPropertyChangedEventArgs a) {
                ChangeVisualStateCommon(true);
            };
            SetCustomDefaultValues();
            Loaded += new RoutedEventHandler(Window_Loaded);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e) {
            // Applying the template on Loaded makes sure the parts are wired up even when nothing
            // else has called ApplyTemplate yet.
            ApplyTemplate();
        }

        /// <summary>
        /// The Opened event.
        /// </summary>
        public event EventHandler Opened;

        /// <summary>
        /// The Closed event.
        /// </summary>
        public event EventHandler Closed;

        /// <summary>
        /// The Closing event.
        /// </summary>
        public event CancelEventHandler Closing;

        /// <summary>
        /// Brings Window to front.
        /// </summary>
        public void BringToFront() {
            if(!_hasClosed) {
                // Moving the window to the end of WindowOrder puts it on top of the non-modal
                // windows. Visible modal windows still end up above it in fixWindowOrder.
                _context.WindowOrder.Remove(this);
                _context.WindowOrder.Add(this);
                fixWindowOrder();
            }
        }

        /// <summary>
        /// Position Window relative to another control.
        /// </summary>
        /// <param name="windowAnchor">Anchor the window.</param>
        /// <param name="reference">Reference control.</param>
        /// <param name="referenceAnchor">Anchor in relation to <paramref name="reference"/>.</param>
        public void Position(Anchor windowAnchor, FrameworkElement reference, Anchor referenceAnchor) {
            // Deferred until the next layout pass, so that the window's actual size is known when
            // its position is computed.
            OnLayout(delegate {
                Point position = PopupUtil.TestPosition(this, windowAnchor, reference, referenceAnchor,
                    0.0,
                    0.0);
                try {
                    // The point is computed relative to the root visual and converted into canvas
                    // coordinates. If the transform throws, the unconverted point is used.
                    position = Application.Current.RootVisual.TransformToVisual(_canvas).Transform(position);
                }
                catch {
                }
                Left = position.X;
                Top = position.Y;
            });
        }

        /// <summary>
        /// Centers window on current screen.
        /// </summary>
        public void CenterOnScreen() {
            OnLayout(delegate {
                // For example, a canvas 800 wide and a window 300 wide give Left 250. A window
                // larger than the canvas gets a negative offset.
                Left = (_canvas.ActualWidth - ActualWidth) / 2.0;
                Top = (_canvas.ActualHeight - ActualHeight) / 2.0;
            });
        }

        /// <summary>
        /// Show Window.
        /// </summary>
        public void Show() {
            VerifyCanShow();
            // A repeated Show does not add the window twice; it only makes it visible, active and
            // topmost again.
            if(!_canvas.Children.Contains(this)) {
                _canvas.Children.Add(this);
            }
            Visibility = Visibility.Visible;
            IsActive = true;
            BringToFront();
            ChangeVisualStateOpen(true);
        }

        /// <summary>
        /// Show the window modal.
        /// </summary>
        public void ShowModal() {
            VerifyCanShow();
            // Only a window that is hidden, or not yet on the canvas, may be shown modally; a
            // visible window throws.
            if(_canvas.Children.Contains(this) && Visibility == Visibility.Visible) {
                throw new InvalidOperationException("ShowModal can be called only on hidden windows.");
            }
            if(!_canvas.Children.Contains(this)) {
                _canvas.Children.Add(this);
            }
            // Removing and re-adding makes this window the last, topmost modal window, even if it
            // was listed before.
            _context.ModalWindow.Remove(this);
            _context.ModalWindow.Add(this);
            // Tab cycles within the window, so keyboard focus stays inside the modal window.
            KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.Cycle);
            Visibility = Visibility.Visible;
            // Focus Modal Window
            if(!Focus()) {
                Loaded += (s, e) => {
                    Focus();
                };
            }
            // Stacking comes from the ModalWindow list rather than BringToFront. The modal layer
            // is placed before the window is activated.
            fixWindowOrder();
            IsActive = true;
            ChangeVisualStateOpen(true);
        }

        /// <summary>
        /// Show window maximized.
        /// </summary>
        /// <param name="restorerect">Position to restore the window when unmaximized.</param>
        public void ShowMaximized(Rect restorerect) {
            // The deferred action runs after layout. Setting IsMaximized saves the current bounds
            // into restore, so restore is overwritten again with the caller's rectangle right
            // after.
            OnLayout(delegate {
                IsMaximized = true;
                restore = restorerect;
                Left = 0.0;
                Top = 0.0;
                Width = _canvas.ActualWidth;
                Height = _canvas.ActualHeight;
            });
            // Setting restore immediately as well means that un-maximizing before the deferred
            // action runs also uses the caller's rectangle.
            restore = restorerect;
            if(_elementResize != null) {
                _elementResize.IsHitTestVisible = !IsMaximized;
            }
        }

        /// <summary>
        /// Hides the window by setting <see cref="Window.Visibility"/> to <see cref="Visibility.Collapsed"/>.
        /// </summary>
        public void Hide() {
            Visibility = Visibility.Collapsed;
            // Reordering drops a hidden modal window from the modal-layer calculation, although it
            // stays in the ModalWindow list.
            fixWindowOrder();
        }

        /// <summary>
        /// Close Window.
        /// </summary>
        public void Close() {
            if(_hasClosed) {
                return;
            }
            // Close only starts the closing transition; the window is detached later in
            // OnCloseComplete.
            _isClosing = true;
            ChangeVisualStateOpen(true);
        }

        /// <summary>
        /// Should be called from VisualTransition Completed event.
        /// </summary>
        public void OnOpenComplete(object sender, EventArgs e) {
            IsActive = true;
            if(Opened != null) {
                Opened(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Should be called from VisualTransition Completed event.
        /// </summary>
        public void OnCloseComplete(object sender, EventArgs e) {
            // Closing subscribers can cancel. The result is then reset to None, so the same
            // DialogResult can trigger Close again, and the Open state is re-entered.
            if(Closing != null) {
                CancelEventArgs cancelArgs = new CancelEventArgs();
                Closing(this, cancelArgs);
                if(cancelArgs.Cancel) {
                    DialogResult = MessageBoxResult.None;
                    _isClosing = false;
                    ChangeVisualStateOpen(true);
                    return;
                }
            }
            // From here on, the window is removed from every list in its context.
            _context.ModalWindow.Remove(this);
            if(_context.ActiveWindow == this) {
                _context.ActiveWindow = null;
            }
            // Remove takes out one occurrence per call, so the loop runs until none is left.
            while(_context.PreviousActiveWindows.Remove(this)) {
                // remove all
            }
            if(_context.PreviousActiveWindows.Count > 0) {
                // The most recent earlier window is reactivated, which runs that window's own
                // OnIsActiveChanged.
                _context.PreviousActiveWindows.Last().IsActive = true;
            }
            _context.WindowOrder.Remove(this);
            fixWindowOrder();
            _canvas.SizeChanged -= CanvasSizeChanged;
            _canvas.Children.Remove(this);
            _hasClosed = true;
            if(Closed != null) {
                Closed(this, EventArgs.Empty);
            }
            // Only the default canvas has a popup; it is hidden once no window remains in its
            // context.
            if(_context.WindowOrder.Count == 0 && _context.Popup != null) {
                _context.Popup.IsOpen = false;
            }
        }

        /// <summary>
        /// Gets or sets canvas the window belongs to.
        /// </summary>
        public Canvas Canvas {
            get {
                return _canvas;
            }
            set {
                if(value == null) {
                    throw new ArgumentNullException("value");
                }
                // The canvas can be changed only before the window is added to its canvas and
                // before it has closed.
                if(_hasClosed || _canvas != null && _canvas.Children.Contains(this)) {
                    throw new InvalidOperationException("Cannot change Canvas when window has opened");
                }
                if(_canvas != null) {
                    // The window leaves the old context's ordering before joining the new one.
                    _canvas.SizeChanged -= CanvasSizeChanged;
                    _context.WindowOrder.Remove(this);
                    fixWindowOrder();
                }
                _canvas = value;
                _canvas.SizeChanged += CanvasSizeChanged;
                // The first window on a new canvas creates that canvas's context.
                if(!_contexts.TryGetValue(_canvas, out _context)) {
                    _contexts[_canvas] = _context = new Context();
                }
                _context.WindowOrder.Add(this);
                // Called directly to fit the window and modal layer to the new canvas; the handler
                // does not read its event arguments.
                CanvasSizeChanged(_canvas, null);
                fixWindowOrder();
            }
        }

        private void VerifyCanShow() {
            if(_hasClosed) {
                throw new InvalidOperationException("Cannot call Show or ShowModal after window has closed.");
            }
        }

        /// <summary>
        /// Example: WindowOrder [A,B,C,D] with visible modal windows [C,D] gives A 0, B 1 and then
        /// modal C 4, D 5. D is then lifted to 7 and the layer is placed at 6, so only the newest
        /// modal window sits above the shade.
        /// </summary>
        private void fixWindowOrder() {
            int order = 0;
            foreach(Window w in _context.WindowOrder) {
                w.SetValue(Canvas.ZIndexProperty, order++);
            }
            // The layer is removed first so the canvas holds at most one copy; it is re-added only
            // while a modal window is visible.
            _canvas.Children.Remove(_context.ModalLayer);
            {
            var list = _context.ModalWindow.Where(w => w.Visibility == Visibility.Visible).ToList();
            if(list.Count > 0) {
                foreach(Window w in list) {
                    w.SetValue(Canvas.ZIndexProperty, order++);
                }
                list.Last().SetValue(Canvas.ZIndexProperty, order + 1);
                // The shade uses the ModalBackground of the topmost modal window.
                _context.ModalLayer.Fill = list.Last().ModalBackground;
                _context.ModalLayer.SetValue(Canvas.ZIndexProperty, order);
                _canvas.Children.Add(_context.ModalLayer);
            }}
        }

        private void OnLayout(Action a) {
            EventHandler handler = null;
            handler = delegate {
                // The handler unsubscribes itself before running, so the action runs once, on the
                // first layout pass after this call.
                LayoutUpdated -= handler;
                a();
            };
            LayoutUpdated += handler;
            // Invalidating the measure forces a layout pass, so LayoutUpdated fires.
            InvalidateMeasure();
        }

        internal void CanvasSizeChanged(object sender, SizeChangedEventArgs e) {
            if(IsMaximized) {
                // A maximized window keeps covering the whole canvas as it resizes.
                Width = Canvas.ActualWidth;
                Height = Canvas.ActualHeight;
            }
            else {
                // The right and bottom edges are clamped first and the left and top edges after,
                // so an oversized window ends up at 0. For example, with canvas 500, window 600
                // and Left 50, Left becomes -100 and then 0.
                if(Left + ActualWidth > Canvas.ActualWidth) {
                    Left = Canvas.ActualWidth - ActualWidth;
                }
                if(Top + ActualHeight > Canvas.ActualHeight) {
                    Top = Canvas.ActualHeight - ActualHeight;
                }
                if(Left < 0.0) {
                    Left = 0.0;
                }
                if(Top < 0.0) {
                    Top = 0.0;
                }
            }
            _context.ModalLayer.Width = Canvas.ActualWidth;
            _context.ModalLayer.Height = Canvas.ActualHeight;
            // Clipping to the canvas bounds keeps a window dragged partly outside from drawing
            // beyond the canvas.
            _canvas.Clip = new RectangleGeometry {
                Rect = new Rect(0.0, 0.0, _canvas.ActualWidth, _canvas.ActualHeight)
            };
            fixWindowOrder();
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate() {
            // Missing-part errors are collected here across all parts and checked together after
            // the lookups.
            string errors = string.Empty;
            base.OnApplyTemplate();
            // Get Parts
            _elementDrag = GetTemplateChild<FrameworkElement>(DragElementName, false, ref errors);
            if(_elementDrag != null) {
                InitializeDragPart();
            }
            _elementRoot = GetTemplateChild<FrameworkElement>(RootElementName, true, ref errors);
            _elementClose = GetTemplateChild<Button>(CloseElementName, false, ref errors);
            if(_elementClose != null) {
                InitializeClosePart();
            }
            _elementResize = GetTemplateChild<Border>(ResizeElementName, false, ref errors);
            if(_elementResize != null) {
                InitializeResizePart();
            }
            _elementContent = GetTemplateChild<FrameworkElement>(ContentElementName, true, ref errors);
            _elementMaximize = GetTemplateChild<Button>(MaximizeElementName, false, ref errors);
            if(_elementMaximize != null) {
                InitializeMaximizePart();
            }
            if(!string.IsNullOrEmpty(errors)) {
                // In the designer, an incomplete template only skips the storyboard and state
                // setup; at run time it throws.
                if(!System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) {
                    throw new InvalidOperationException(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Template cannot be applied to {0}.\nDetails: {1}", GetType().Name, errors));
                }
                return;
            }
            // The Open and Closed storyboards drive the life cycle. If the template has no Closed
            // storyboard, OnCloseComplete never runs and Close never finishes. A WPF storyboard
            // hands its Completed handlers to the clock it starts, so they are attached before
            // the Open state is entered.
            Storyboard sb = Utilities.GetStoryBoard(_elementRoot, "WindowStates", "Closed");
            if(sb != null) {
                sb.Completed += OnCloseComplete;
            }
            sb = Utilities.GetStoryBoard(_elementRoot, "WindowStates", "Open");
            if(sb != null) {
                sb.Completed += OnOpenComplete;
            }
            // The bounds and part visibility are applied before the Open state starts, so the
            // opening transition shows the final layout.
            ChangeVisualStateActive(true);
            ChangeVisualStateMaximized(true);
            OnAfterApplyTemplate();
            ChangeVisualStateOpen(true);
        }

        /// <summary>
        /// as T yields null when a part is absent or of another type. Utilities.VerifyTemplateChild
        /// receives whether the part is required and the shared errors string, and OnApplyTemplate
        /// treats any non-empty result as failure.
        /// </summary>
        private T GetTemplateChild<T>(string childName, bool required, ref string errors) where T : class {
            DependencyObject d = this.GetTemplateChild(childName);
            Utilities.VerifyTemplateChild(typeof(T), "template part", childName, d, required, ref errors);
            return d as T;
        }
    }
}
