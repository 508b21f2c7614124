using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Media;
using ObraTra.Client.Toolkit.Utilities;
using System.Windows.Input;
using System.Globalization;
using System.ComponentModel.DataAnnotations;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;

namespace ObraTra.Client.Toolkit.Controls
{
    /// <summary>
    /// A panel used for gathering user input. Can be used as an numeric or alphanumeric scratchpad.
    /// </summary>
    [TemplatePart(Name = RootElementName, Type = typeof(FrameworkElement))]
    [TemplatePart(Name = DragElementName, Type = typeof(FrameworkElement))]
    [TemplatePart(Name = ResizeElementName, Type = typeof(Border))]
    [TemplatePart(Name = LabelElementName, Type = typeof(TextBlock))]
    [TemplatePart(Name = InputElementName, Type = typeof(System.Windows.Controls.TextBox))]
    [TemplatePart(Name = MaskInputElementName, Type = typeof(System.Windows.Controls.PasswordBox))]
    [TemplatePart(Name = ValueRangeElementName, Type = typeof(FrameworkElement))]
    [TemplateVisualState(Name = "Open", GroupName = "WindowStates")]
    [TemplateVisualState(Name = "Closed", GroupName = "WindowStates")]
    public class Scratchpad : Control
    {
        #region Public Properties

        /// <summary>
        /// Identifies the Title dependency property.
        /// </summary>
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register(
                "Title",
                typeof(string),
                typeof(Scratchpad),
                new PropertyMetadata("Scratchpad"));

        /// <summary>
        /// Identifies the Minimum dependency property. NaN, the default, is "no bound" to
        /// ScratchpadValidation.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register(
                "Minimum",
                typeof(double),
                typeof(Scratchpad),
                new PropertyMetadata(double.NaN));

        /// <summary>
        /// Identifies the Maximum dependency property. NaN, the default, is "no bound".
        /// </summary>
        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register(
                "Maximum",
                typeof(double),
                typeof(Scratchpad),
                new PropertyMetadata(double.NaN));

        /// <summary>
        /// Identifies the Left dependency property.
        /// </summary>
        public static readonly DependencyProperty LeftProperty =
            DependencyProperty.Register(
                "Left",
                typeof(double),
                typeof(Scratchpad),
                new PropertyMetadata(OnLeftPropertyChanged));

        /// <summary>
        /// Forwards the change to the instance so that Left is mirrored onto Canvas.Left.
        /// </summary>
        private static void OnLeftPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Scratchpad scratchpad = d as Scratchpad;
            scratchpad.OnLeftChanged();
        }

        /// <summary>
        /// Identifies the Top dependency property.
        /// </summary>
        public static readonly DependencyProperty TopProperty =
            DependencyProperty.Register(
                "Top",
                typeof(double),
                typeof(Scratchpad),
                new PropertyMetadata(OnTopPropertyChanged));

        private static void OnTopPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Scratchpad scratchpad = d as Scratchpad;
            scratchpad.OnTopChanged();
        }

        /// <summary>
        /// Identifies the ModalBackground dependency property.
        /// </summary>
        public static readonly DependencyProperty ModalBackgroundProperty =
            DependencyProperty.Register(
                "ModalBackground",
                typeof(System.Windows.Media.Brush),
                typeof(Scratchpad),
                null);

        /// <summary>
        /// Identifies the TextAlignment dependency property.
        /// </summary>
        public static readonly DependencyProperty TextAlignmentProperty =
            DependencyProperty.Register(
                "TextAlignment",
                typeof(TextAlignment),
                typeof(Scratchpad),
                null);

        /// <summary>
        /// Gets or sets the scratchpad title.
        /// </summary>
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the minimum value allowed when using a numeric scratchpad.
        /// </summary>
        public double Minimum
        {
            get { return (double)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        /// <summary>
        /// Gets or sets the maximum value allowed when using a numeric scratchpad.
        /// </summary>
        public double Maximum
        {
            get { return (double)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        /// <summary>
        /// Gets or sets the scratchpad's position from the left.
        /// </summary>
        public double Left
        {
            get { return (double)GetValue(LeftProperty); }
            set { SetValue(LeftProperty, value); }
        }

        /// <summary>
        /// Gets or sets the scratchpad's position from the top.
        /// </summary>
        public double Top
        {
            get { return (double)GetValue(TopProperty); }
            set { SetValue(TopProperty, value); }
        }

        /// <summary>
        /// Gets or sets the modal background color.
        /// </summary>
        public Brush ModalBackground
        {
            get { return (Brush)GetValue(ModalBackgroundProperty); }
            set { SetValue(ModalBackgroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets the text alignment.
        /// </summary>
        public TextAlignment TextAlignment
        {
            get { return (TextAlignment)GetValue(TextAlignmentProperty); }
            set { SetValue(TextAlignmentProperty, value); }
        }

        private void OnLeftChanged()
        {
            // The scratchpad sits on the popup canvas, so Left and Top only move it by way of the
            // canvas attached properties.
            SetValue(Canvas.LeftProperty, Left);
        }

        private void OnTopChanged()
        {
            SetValue(Canvas.TopProperty, Top);
        }

        #endregion

        #region Resize Functions

        /// <summary>
        /// Capturing the mouse keeps move events arriving while the pointer leaves the thin border
        /// during a drag.
        /// </summary>
        internal void ResizeMouseDown(Point pos)
        {
            m_resize.CaptureMouse();
            previousPos = pos;
            resizeDir = ResizeDir(pos);

            // Pins Width and Height to the rendered size so the deltas below start from real
            // values rather than NaN.
            virtualWidth = Width = ActualWidth;
            virtualHeight = Height = ActualHeight;
        }

        internal void ResizeMouseMove(Point pos)
        {
            // A non-default direction means a resize drag is in progress; otherwise the move only
            // updates the hover cursor.
            if (resizeDir != default(Point))
            {
                // Direction is -1, 0 or 1 per axis; a negative value flips the delta so dragging
                // the left or top edge outward grows the panel.
                var delta = new Point(resizeDir.X * (pos.X - previousPos.X), resizeDir.Y * (pos.Y - previousPos.Y));
                // The virtual size keeps following the pointer even below the minimum, so the edge
                // stays under the cursor when the panel grows back.
                virtualWidth += delta.X;
                virtualHeight += delta.Y;

                // Applies only the part of the change that the minimum allows, e.g. virtual 80,
                // MinWidth 100, Width 100 gives an actual delta of 0.
                var actualDelta = new Point(BoundWidth(virtualWidth) - Width, BoundHeight(virtualHeight) - Height);
                Width += actualDelta.X;
                Height += actualDelta.Y;

                // Growing from the left or top edge must move the origin by the same amount so the
                // opposite edge stays put.
                if (resizeDir.X < 0) Left -= actualDelta.X;
                if (resizeDir.Y < 0) Top -= actualDelta.Y;

                // Shifts the reference point by the applied move, because the border itself moved
                // under the pointer.
                previousPos = new Point(
                    pos.X + (resizeDir.X < 0 ? actualDelta.X : 0),
                    pos.Y + (resizeDir.Y < 0 ? actualDelta.Y : 0));
            }
            else
            {
                var resize = ResizeDir(pos);
                // A corner hit on both axes shows the hand cursor, since there is no diagonal size
                // cursor here.
                if (resize.X != 0 && resize.Y != 0)
                {
                    m_resize.Cursor = Cursors.Hand;
                }
                else if (resize.X != 0)
                {
                    m_resize.Cursor = Cursors.SizeWE;
                }
                else if (resize.Y != 0)
                {
                    m_resize.Cursor = Cursors.SizeNS;
                }
                else
                {
                    m_resize.Cursor = Cursors.Arrow;
                }
            }
        }

        internal void ResizeMouseUp()
        {
            m_resize.ReleaseMouseCapture();
            // Resets the direction so later moves only update the cursor.
            resizeDir = default(Point);
        }

        private Point resizeDir;

        /// <summary>
        /// Maps a point inside the resize border to an edge direction; points inside the inner area
        /// give (0,0).
        /// </summary>
        private Point ResizeDir(Point pos)
        {
            Point resize = default(Point);
            if (pos.X < m_resize.BorderThickness.Left)
            {
                resize.X = -1;
            }
            else if (pos.X >= m_resize.ActualWidth - m_resize.BorderThickness.Right)
            {
                resize.X = 1;
            }

            if (pos.Y < m_resize.BorderThickness.Top)
            {
                resize.Y = -1;
            }
            else if (pos.Y >= m_resize.ActualHeight - m_resize.BorderThickness.Bottom)
            {
                resize.Y = 1;
            }
            return resize;
        }

        /// <summary>
        /// Only a lower bound from the root's MinWidth applies; there is no maximum.
        /// </summary>
        private double BoundWidth(double width)
        {
            return Math.Max(width, m_root.MinWidth);
        }

        private double BoundHeight(double height)
        {
            return Math.Max(height, m_root.MinHeight);
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Negative z-index puts the popup canvas behind sibling elements that have a higher
        /// z-index.
        /// </summary>
        private const int ZIndex = -10000;
        private bool _isClosing;
        private bool _scratchPadEnter;
        private string _stringValue;
        private Popup _popUp;
        private Canvas _canvas;
        private Rectangle _modal;
        private double virtualWidth;
        private double virtualHeight;
        private Point previousPos = default(Point);

        internal const string RootElementName = "Root";
        internal const string DragElementName = "Drag";
        internal const string ResizeElementName = "Resize";
        internal const string LabelElementName = "Label";
        internal const string InputElementName = "Input";
        internal const string MaskInputElementName = "MaskInput";
        internal const string ValueRangeElementName = "ValueRange";

        internal FrameworkElement m_root;
        internal FrameworkElement m_drag;
        internal Border m_resize;
        internal TextBlock m_label;
        internal TextBox m_input;
        internal PasswordBox m_maskInput;
        internal FrameworkElement m_valueRange;

        #endregion

        #region Construct

        /// <summary>
        /// Initializes a new instance of the Scratchpad class.
        /// </summary>
        public Scratchpad()
        {
            this.DefaultStyleKey = typeof(Scratchpad);
            this.Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the Scratchpad class.
        /// </summary>
        public Scratchpad(Panel p)
        {
            this.DefaultStyleKey = typeof(Scratchpad);
            this.Display = p;
            this.Initialize();
        }

        /// <summary>
        /// Builds the popup, the canvas and the modal rectangle once, and attaches the popup to the
        /// display or the plugin host.
        /// </summary>
        private void Initialize()
        {
            //aplication canvas using popup
            if (_canvas == null)
            {
                _modal = new Rectangle();

                _canvas = new Canvas();

                _canvas.SizeChanged += new SizeChangedEventHandler(CanvasSizeChanged);

                _canvas.SetValue(Canvas.ZIndexProperty, ZIndex);

                // The popup opens at once, but it stays empty until Show adds the modal rectangle
                // and the scratchpad to the canvas. A WPF popup is a window of its own: it is laid
                // over the top-left corner of the display panel (or of the main page), and its
                // transparent parts let the mouse through.
                _popUp = new Popup
                {
                    Child = _canvas,
                    PlacementTarget = Display ?? Application.Current.RootVisual,
                    Placement = PlacementMode.Relative,
                    AllowsTransparency = true,
                    IsOpen = true
                };

                _popUp.Closed += new EventHandler(PopUp_Closed);

                AttachControl();
            }

            this.IsHitTestVisible = true;

            this.Loaded += new RoutedEventHandler(Scratchpad_Loaded);
            
            // Any click on the panel sends focus back to the text input.
            this.MouseLeftButtonDown += (s, e) =>
            {
                m_input.Focus();
            };
        }

        #endregion

        #region PopUp Events

        /// <summary>
        /// Closing the popup runs the same close path as the Closed storyboard, so the result
        /// delegate and the Closed event fire on either route.
        /// </summary>
        private void PopUp_Closed(object sender, EventArgs e)
        {
            OnCloseComplete(sender,e);

            if (Display != null)
            {
                // Removes the popup that AttachControl added to the display panel.
                Display.Children.Remove(_popUp);
            }
        }

        /// <summary>
        /// Keeps the panel inside the canvas after a resize, then stretches the modal rectangle and
        /// clips to the area right and below ClipPoint.
        /// </summary>
        private void CanvasSizeChanged(object sender, SizeChangedEventArgs e)
        {

            // The right and bottom checks run before the left and top ones, so when the canvas is
            // smaller than the panel the ClipPoint side wins.
            if (Left + ActualWidth + ClipPoint.X > _canvas.ActualWidth)
            {
                Left = _canvas.ActualWidth - ActualWidth - ClipPoint.X;
            }

            if (Top + ActualHeight + ClipPoint.Y > _canvas.ActualHeight)
            {
                Top = _canvas.ActualHeight - ActualHeight - ClipPoint.Y;
            }

            if (Left < ClipPoint.X)
            {
                Left = ClipPoint.X;
            }

            if (Top < ClipPoint.Y)
            {
                Top = ClipPoint.Y;
            }

            _modal.Width = _canvas.ActualWidth;
            _modal.Height = _canvas.ActualHeight;
            // The clip hides everything above and left of ClipPoint, e.g. ClipPoint (50,20) on an
            // 800x600 canvas leaves a 750x580 visible area.
            _canvas.Clip = new RectangleGeometry
            {
                Rect = new Rect(ClipPoint.X, ClipPoint.Y, _canvas.ActualWidth - ClipPoint.X, _canvas.ActualHeight - ClipPoint.Y)
            };
        }

        #endregion

        /// <summary>
        /// Runs after control template is instantiated.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Every template part is required; a template missing one of them fails with a null
            // reference below.
            m_root = GetTemplateChild(RootElementName) as FrameworkElement;
            m_root.DataContext = this;
            m_drag = GetTemplateChild(DragElementName) as FrameworkElement;
            m_resize = GetTemplateChild(ResizeElementName) as Border;
            m_label = GetTemplateChild(LabelElementName) as TextBlock;
            m_input = GetTemplateChild(InputElementName) as System.Windows.Controls.TextBox;
            m_maskInput = GetTemplateChild(MaskInputElementName) as System.Windows.Controls.PasswordBox;
            m_valueRange = GetTemplateChild(ValueRangeElementName) as FrameworkElement;

            m_input.KeyDown += Input_KeyDown;
            m_input.KeyUp += Input_KeyUp;
            m_input.TextChanged += Input_TextChanged;
            m_maskInput.KeyDown += Input_KeyDown;
            m_maskInput.KeyUp += Input_KeyUp;
            m_maskInput.PasswordChanged += MaskInput_PasswordChanged;
            // Uses '#' as the mask character; the bound label updates depend on the PasswordBox
            // binding update in ValidateMaskInput.
            m_maskInput.PasswordChar = '#';     // Set this to something other than "*" so that\
                                                // the getBindingExpression(TextBox.TextProperty).UpdateSource in the 
                                                // MaskInputChanged will actually update
                                                // ObraTra Data UI/HMI label bindings

            InitializeDragPart();
            InitializeResizePart();

            // Starts in the Open state; the Closed storyboard's completion drives the close
            // cleanup below.
            ChangeVisualStateOpen(true);

            Storyboard closeStoryboard = Toolkit.Utilities.Utilities.GetStoryBoard(m_root, "WindowStates", "Closed");

            if (closeStoryboard != null)
            {
                closeStoryboard.Completed += OnCloseComplete;
            }
        }

        /// <summary>
        /// Update the visual state of the control when its template is changed
        /// </summary>
        protected void ChangeVisualStateOpen(bool useTransitions)
        {
            // _isClosing is set by Escape or by a valid Enter before this is called.
            if (_isClosing)
            {
                Toolkit.Utilities.VisualStateHelper.GoToState(this, "Closed", useTransitions);
            }
            else
            {
                Toolkit.Utilities.VisualStateHelper.GoToState(this, "Open", useTransitions);
            }
        }

        /// <summary>
        /// Occurs when a Scratchpad is closed.
        /// </summary>
        public event EventHandler Closed;

        /// <summary>
        /// Handles the validation function.
        /// </summary>
        /// <param name="value">A string value entered on the scratchpad.</param>
        /// <param name="context">A ValidationContext.</param>
        /// <returns>Returns a ValidationResult.</returns>
        public delegate ValidationResult CustomHandler(string value, ValidationContext context);

        //delegate so that scratchpad can be bound to a class method
        /// <summary>
        /// Handles the value entered on the scratchpad.
        /// </summary>
        /// <param name="result">A string argument.</param>
        public delegate void ScratchpadEnterDelegate(string result);

        //scratchpad can accept a function to pass the results back to the calling method
        /// <summary>
        /// Allows for a method to be called on scratchpad enter.
        /// </summary>
        public ScratchpadEnterDelegate OnScratchpadEnter;

        /// <summary>
        /// Allows a class method to be passed to the scratchpad.
        /// </summary>
        public CustomHandler CustomValidator;

        /// <summary>
        /// Gets the display Panel of the scratchpad.
        /// </summary>
        private Panel Display { get; set; }

        /// <summary>
        /// Handles the attaching of the popup
        /// </summary>
        private void AttachControl()
        {
            // In design mode nothing is attached and the canvas keeps no size.
            if (!Extensions.IsInDesignMode(this))
            {
                if (Display != null)
                {
                    Display.Children.Add(_popUp);
                    Display.SizeChanged += new SizeChangedEventHandler(Content_Resized);
                }
                else
                {
                    Application.Current.Host.Content.Resized += new EventHandler(Content_Resized);
                }

                // Sizes the canvas once right away, since no resize event has fired yet.
                Content_Resized(null, null);
            }
        }

        private void Input_TextChanged(object sender, TextChangedEventArgs e)
        {
            ValidateInput();
        }

        private void MaskInput_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ValidateMaskInput();
        }

        /// <summary>
        /// Check for validation
        /// </summary>
        private void ValidateInput()
        {
            // Pushes the text to its bound source at once so validation errors appear while
            // typing; this needs the template to bind Text.
            m_input.GetBindingExpression(System.Windows.Controls.TextBox.TextProperty).UpdateSource();
        }

        private void ValidateMaskInput()
        {
            // WPF's PasswordBox.Password cannot be bound, so the template binds Tag, which takes
            // the password here before it is pushed to its source.
            m_maskInput.SetCurrentValue(FrameworkElement.TagProperty, m_maskInput.Password);
            m_maskInput.GetBindingExpression(FrameworkElement.TagProperty).UpdateSource();
        }

        /// <summary>
        /// Handles KeyDown events for the text box.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Input_KeyDown(object sender, KeyEventArgs e)
        {
            Key key = e.Key;

            // Numeric mode blocks every key on KeyDown except the digit rows and one decimal
            // point.
            if (IsNumericScratchPad)
            {
                if (key == Key.Decimal)
                {
                    // Allows only one decimal point in the text.
                    if (m_input.Text.IndexOf(".", StringComparison.Ordinal) != -1)
                    {
                        e.Handled = true;
                    }
                }
                else
                {
                    // Only the digit rows D0 to D9 and NumPad0 to NumPad9 pass.
                    if (((Key.D0 <= key && key <= Key.D9) || (Key.NumPad0 <= key && key <= Key.NumPad9)) == false)
                    {
                        e.Handled = true;
                        return;
                    }

                    //automatically remove an initial 0
                    if (m_input.Text.Length == 1 && (m_input.Text).Equals("0", StringComparison.Ordinal))
                    {
                        m_input.Text = "";
                    }
                }
            }
        }

        /// <summary>
        /// Handles KeyUp events for the text box.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Input_KeyUp(object sender, KeyEventArgs e)
        {
            Key key = e.Key;

            // ESC
            if (key == Key.Escape)
            {
                //set state to close
                _isClosing = true;
                ChangeVisualStateOpen(true);
                return;
            }

            // enter key
            if (key == Key.Enter)
            {
                // Enter closes the panel only when the active input's binding reports no
                // validation error.
                bool hasErrors;
                if (IsMaskInput)
                {
                    ValidateMaskInput();
                    hasErrors = Validation.GetHasError(m_maskInput);
                }
                else
                {
                    ValidateInput();
                    hasErrors = Validation.GetHasError(m_input);
                }

                if (!hasErrors)
                {
                    //set state to close
                    _isClosing = true;
                    // Marks the close as a confirmed entry so OnCloseComplete hands the value
                    // back; Escape leaves this false.
                    _scratchPadEnter = true;
                    ChangeVisualStateOpen(true);
                }

                return;
            }

            if (IsNumericScratchPad)
            {
                // Check for '-' key pressed
                if (key == Key.Subtract || key == Key.OemMinus)
                {
                    string minus = Convert.ToString("-", CultureInfo.CurrentCulture);
                    // The sign toggles only when there is a value other than a lone "0".
                    if (m_input.Text.Length > 1 || (m_input.Text.Length == 1 && string.Compare(m_input.Text, "0", StringComparison.Ordinal) != 0))
                    {
                        // Keeps the caret over the same digit after a sign is added or removed.
                        int selectedIndex = m_input.SelectionStart;
                        if (string.Compare((m_input.Text).Substring(0, 1), minus, StringComparison.Ordinal) == 0) //First char is '-' sign.
                        {
                            m_input.Text = (m_input.Text).Substring(1, (m_input.Text).Length - 1);
                            if (selectedIndex > 0) selectedIndex--;
                        }
                        else
                        {
                            // An InputLength of 0 means no limit; otherwise the sign must still
                            // fit inside the maximum length.
                            if (InputLength == 0 || m_input.Text.Length + 1 <= InputLength)
                            {
                                m_input.Text = (m_input.Text).Insert(0, minus); //Insert '-' sign at the beginning.
                                selectedIndex++;
                            }
                        }
                        m_input.SelectionStart = selectedIndex;
                    }
                    // The minus key is always handled here, so its own character never reaches the
                    // text.
                    e.Handled = true;
                }
                else
                {
                    //only allow keys 0-9
                    if (((Key.D0 <= key && key <= Key.D9) || (Key.NumPad0 <= key && key <= Key.NumPad9)) == false)
                    {
                        e.Handled = true;
                    }
                }
            }
        }

        #region Resize Events

        /// <summary>
        /// Handles the resize events for a resizable scratchpad.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Content_Resized(object sender, EventArgs e)
        {
            // Matches the canvas to the display panel, or to the whole plugin area when there is
            // no panel.
            if (Display != null)
            {
                _canvas.Width = Display.ActualWidth;
                _canvas.Height = Display.ActualHeight;
            }
            else
            {
                _canvas.Width = Application.Current.Host.Content.ActualWidth;
                _canvas.Height = Application.Current.Host.Content.ActualHeight;
            }
        }

        /// <summary>
        /// Handles loaded events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Scratchpad_Loaded(object sender, RoutedEventArgs e)
        {
            // Forces the template in so the part fields are set before they are used.
            ApplyTemplate();
            // A MaxLength of 0 means no limit, which matches InputLength's default.
            m_input.MaxLength = InputLength;
            m_maskInput.MaxLength = InputLength;

            // Masking applies only to text entry; a numeric pad always clears IsMaskInput so the
            // plain text is returned.
            if (IsMaskInput && !IsNumericScratchPad)
            {
                m_input.Visibility = Visibility.Collapsed;
                m_maskInput.Visibility = Visibility.Visible;
                m_maskInput.Focus();
            }
            else
            {
                IsMaskInput = false;
                m_input.Visibility = Visibility.Visible;
                m_maskInput.Visibility = Visibility.Collapsed;
                m_input.Focus();
            }
        }


        /// <summary>
        /// Initialize drag template part behavior
        /// </summary>
        private void InitializeDragPart()
        {
            var dragHelper = new MouseHelper(m_drag);
            // Drag positions are taken on the popup's canvas, as the position in the handler is.
            dragHelper.RelativeTo = _canvas;

            dragHelper.MouseDragMove +=
                (s, e) =>
                {
                    Size parentSize = new Size(_canvas.ActualWidth, _canvas.ActualHeight);
                    Point pos = e.GetPosition(_canvas);
                    Point prev = e.PreviousPosition;

                    // Both points are clamped to the canvas before taking the difference, so
                    // dragging outside it stops moving the panel.
                    Left += Math.Min(parentSize.Width, Math.Max(pos.X, 0)) - Math.Min(parentSize.Width, Math.Max(prev.X, 0));
                    Top += Math.Min(parentSize.Height, Math.Max(pos.Y, 0)) - Math.Min(parentSize.Height, Math.Max(prev.Y, 0));

                    InvalidateMeasure();
                };
        }

        /// <summary>
        /// Initialize resize template part behavior
        /// </summary>
        private void InitializeResizePart()
        {
            //incorporate resizing features
            m_resize.MouseLeftButtonDown +=
                (s, e) => ResizeMouseDown(e.GetPosition(m_resize));

            // Both moving and entering the border refresh the edge cursor.
            m_resize.MouseMove +=
                (s, e) => ResizeMouseMove(e.GetPosition(m_resize));

            m_resize.MouseEnter +=
                (s, e) => ResizeMouseMove(e.GetPosition(m_resize));

            m_resize.MouseLeftButtonUp +=
                (s, e) => ResizeMouseUp();

        }

        /// <summary>
        /// Makes a callback to a function to handle layouts without flickering
        /// </summary>
        /// <param name="a">A delegated function.</param>
        private void OnLayout(Action a)
        {
            EventHandler handler = null;
                 handler = (s, e) =>
                               {
                                   // Detaches first so the handler runs only once.
                                   LayoutUpdated -= handler;
                                   a();
                               };
            LayoutUpdated += handler;
            InvalidateMeasure();
        }

        /// <summary>
        /// Called when the close and fade out animations are complete.
        /// </summary>
        private void OnCloseComplete(object sender, EventArgs e)
        {
            if (OnScratchpadEnter != null)
            {
                // Errors thrown by the caller's delegate appear in a dialog box and do not stop
                // the cleanup.
                try
                {
                    if (_scratchPadEnter)
                    {
                        // Returns the password for masked input and the text otherwise.
                        OnScratchpadEnter((IsMaskInput) ? m_maskInput.Password : m_input.Text);
                    }
                }
                catch (Exception ex)
                {
                    DialogBox.Show(ex.Message, MessageType.Error, DialogBoxButtons.Ok);
                }
            }

            if (Display != null)
            {
                Display.SizeChanged -= new SizeChangedEventHandler(Content_Resized);
            }
            else
            {
                Application.Current.Host.Content.Resized -= new EventHandler(Content_Resized);
            }

            _canvas.Children.Remove(_modal);
            _canvas.Children.Remove(this);
            _canvas.SizeChanged -= new SizeChangedEventHandler(CanvasSizeChanged);

            // Unhooks PopUp_Closed before closing, so closing here does not run this method a
            // second time.
            _popUp.Closed -= new EventHandler(PopUp_Closed);
            _popUp.IsOpen = false;
            _popUp.Child = null;

            // Fire the Closed event
            if (Closed != null)
            {
                Closed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Displays the scratchpad with a modal background
        /// </summary>
        public void Show()
        {
            // Placement waits for layout, because it needs the measured size of the panel.
            OnLayout(() =>
            {
                double left = 0;
                double top = 0;

                //if trigger control is specified
                //determine optimal placing
                //above bottom or below top and left aligned
                if (TriggerObject == null)
                {
                    // With no trigger the panel is centred, but never placed above or left of
                    // ClipPoint.
                    left = Math.Max((_canvas.ActualWidth - ActualWidth) / 2, ClipPoint.X);
                    top = Math.Max((_canvas.ActualHeight - ActualHeight) / 2, ClipPoint.Y);
                }
                else
                {
                    //get tranformed relative to display (child elements)
                    GeneralTransform gt = TriggerObject.TransformToVisual(Display);

                    Point p1 = gt.Transform(new Point(0, 0));
                    Point p2 = gt.Transform(new Point(TriggerObject.RenderSize.Width, TriggerObject.RenderSize.Height));

                    double x = p1.X;
                    double y = p1.Y;

                    double width = p2.X - p1.X; //element width
                    double height = p2.Y - p1.Y;

                    //default position to the bottom left of the element
                    left = x;
                    // Tries below the trigger first, then above, then to its left, then to its
                    // right, and centres the panel when none of these fits; each gap is 5 pixels.
                    top = y + height + 5;

                    if (top + ActualHeight > _canvas.ActualHeight)
                    {
                        //switch to the top left of the element
                        top = y - ActualHeight - 5;

                        //if too far out of top border, use a side of the element to fit
                        if (top < 0)
                        {
                            // Aligns the top with the trigger when there is no room above it.
                            top = y; //retain available height

                            //move to the left
                            left = x - ActualWidth - 5;
                            if (left < 0)
                            {
                                //position to the right of the element
                                //since there is no place available on the left of the element
                                left = x + width + 5;

                                //if not enough space on the right, center the scratchpad
                                if (left + ActualWidth > _canvas.ActualWidth)
                                {
                                    left = Math.Max((_canvas.ActualWidth - ActualWidth) / 2, ClipPoint.X);
                                    top = Math.Max((_canvas.ActualHeight - ActualHeight) / 2, ClipPoint.Y);
                                }
                            }
                        }
                    }
                }

                // Rounded to whole pixels to avoid blurry text.
                Top = Math.Round(top, 0);
                Left = Math.Round(left, 0);

                // Text mode hides the value range and aligns left; the steps below apply only to
                // numbers.
                if (!IsNumericScratchPad)
                {
                    m_valueRange.Visibility = Visibility.Collapsed;
                    TextAlignment = TextAlignment.Left;
                    return;
                }

                TextAlignment = TextAlignment.Right;

                // Start off and maintain the first keyed in digit.
                // Other digits will be allowed via Input_KeyUp
                if (InitialKeyStroke != Key.None)
                {
                    // Seeds the input with the digit of the opening key, e.g. NumPad7 gives
                    // NumPad7 - NumPad0 = 7.
                    if ((Key.D0 <= InitialKeyStroke && InitialKeyStroke <= Key.D9) || (Key.NumPad0 <= InitialKeyStroke && InitialKeyStroke <= Key.NumPad9))
                    {
                        int digit = ((Key.D0 <= InitialKeyStroke && InitialKeyStroke <= Key.D9) ? (InitialKeyStroke - Key.D0) : (InitialKeyStroke - Key.NumPad0));
                        m_input.Text = digit.ToString();
                        m_input.SelectionStart = m_input.Text.Length;
                    }
                }
            });

            // The modal rectangle is added before the panel so it sits underneath it.
            _canvas.Children.Add(_modal);
            _canvas.Children.Add(this);

            _modal.Fill = ModalBackground;
        }

        /// <summary>
        /// Displays the Scratchpad with a modal background and the pre-initialized keystroke.
        /// </summary>
        /// <param name="key"></param>
        public void Show(Key key)
        {
            // The key is kept for the next Show; a later call to Show() uses it again.
            InitialKeyStroke = key;
            Show();
        }

        #endregion

        /// <summary>
        /// Gets or sets the initial key stroke if any.
        /// </summary>
        public Key InitialKeyStroke { get; set; }

        /// <summary>
        /// Gets or sets the input max length.
        /// </summary>
        public int InputLength { get; set; }

        /// <summary>
        /// Gets or sets the flag to determine if masked input.
        /// </summary>
        public bool IsMaskInput { get; set; }

        /// <summary>
        /// Gets or sets the FrameworkElement to trigger the scratchpad.
        /// </summary>
        public FrameworkElement TriggerObject { get; set; }

        /// <summary>
        /// Gets or sets the canvas clipping point.
        /// </summary>
        public Point ClipPoint { get; set; }

        /// <summary>
        /// Gets or sets the flag to determine if numeric keypad.
        /// </summary>
        public bool IsNumericScratchPad { get; set; }

        /// <summary>
        /// Gets or sets the Scratchpad's return value.
        /// </summary>
        [CustomValidation(typeof(ScratchpadValidation), "ValidateString")]
        public string StringValue
        {
            get
            {
                return _stringValue;
            }
            set
            {
                // Setting the value runs ScratchpadValidation.ValidateString and throws a
                // ValidationException on failure, so an invalid value is never stored.
                ValidationContext context = new ValidationContext(this, null, null);
                context.MemberName = "StringValue"; 
                Validator.ValidateProperty(value, context);	                   
                _stringValue = value;
            }
        }
    }
}
