/*
 * Shows a movable, resizable numeric entry pad on a canvas inside a popup laid over a panel or the
 * application's host content, with a full-size modal rectangle behind it. The constructor builds
 * the popup, canvas and modal and keeps the canvas sized to its host. Show adds the modal and the
 * keypad to the canvas, then after one layout pass places the keypad, sets the starting text and
 * replays an initial key. Template buttons and keyboard keys both end up in HandleKey, which edits
 * the input text freely or, in fixed-decimal mode, through the digit buffer _enteredFixedValue.
 * Enter or Escape plays the Closed state; OnCloseComplete then reports the parsed number after
 * Enter only, tears down the popup and raises Closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows.Media.Animation;

#region Toolkit Dependencies
using ObraTra.Client.Toolkit.Utilities;
#endregion

#region System Dependencies
using System.Globalization;
using System.ComponentModel.DataAnnotations;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;

#endregion

namespace ObraTra.Client.Toolkit.Controls
{
    // These part names are the ones OnApplyTemplate fetches and casts. Each part must exist with
    // the listed type, because every part is used without a null check. The two WindowStates
    // states are the ones ChangeVisualStateOpen switches between.
    [TemplatePart(Name = Keypad.KeyThreeElementName, Type = typeof(Button))]
    [TemplateVisualState(GroupName = "WindowStates", Name = "Closed")]
    [TemplateVisualState(GroupName = "WindowStates", Name = "Open")]
    [TemplatePart(Name = Keypad.KeyDeleteElementName, Type = typeof(Button))]
    [TemplatePart(Name = Keypad.KeyOneElementName, Type = typeof(Button))]
    [TemplatePart(Name = Keypad.KeyNineElementName, Type = typeof(Button))]
    [TemplatePart(Name = Keypad.RootElementName, Type = typeof(FrameworkElement))]
    [TemplatePart(Name = Keypad.DragElementName, Type = typeof(FrameworkElement))]
    [TemplatePart(Name = Keypad.ResizeElementName, Type = typeof(Border))]
    [TemplatePart(Name = Keypad.LabelElementName, Type = typeof(TextBlock))]
    [TemplatePart(Name = Keypad.InputElementName, Type = typeof(TextBox))]
    [TemplatePart(Name = Keypad.NumericKeyPad, Type = typeof(FrameworkElement))]
    [TemplatePart(Name = Keypad.KeySevenElementName, Type = typeof(Button))]
    [TemplatePart(Name = Keypad.KeyEightElementName, Type = typeof(Button))]
    [TemplatePart(Name = Keypad.KeyTwoElementName, Type = typeof(Button))]
    [TemplatePart(Name = Keypad.KeyEscapeElementName, Type = typeof(Button))]
    [TemplatePart(Name = Keypad.KeySignElementName, Type = typeof(Button))]
    [TemplatePart(Name = Keypad.KeyFiveElementName, Type = typeof(Button))]
    [TemplatePart(Name = Keypad.KeySixElementName, Type = typeof(Button))]
    [TemplatePart(Name = Keypad.KeyFourElementName, Type = typeof(Button))]
    [TemplatePart(Name = Keypad.KeyEnterElementName, Type = typeof(Button))]
    [TemplatePart(Name = Keypad.KeyZeroElementName, Type = typeof(Button))]
    [TemplatePart(Name = Keypad.KeyDecimalElementName, Type = typeof(Button))]
    public class Keypad : Control
    {
        #region |	Properties	|

        // Nothing in this class reads Title. It only reaches the template through bindings,
        // because OnApplyTemplate makes this control the DataContext of the root part.
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(Keypad), new PropertyMetadata("Keypad"));
        // NaN is "no bound" to KeypadValidation, so a keypad without limits takes any number.
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(double), typeof(Keypad), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(double), typeof(Keypad), new PropertyMetadata(double.NaN));
        // Left and Top are the keypad's position on the popup's canvas. Their change callbacks
        // copy each new value into the attached Canvas.Left or Canvas.Top, so drag, resize,
        // CanvasSizeChanged and Show all move the keypad just by setting these properties.
        public static readonly DependencyProperty LeftProperty = DependencyProperty.Register("Left", typeof(double), typeof(Keypad), new PropertyMetadata(OnLeftPropertyChanged));
        public static readonly DependencyProperty TopProperty = DependencyProperty.Register("Top", typeof(double), typeof(Keypad), new PropertyMetadata(OnTopPropertyChanged));
        // ModalBackground is read only once, in Show, where it fills the modal rectangle. Changing
        // it later does not repaint a keypad that is already shown.
        public static readonly DependencyProperty ModalBackgroundProperty = DependencyProperty.Register("ModalBackground", typeof(Brush), typeof(Keypad), null);

        #region Titles

        /// <summary>
        /// Gets or sets the Title.
        /// </summary>
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        #endregion Title

        #region Minimum

        /// <summary>
        /// Gets or sets the Minimum.
        /// </summary>
        public double Minimum
        {
            get { return (double)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        #endregion Minimum

        #region Maximum

        /// <summary>
        /// Gets or sets the Maximum.
        /// </summary>
        public double Maximum
        {
            get { return (double)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        #endregion Maximum

        #region Left

        /// <summary>
        /// Gets or sets the Left.
        /// </summary>
        public double Left
        {
            get { return (double)GetValue(LeftProperty); }
            set { SetValue(LeftProperty, value); }
        }

        // The property is registered with Keypad as its owner, so the object passed in here is a
        // Keypad instance.
        private static void OnLeftPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Keypad c = d as Keypad;
            c.OnLeftChanged();
        }
        #endregion Left

        #region Top

        /// <summary>
        /// Gets or sets the Top.
        /// </summary>
        public double Top
        {
            get { return (double)GetValue(TopProperty); }
            set { SetValue(TopProperty, value); }
        }

        private static void OnTopPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Keypad c = d as Keypad;
            c.OnTopChanged();
        }
        #endregion Top

        #region ModalBackground

        /// <summary>
        /// Gets or sets the ModalBackground.
        /// </summary>
        public Brush ModalBackground
        {
            get { return (Brush)GetValue(ModalBackgroundProperty); }
            set { SetValue(ModalBackgroundProperty, value); }
        }

        #endregion ModalBackground

        // The keypad is a child of _canvas, so setting the attached Canvas.Left on itself is what
        // actually moves it horizontally.
        private void OnLeftChanged()
        {
            SetValue(Canvas.LeftProperty, Left);
        }

        // Same as OnLeftChanged, but for the vertical position through Canvas.Top.
        private void OnTopChanged()
        {
            SetValue(Canvas.TopProperty, Top);
        }
        #endregion |	End Properties	|

        #region |	Functions	|

        #region Resize Functions
        //--------------------------------------------------
        internal void ResizeMouseDown(Point pos)
        {
            // Capturing the mouse keeps move events coming to the border while the pointer is
            // dragged outside it during a resize.
            m_resize.CaptureMouse();
            previousPos = pos;
            // A press inside the border's interior gives a zero direction, so the following moves
            // only update the cursor and never resize.
            resizeDir = ResizeDir(pos);
            // Width and Height are pinned to the current rendered size so that later += steps
            // start from a real number. virtualWidth and virtualHeight keep the unclamped size
            // that the pointer asks for.
            virtualWidth = Width = ActualWidth;
            virtualHeight = Height = ActualHeight;
        }

        internal void ResizeMouseMove(Point pos)
        {
            // A nonzero resizeDir means the button went down on an edge and has not been released;
            // otherwise this call only gives hover feedback.
            if (resizeDir != new Point())
            {
                // Multiplying by the direction makes outward motion positive on every edge. For
                // example, on the left edge (X = -1) a move from 3 to -7 gives delta.X = 10, so
                // the keypad grows by 10.
                Point delta = new Point(
                            resizeDir.X * (pos.X - previousPos.X),
                            resizeDir.Y * (pos.Y - previousPos.Y));

                // The virtual size collects the raw pointer motion, so going below the minimum and
                // back does not drift. With MinWidth 200 and Width 210, dragging 30 inward gives
                // virtual 180 and Width 200. Dragging 10 back gives virtual 190, and Width stays
                // at 200.
                virtualWidth += delta.X;
                virtualHeight += delta.Y;
                // actualDelta is the change that is left after BoundWidth and BoundHeight apply
                // the minimums. Only this amount is applied to the size and the position.
                Point actualDelta = new Point(BoundWidth(virtualWidth) - Width,
                                              BoundHeight(virtualHeight) - Height);

                Width += actualDelta.X;
                Height += actualDelta.Y;
                // When the left or top edge grows, the origin moves back by the same amount, so
                // the opposite edge stays still. For example, actualDelta.X = 10 makes Width grow
                // by 10 and Left drop by 10.
                if (resizeDir.X < 0)
                {
                    Left -= actualDelta.X;
                }

                if (resizeDir.Y < 0)
                {
                    Top -= actualDelta.Y;
                }

                // Positions are measured in m_resize coordinates. When Left or Top moved, the
                // border moved under the pointer by actualDelta. Adding actualDelta puts
                // previousPos in the shifted coordinates, so the next delta measures only new
                // motion.
                previousPos = new Point(
                    pos.X + (resizeDir.X < 0 ? actualDelta.X : 0),
                    pos.Y + (resizeDir.Y < 0 ? actualDelta.Y : 0));
            }
            else
            {
                // Hover feedback: both axes at once means a corner, one axis means a side edge,
                // and neither means the interior.
                Point dir = ResizeDir(pos);

                if ((dir.X != 0) && (dir.Y != 0))
                {
                    m_resize.Cursor = Cursors.Hand;
                }
                else if (dir.X != 0)
                {
                    m_resize.Cursor = Cursors.SizeWE;
                }
                else if (dir.Y != 0)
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
            // Resetting resizeDir to zero puts ResizeMouseMove back into hover-only mode.
            m_resize.ReleaseMouseCapture();
            resizeDir = new Point();
        }
        //--------------------------------------------------
        /// <summary>
        /// Determines if the specified position is located in a resize area and in which direction.
        /// </summary>
        /// <param name="pos">The specified position</param>
        /// <returns>
        /// A Point structure that specifies the resize direction.
        /// The X member is -1 if resizing toward the beginning of the X axis,
        /// 1 if resizing toward the end of the X axis, and 0 otherwise.
        /// The Y member is -1 if resizing toward the beginning of the Y axis,
        /// 1 if resizing toward the end of the Y axis, and 0 otherwise.
        /// </returns>
        private Point ResizeDir(Point pos)
        {
            // The resize zones are exactly the border's thickness bands. For example, with
            // thickness 5 on every side and ActualWidth 300, X below 5 gives -1, X of 295 or more
            // gives 1, and anything between gives 0.
            Point dir = new Point();
            if (pos.X < m_resize.BorderThickness.Left)
            {
                dir.X = -1;
            }
            else if (pos.X >= m_resize.ActualWidth - m_resize.BorderThickness.Right)
            {
                dir.X = 1;
            }

            if (pos.Y < m_resize.BorderThickness.Top)
            {
                dir.Y = -1;
            }
            else if (pos.Y >= m_resize.ActualHeight - m_resize.BorderThickness.Bottom)
            {
                dir.Y = 1;
            }

            return dir;
        }

        /// <summary>
        /// Ensures that the given width is not smaller than the window's MinWidth property.
        /// </summary>
        private double BoundWidth(double width)
        {
            // The lower bound comes from the root part's MinWidth, not from this control. There is
            // no upper bound. In scratch-pad mode OnApplyTemplate lowers m_root.MinHeight to 70.
            return Math.Max(width, m_root.MinWidth);
        }

        /// <summary>
        /// Ensures that the given height is not smaller than the window's MinHeight property.
        /// </summary>
        private double BoundHeight(double height)
        {
            return Math.Max(height, m_root.MinHeight);
        }
        #endregion Resize Functions

        #region Template

        /// <summary>
        /// Looks up the template parts and wires up the keypad buttons
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            m_root = (FrameworkElement)GetTemplateChild(RootElementName);
            // Bindings inside the template resolve against this control's own properties.
            m_root.DataContext = this;
            m_drag = (FrameworkElement)GetTemplateChild(DragElementName);
            m_resize = (Border)GetTemplateChild(ResizeElementName);
            m_label = (TextBlock)GetTemplateChild(LabelElementName);
            m_input = (TextBox)GetTemplateChild(InputElementName);
            m_numericKeyPad = (FrameworkElement)GetTemplateChild(NumericKeyPad);

            // Each button sends HandleKey the same D-key code that ProcessKeyPressed produces for
            // the keyboard, so mouse and keyboard input share one editing path.
            m_keySeven = (Button)GetTemplateChild(KeySevenElementName);
            OnClick(m_keySeven, () => { HandleKey(Key.D7); });
            m_keyEight = (Button)GetTemplateChild(KeyEightElementName);
            OnClick(m_keyEight, () => { HandleKey(Key.D8); });
            m_keyNine = (Button)GetTemplateChild(KeyNineElementName);
            OnClick(m_keyNine, () => { HandleKey(Key.D9); });
            m_keyEscape = (Button)GetTemplateChild(KeyEscapeElementName);
            OnClick(m_keyEscape, () => { HandleKey(Key.Escape); });
            m_keyFour = (Button)GetTemplateChild(KeyFourElementName);
            OnClick(m_keyFour, () => { HandleKey(Key.D4); });
            m_keyFive = (Button)GetTemplateChild(KeyFiveElementName);
            OnClick(m_keyFive, () => { HandleKey(Key.D5); });
            m_keySix = (Button)GetTemplateChild(KeySixElementName);
            OnClick(m_keySix, () => { HandleKey(Key.D6); });
            m_keyDelete = (Button)GetTemplateChild(KeyDeleteElementName);
            OnClick(m_keyDelete, () => { HandleKey(Key.Delete); });
            m_keyOne = (Button)GetTemplateChild(KeyOneElementName);
            OnClick(m_keyOne, () => { HandleKey(Key.D1); });
            m_keyTwo = (Button)GetTemplateChild(KeyTwoElementName);
            OnClick(m_keyTwo, () => { HandleKey(Key.D2); });
            m_keyThree = (Button)GetTemplateChild(KeyThreeElementName);
            OnClick(m_keyThree, () => { HandleKey(Key.D3); });
            m_keyEnter = (Button)GetTemplateChild(KeyEnterElementName);
            OnClick(m_keyEnter, () => { HandleKey(Key.Enter); });
            m_keyZero = (Button)GetTemplateChild(KeyZeroElementName);
            OnClick(m_keyZero, () => { HandleKey(Key.D0); });
            m_keyDecimal = (Button)GetTemplateChild(KeyDecimalElementName);
            m_keySign = (Button)GetTemplateChild(KeySignElementName);
            // The sign button sends Key.Add. HandleKey treats Add and Subtract the same way, as a
            // toggle of the leading minus.
            OnClick(m_keySign, () => { HandleKey(Key.Add); });

            // In fixed-decimal mode DigitsAfterDecimal places the point, so the decimal button is
            // disabled and never gets a click handler.
            if (IsDecimalFixed)
            {
                m_keyDecimal.IsEnabled = false;
            }
            else
            {
                OnClick(m_keyDecimal, () => { HandleKey(Key.Decimal); });
            }

            // Both helpers need the drag and resize parts looked up above, so they must run after
            // the lookups.
            InitializeDragPart();
            InitializeResizePart();
            // _isClosing is still false when this runs, so the Open state is played.
            ChangeVisualStateOpen(true);

            // OnCloseComplete runs when the Closed animation finishes, so teardown happens after
            // the closing transition. If the lookup yields null, no subscription is made here.
            Storyboard closing = Utilities.Utilities.GetStoryBoard(m_root, "WindowStates", "Closed");
            if (closing != null)
                closing.Completed += OnCloseComplete;

            // Scratch-pad mode hides the digit pad so only the input remains. It lowers the root's
            // minimum height so resizing can shrink the keypad to fit.
            if (IsScratchPad)
            {
                m_numericKeyPad.Visibility = Visibility.Collapsed;
                m_root.MinHeight = 70;
            }
        }

        #endregion Template

        #endregion |	End Functions	|

        #region |	UI	|

        // These strings must match the element names in the control template; OnApplyTemplate
        // looks each one up with GetTemplateChild.
        internal const string RootElementName = "Root";
        internal const string DragElementName = "Drag";
        internal const string ResizeElementName = "Resize";
        internal const string LabelElementName = "Label";
        internal const string InputElementName = "Input";
        internal const string NumericKeyPad = "NumericKeyPad";
        internal const string KeySevenElementName = "KeySeven";
        internal const string KeyEightElementName = "KeyEight";
        internal const string KeyNineElementName = "KeyNine";
        internal const string KeyEscapeElementName = "KeyEscape";
        internal const string KeyFourElementName = "KeyFour";
        internal const string KeyFiveElementName = "KeyFive";
        internal const string KeySixElementName = "KeySix";
        internal const string KeyDeleteElementName = "KeyDelete";
        internal const string KeyOneElementName = "KeyOne";
        internal const string KeyTwoElementName = "KeyTwo";
        internal const string KeyThreeElementName = "KeyThree";
        internal const string KeyEnterElementName = "KeyEnter";
        internal const string KeyZeroElementName = "KeyZero";
        internal const string KeyDecimalElementName = "KeyDecimal";
        internal const string KeySignElementName = "KeySign";

        // These fields stay null until OnApplyTemplate runs. HandleKey, ProcessKeyPressed,
        // SetInitialValue and the resize methods all dereference them.
        internal FrameworkElement m_root;
        internal FrameworkElement m_drag;
        internal Border m_resize;
        internal TextBlock m_label;
        internal TextBox m_input;
        internal FrameworkElement m_numericKeyPad;
        internal Button m_keySeven;
        internal Button m_keyEight;
        internal Button m_keyNine;
        internal Button m_keyEscape;
        internal Button m_keyFour;
        internal Button m_keyFive;
        internal Button m_keySix;
        internal Button m_keyDelete;
        internal Button m_keyOne;
        internal Button m_keyTwo;
        internal Button m_keyThree;
        internal Button m_keyEnter;
        internal Button m_keyZero;
        internal Button m_keyDecimal;
        internal Button m_keySign;

        #endregion |	End UI				|

        #region |	Variables	|
        private const int ZIndex = -10000;
        // Initialize sets this to true. The first HandleKey call then empties the input, so the
        // first key replaces the starting text instead of adding to it.
        private bool _clearOnFirstAction = false;
        // Once this is set, ChangeVisualStateOpen plays Closed instead of Open.
        private bool _isClosing = false;
        // Set only by a successful Enter. It separates an Enter close, which reports a value, from
        // an Escape close, which does not.
        private bool _keyPadEnter = false;
        private string _stringValue;
        // In fixed-decimal mode this holds only the typed digits, without sign or point.
        // HandleFixedDisplay builds the shown text from it, and Show resets it to empty.
        private string _enteredFixedValue;
        private double _value;
        private Popup _popUp;
        private Canvas _canvas;
        private Rectangle _modal;
        // Zero on both axes whenever no edge resize is in progress.
        private Point resizeDir;
        // Unclamped size requested by the pointer during a resize; see ResizeMouseMove.
        private double virtualWidth;
        private double virtualHeight;
        // Last pointer position in m_resize coordinates, corrected for moves of the origin.
        Point previousPos = new Point();
        #endregion |	End Variables	|

        #region |	Events	|

        public delegate void KeypadEnterDelegate(double result);
        // A public delegate field rather than an event. OnCloseComplete calls it with the parsed
        // number only after Enter.
        public KeypadEnterDelegate OnKeypadEnter;
        // Raised at the very end of OnCloseComplete, after Enter and after Escape alike.
        public event EventHandler Closed;
        public delegate ValidationResult CustomHandler(String value, ValidationContext context);
        /// <summary>
        /// Expanding class, such as TextBoxValidation, you could set the CustomEventHandler method
        /// that you need to do validation
        /// </summary>
        public CustomHandler CustomValidator;

        #endregion |	End Events	|

        #region Init

        /// <summary>
        /// Initializes a new instance of the Keypad
        /// </summary>
        public Keypad()
        {
            // Makes the default style for the Keypad type supply the control template.
            DefaultStyleKey = typeof(Keypad);
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the Keypad
        /// </summary>
        /// <param name="p">The panel to which the keypad is attached to</param>
        public Keypad(Panel p)
        {
            DefaultStyleKey = typeof(Keypad);
            // Display must be set before Initialize, because the popup placement, AttachControl
            // and every later teardown read it.
            Display = p;
            Initialize();
        }

        private void Initialize()
        {
            // The null check keeps the popup, canvas and modal from being built more than once.
            if (_canvas == null)
            {
                _modal = new Rectangle();
                _canvas = new Canvas();
                // Whenever the canvas is resized, CanvasSizeChanged pulls the keypad back inside
                // the visible area and resizes the modal.
                _canvas.SizeChanged += CanvasSizeChanged;
                _canvas.SetValue(Canvas.ZIndexProperty, ZIndex);
                // A WPF popup is a window of its own: it is laid over the top-left corner of the
                // panel (or of the main page), and its transparent parts let the mouse through.
                _popUp = new Popup() { Child = _canvas, PlacementTarget = Display ?? Application.Current.RootVisual, Placement = PlacementMode.Relative, AllowsTransparency = true, IsOpen = true };
                // PopUp_Closed runs OnCloseComplete if the popup closes by some other route.
                // OnCloseComplete removes this handler before it closes the popup itself, so the
                // handler does not run a second time.
                _popUp.Closed += PopUp_Closed;
                AttachControl();
            }

            IsHitTestVisible = true;
            // On load the template is applied and the control takes focus, so key events arrive
            // without a click.
            Loaded += Keypad_Loaded;
            // Keys act on key up. Key down only shows the pressed look; see Keypad_KeyDown and
            // Keypad_KeyUp.
            KeyDown += Keypad_KeyDown;
            KeyUp += Keypad_KeyUp;
            // A click anywhere on the keypad gives it focus again, so the keyboard keeps working
            // after the mouse was used.
            this.MouseLeftButtonDown += (s,e) => { this.Focus();};
            
            // The first key after creation replaces the starting text; see HandleKey.
            _clearOnFirstAction = true;
        }

        // Closing the popup goes through the same teardown as the end of the Closed animation. The
        // popup is then removed from the panel it was added to in AttachControl.
        private void PopUp_Closed(object sender, EventArgs e)
        {
            OnCloseComplete(sender, e); 
            // When the keypad has closed we could remove it from the parent
            if (Display != null)
                Display.Children.Remove(_popUp);
        }



        private void InitializeDragPart()
        {
            // Dragging the drag part moves the whole keypad.
            MouseHelper dragHelper = new MouseHelper(m_drag);
            // The mouse is measured on the popup's canvas, as the position in the handler is.
            dragHelper.RelativeTo = _canvas;
            // The current and previous pointer positions are both clamped to the canvas before
            // they are subtracted, so moving past an edge stops the keypad. For example, on an
            // 800-wide canvas, going from X 790 to 830 clamps to 800 − 790 = 10, not 40.
            dragHelper.MouseDragMove += (s, e) =>
            {
                Size parentSize = new Size(_canvas.ActualWidth,
                        _canvas.ActualHeight);
                var pos = e.GetPosition(_canvas);
                Point prev = e.PreviousPosition;

                Left += (Math.Min(parentSize.Width, Math.Max(pos.X, 0)))
                    - (Math.Min(parentSize.Width, Math.Max(prev.X, 0)));

                Top += (Math.Min(parentSize.Height, Math.Max(pos.Y, 0)))
                    - (Math.Min(parentSize.Height, Math.Max(prev.Y, 0)));

                // Asks for a new layout pass after the keypad has moved.
                this.InvalidateMeasure();
            };
        }

        private void InitializeResizePart()
        {
            // A press on the border starts a resize in the direction of the band it landed on.
            m_resize.MouseLeftButtonDown += (s, e) =>
            {
                ResizeMouseDown(e.GetPosition(m_resize));
            };

            m_resize.MouseMove += (s, e) =>
            {
                ResizeMouseMove(e.GetPosition(m_resize));
            };

            // Entering the border runs the same method as moving over it, so the resize cursor is
            // set right away.
            m_resize.MouseEnter += (s, e) =>
            {
                ResizeMouseMove(e.GetPosition(m_resize));
            };

            // Releasing the button ends the resize and frees the mouse capture.
            m_resize.MouseLeftButtonUp += (s, e) =>
            {
                ResizeMouseUp();
            };
        }



        /// <summary>
        /// Handle the Canvas SizeChange event, and also provide some checking to the
        /// intialize Panel Position, so that the KeyPad will not overlap other controls.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CanvasSizeChanged(object sender, SizeChangedEventArgs e)
        {

            // The keypad is kept within the area from ClipPoint to the far canvas edge, with a
            // margin of ClipPoint on the far side too. For example, on an 800-wide canvas with a
            // 300-wide keypad, ClipPoint.X 20 and Left 600: 600 + 300 + 20 = 920 > 800, so Left
            // becomes 480.
            if ((Left + this.ActualWidth + ClipPoint.X) > _canvas.ActualWidth)
            {
                Left = _canvas.ActualWidth - this.ActualWidth - ClipPoint.X;
            }

            if ((Top + this.ActualHeight + ClipPoint.Y) > _canvas.ActualHeight)
            {
                Top = _canvas.ActualHeight - this.ActualHeight - ClipPoint.Y;
            }

            // These lower clamps run last, so the near edge wins when the keypad is larger than
            // the area.
            if (Left < ClipPoint.X)
                Left = ClipPoint.X;
            if (Top < ClipPoint.Y)
                Top = ClipPoint.Y;

            // The modal rectangle covers the whole canvas, and the clip set next cuts off the part
            // above and left of ClipPoint.
            _modal.Width = _canvas.ActualWidth;
            _modal.Height = _canvas.ActualHeight;

            // Clip Modal
            _canvas.Clip = new RectangleGeometry()
            {
                Rect = new Rect(ClipPoint.X, ClipPoint.Y, _canvas.ActualWidth - ClipPoint.X, _canvas.ActualHeight - ClipPoint.Y)
            };
        }

        // When Display is null, the keypad covers the application's host content instead of a
        // panel.
        private Panel Display { get; set; }

        /// <summary>
        /// Attach the Keypad to the side panel specified
        /// if nothing specified then add to phone window
        /// </summary>
        private void AttachControl()
        {
            // In design mode the popup is not attached and no size handlers are hooked.
            if (!this.IsInDesignMode())
            {
                // If the element is not null then we want to attach it to another element
                if (Display != null)
                {
                    // Add this control to the elements parent
                    Display.Children.Add(_popUp);
                    // Add a size changed method so we can center the control
                    Display.SizeChanged += new SizeChangedEventHandler(Content_Resized);
                }
                else // If the element is null then we want to attach it application phone
                {
                    // With no panel, the canvas follows resizes of the application's host content.
                    Application.Current.Host.Content.Resized += new EventHandler(Content_Resized);
                }

                // Sizes the canvas once at creation. The handler ignores its arguments, so nulls
                // are fine here.
                Content_Resized(null, null);
            }
        }

        /// <summary>
        /// Event handler for the window resizing.
        /// Resizes the popup to cover the window, and then adjusts the canvas
        /// within it to account for the current size and placement of the window
        /// </summary>
        private void Content_Resized(object sender, EventArgs e)
        {
            // The canvas takes the full size of the panel, or of the host content when there is no
            // panel. This keeps the modal and the position clamps in step with it.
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

        #endregion Init

        #region Events

        /// <summary>
        /// Keypad Loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Keypad_Loaded(object sender, RoutedEventArgs e)
        {
            // Applying the template here makes sure the parts exist before any key is handled.
            // Focus lets keyboard input go straight to the keypad.
            this.ApplyTemplate();
            this.Focus();
        }

        /// <summary>
        /// Remap the keyboard to keypad
        /// Hit Enter -> KeyEnter.Click
        /// Hit Esc -> KeyEscape.Click
        /// Hit Delete/BackSpace -> KeyDelete.Click
        /// Hit Numpad Digit keys -> Corresponding keypad Clicks
        /// Hit Numpad Operator keys -> Corresponding keypad Clicks
        /// </summary>
        /// <param name="sender">TextBox</param>
        /// <param name="e"></param>
        private void Keypad_KeyDown(object sender, KeyEventArgs e)
        {
            // Key down only puts the matching button into its Pressed state. The key is passed by
            // reference, but the normalized key is not used here.
            Key key = e.Key;
            ProcessKeyPressed(ref key, "Pressed");
        }

        private void Keypad_KeyUp(object sender, KeyEventArgs e)
        {
            Key key = e.Key;
            // Key up returns the button to its Normal state and then acts on the normalized key,
            // for example NumPad5 becomes D5 and OemPlus becomes Add. This happens only when
            // ProcessKeyPressed accepts the key.
            if (ProcessKeyPressed(ref key, "Normal"))
            {
                HandleKey(key);
            }
        }

        // Rebuilds the text from the digit buffer so typed digits shift in from the right. With
        // DigitsAfterDecimal 2, the buffer "5" shows "0.05" and "512" shows "5.12". Called with an
        // empty string, it only redraws; for example, an empty buffer shows "0.00".
        private void HandleFixedDisplay(String value)
        {
            if (m_input != null)
            {
                // Convert.ToString on a string returns that string, so sDecimal is "." when there
                // are decimal places and empty otherwise.
                String sDecimal = DigitsAfterDecimal > 0 ? Convert.ToString(".", CultureInfo.CurrentCulture) : "";
                String sMinus = Convert.ToString("-", CultureInfo.CurrentCulture);
                // The minus is carried over only if the current text already has one; the sign
                // toggle in HandleKey puts it there.
                sMinus = (m_input.Text.IndexOf(sMinus) >= 0 ? sMinus : "");

                // An InputLength of 0 means no limit. Otherwise the limit counts buffer digits
                // plus point plus minus. For example, with a limit of 5, buffer "123" and a point,
                // adding "4" gives 3 + 1 + 0 + 1 = 5 and is accepted; the next digit would make 6
                // and is dropped.
                if (InputLength != 0 && (_enteredFixedValue.Length + sDecimal.Length + sMinus.Length + value.Length > InputLength))
                    return;
                
                _enteredFixedValue += value;

                // With no more digits than decimal places, the text is padded on the left: "0",
                // the point, then enough zeros to fill the places. With 0 decimal places and an
                // empty buffer this gives "0".
                if (_enteredFixedValue.Length <= DigitsAfterDecimal)
                {
                    String sZero = Convert.ToString("0", CultureInfo.CurrentCulture);
                    m_input.Text = sMinus + sZero + sDecimal + new string(sZero[0], DigitsAfterDecimal - _enteredFixedValue.Length) + _enteredFixedValue;
                }
                else
                {
                    // With more digits than decimal places, the point goes in that many characters
                    // from the end. For example, "1234" with 2 places gives "12.34".
                    m_input.Text = sMinus + _enteredFixedValue.Insert(_enteredFixedValue.Length - DigitsAfterDecimal, sDecimal);
                }
            }
        }

        // Return whether the key will be handled by the keypad

        private bool ProcessKeyPressed(ref Key key, String state)
        {
            // Maps keyboard keys onto the keypad: shows the matching button in the given state and
            // rewrites number-pad digits to the D0–D9 codes. It returns false for keys the keypad
            // ignores.
            bool keyHandled = true;
            switch (key)
            {
                /* ------ (Digit) ------ */
                case Key.NumPad0: case Key.D0:
                    VisualStateHelper.GoToState(m_keyZero, state, false);
                    key = Key.D0;
                    break;
                case Key.NumPad1: case Key.D1:
                    VisualStateHelper.GoToState(m_keyOne, state, false);
                    key = Key.D1;
                    break;
                case Key.NumPad2: case Key.D2:
                    VisualStateHelper.GoToState(m_keyTwo, state, false);
                    key = Key.D2;
                    break;
                case Key.NumPad3: case Key.D3:
                    VisualStateHelper.GoToState(m_keyThree, state, false);
                    key = Key.D3;
                    break;
                case Key.NumPad4: case Key.D4:
                    VisualStateHelper.GoToState(m_keyFour, state, false);
                    key = Key.D4;
                    break;
                case Key.NumPad5: case Key.D5:
                    VisualStateHelper.GoToState(m_keyFive, state, false);
                    key = Key.D5;
                    break;
                case Key.NumPad6: case Key.D6:
                    VisualStateHelper.GoToState(m_keySix, state, false);
                    key = Key.D6;
                    break;
                case Key.NumPad7: case Key.D7:
                    VisualStateHelper.GoToState(m_keySeven, state, false);
                    key = Key.D7;
                    break;
                case Key.NumPad8: case Key.D8:
                    VisualStateHelper.GoToState(m_keyEight, state, false);
                    key = Key.D8;
                    break;
                case Key.NumPad9: case Key.D9:
                    VisualStateHelper.GoToState(m_keyNine, state, false);
                    key = Key.D9;
                    break;
                /* ------ (Operator) ------ */
                case Key.Decimal:
                    // In fixed-decimal mode the decimal key is rejected, matching the disabled
                    // decimal button.
                    if (IsDecimalFixed)
                    {
                        keyHandled = false;
                    }
                    else
                    {
                        VisualStateHelper.GoToState(m_keyDecimal, state, false);
                    }
                    break;
                // Plus and minus both drive the single sign button.
                case Key.Add: case Key.Subtract:
                    VisualStateHelper.GoToState(m_keySign, state, false);
                    break;
                /* ------ (Control / Utility) ------ */
                case Key.Escape:
                    VisualStateHelper.GoToState(m_keyEscape, state, false);
                    break;
                case Key.Delete:
                    VisualStateHelper.GoToState(m_keyDelete, state, false);
                    break;
                case Key.Enter:
                    VisualStateHelper.GoToState(m_keyEnter, state, false);
                    break;
                // Backspace is accepted without any button state, since no button stands for it.
                // HandleKey treats it as removing the last character.
                case Key.Back:
                    break;
                default:
                    keyHandled = false;
                    break;
            }

            // Fallback for the main-keyboard plus, minus and period keys: they are rewritten to
            // Add, Subtract and Decimal, with period refused in fixed-decimal mode.
            if (!keyHandled)
            {
                //Handle the OEM_MINUS(Subtract) key and OEM_PLUS(Add) key for PC
                if (key == Key.OemPlus || key == Key.OemMinus)
                {
                    VisualStateHelper.GoToState(m_keySign, state, false);
                    key = (key == Key.OemPlus ? Key.Add : Key.Subtract);
                    keyHandled = true;
                }
                //Handle the OEM_Period(Decimal) key for PC
                if (key == Key.OemPeriod && !IsDecimalFixed)
                {
                    VisualStateHelper.GoToState(m_keyDecimal, state, false);
                    key = Key.Decimal;
                    keyHandled = true;
                }
            }

            return keyHandled;
        }

        private void HandleKey(Key key)
        {
            String sZero = Convert.ToString("0", CultureInfo.CurrentCulture);

            // Any first key, including Enter and Escape, empties the input once. This lets the
            // initial keystroke from Show replace the starting value.
            if (_clearOnFirstAction)
            {
                _clearOnFirstAction = false;
                m_input.Text = "";
            }
            // Accepts both number-pad and top-row digit codes, so direct calls with NumPad keys
            // work as well. For example, NumPad7 − NumPad0 = 7.
            if (((int)Key.NumPad0 <= (int)key && (int)key <= (int)Key.NumPad9) || ((int)Key.D0 <= (int)key && (int)key <= (int)Key.D9))
            {
                int inputValue = ((int)Key.NumPad0 <= (int)key && (int)key <= (int)Key.NumPad9) ? (int)key - (int)Key.NumPad0 : (int)key - (int)Key.D0;
                if (IsDecimalFixed)
                {
                    HandleFixedDisplay(inputValue.ToString(CultureInfo.CurrentCulture));
                }
                else
                {
                    // A lone "0" is replaced rather than added to, so no leading zero builds up:
                    // "0" then 5 gives "5".
                    if (m_input.Text.Length == 1 && string.Compare(m_input.Text, sZero) == 0)
                    {
                        m_input.Text = inputValue.ToString(CultureInfo.CurrentCulture);
                    }
                    else
                    {
                        // In free mode the limit is checked against the whole text, point and
                        // minus included. With a limit of 4, "-1.2" accepts no more digits.
                        if ((InputLength != 0) && (m_input.Text.Length + 1) > InputLength)
                            return;
                        else
                            m_input.Text += inputValue.ToString(CultureInfo.CurrentCulture);
                    }
                }
            }
            else if (key == Key.Escape)
            {
                // Escape closes without setting _keyPadEnter, so OnKeypadEnter is not called.
                _isClosing = true;
                ChangeVisualStateOpen(true);
            }
            else if(key == Key.Enter)
            {
                // Pushes the typed text to the binding source so validation runs. This requires
                // the template to bind the input's Text; the keypad closes only when no validation
                // error remains.
                m_input.GetBindingExpression(TextBox.TextProperty).UpdateSource();
                if (!Validation.GetHasError(m_input))
                {
                    _isClosing = true;
                    _keyPadEnter = true;
                    ChangeVisualStateOpen(true);
                }
            }
            else if (key == Key.Delete || key == Key.Back)
            {
                // In fixed-decimal mode, Delete empties the buffer and Backspace drops its last
                // digit. The text is then rebuilt from the buffer.
                if (IsDecimalFixed)
                {
                    if (key == Key.Delete)
                    {
                        m_input.Text = "";
                        _enteredFixedValue = "";
                    }
                    else
                    {
                        _enteredFixedValue = (_enteredFixedValue.Length > 0) ?
                            _enteredFixedValue.Substring(0, _enteredFixedValue.Length - 1) : "";
                    }
                    HandleFixedDisplay("");
                }
                else
                {
                    // In free mode, Backspace drops the last character unless only one is left.
                    // Delete, or Backspace on one character, resets the text to "0". For example,
                    // "12.5" becomes "12." and "7" becomes "0".
                    if ((m_input.Text.Length > 1) && (key != Key.Delete))
                    {
                        m_input.Text = m_input.Text.Substring(0, m_input.Text.Length - 1);
                    }
                    else
                    {
                        m_input.Text = sZero;
                    }
                }
            }
            else if (key == Key.Decimal && !IsDecimalFixed)
            {
                // Only one point is allowed, and it counts against the length limit like any other
                // character.
                if (m_input.Text.IndexOf(".", StringComparison.CurrentCulture) == -1)
                {
                    if ((InputLength != 0) && (m_input.Text.Length + 1) > InputLength)
                        return;
                    else
                        m_input.Text += Convert.ToString(".", CultureInfo.CurrentCulture);
                }
            }
            else if (key == Key.Add || key == Key.Subtract)
            {
                // Toggles a leading minus on any text other than empty or a lone "0". For example,
                // "3.5" becomes "-3.5" and back. In fixed-decimal mode the length check counts
                // buffer digits plus point, and the +1 below stands for the minus being added.
                String sMinus = Convert.ToString("-", CultureInfo.CurrentCulture);
                int inputLength = 0;
                if (IsDecimalFixed)
                {
                    String sDecimal = DigitsAfterDecimal > 0 ? Convert.ToString(".", CultureInfo.CurrentCulture) : "";
                    inputLength = _enteredFixedValue.Length + sDecimal.Length;
                }
                else
                {
                    inputLength = m_input.Text.Length;
                }
                if (m_input.Text.Length > 1 || (m_input.Text.Length == 1 && string.Compare(m_input.Text, "0") != 0))
                {
                    if (string.Compare(m_input.Text.Substring(0, 1), sMinus) == 0)
                    {
                        m_input.Text = m_input.Text.Substring(1, m_input.Text.Length - 1);
                    }
                    else
                    {
                        if ((InputLength != 0) && (inputLength + 1) > InputLength)
                            return;
                        else
                            m_input.Text = m_input.Text.Insert(0, sMinus);
                    }
                }
            }
        }

        #region RootElement Events

        /// <summary>
        /// Support mouse click for all the NumericKeys
        /// </summary>
        /// <param name="key"></param>
        /// <param name="a"></param>
        private void OnClick(Button key, Action a)
        {
            // Wraps the action in a Click handler for the given button; the first assignment is
            // replaced at once.
            RoutedEventHandler handler = new RoutedEventHandler((s, e) => { });
            handler = (s, e) => { a(); };
            key.Click += handler;
        }

        // Runs the action once, on the next LayoutUpdated. By then the keypad's ActualWidth and
        // ActualHeight are measured.
        private void OnLayout(Action a)
        {
            // The placeholder gives handler a value, so the lambda below can refer to itself and
            // unsubscribe after its first run.
            EventHandler handler = new EventHandler((s, e) => { });
            handler = (s, e) =>
            {
                a();
                LayoutUpdated -= handler;
            };
            LayoutUpdated += handler;
            // Forces a layout pass so LayoutUpdated is sure to fire.
            InvalidateMeasure();
        }

        #endregion RootElement Events

        #endregion Events

        #region Public Calls

        // Reached from the end of the Closed animation or from the popup closing. It reports the
        // value after Enter, then unhooks every size and close handler, so the keypad leaves
        // nothing attached to its host.
        private void OnCloseComplete(object sender, EventArgs e)
        {
            if (OnKeypadEnter != null)
            {
                try
                {
                    if (_keyPadEnter)
                    {
                        // The number is parsed with the invariant culture. A parse failure, such as
                        // a lone "-" or ".", or any exception thrown by the caller's handler, is
                        // shown in a dialog instead of being thrown.
                        _value = Convert.ToDouble(m_input.Text, CultureInfo.InvariantCulture);
                        OnKeypadEnter(_value);
                    }
                }
                catch (Exception ex)
                {
                    DialogBox.Show(ex.Message, MessageType.Error, DialogBoxButtons.Ok);
                }
            }
            // Remove the event
            if (Display != null)
                Display.SizeChanged -= Content_Resized;
            else
                Application.Current.Host.Content.Resized -= Content_Resized;
            // Removes the modal and the keypad from the canvas; Show adds them again.
            _canvas.Children.Remove(_modal);
            _canvas.Children.Remove(this);
            _canvas.SizeChanged -= CanvasSizeChanged;
            // Unhooked before IsOpen is set to false, so closing the popup here does not run this
            // method again through PopUp_Closed.
            _popUp.Closed -= PopUp_Closed;
            _popUp.IsOpen = false;
            _popUp.Child = null;
            //Fire off the event handler
            if (Closed != null)
                Closed(this, EventArgs.Empty);
        }

        // Every open request plays Open until _isClosing is set by Escape or a valid Enter; from
        // then on it plays Closed.
        protected void ChangeVisualStateOpen(bool useTransitions)
        {
            if (_isClosing)
            {
                VisualStateHelper.GoToState(this, "Closed", useTransitions);
                return;
            }
            else
            {
                VisualStateHelper.GoToState(this, "Open", useTransitions);
            }
        }

        /// <summary>
        /// Displays the Keypad on a side panel specified in the constructor
        /// </summary>
        public void Show()
        {
            // Once all layout information has load the windows state
            OnLayout(() =>
            {
                // With no TriggerObject the keypad is centred, but never placed before ClipPoint.
                // For example, an 800-wide canvas and a 300-wide keypad give left (800 − 300) / 2
                // = 250.
                Double left = 0;
                Double top = 0;
                if (TriggerObject == null)
                {
                // Set the Windows Position
                    left = Math.Max((_canvas.ActualWidth - this.ActualWidth) / 2, ClipPoint.X);
                    top = Math.Max((_canvas.ActualHeight - this.ActualHeight) / 2, ClipPoint.Y);
                }
                else
                {
                    // The trigger's bounds are taken in Display coordinates. Placement is tried in
                    // this order: below with a gap of 5, above, to the left, to the right, and
                    // finally centred.
                    GeneralTransform t = TriggerObject.TransformToVisual(Display);
                    Point p1 = t.Transform(new Point(0, 0));
                    Point p2 = t.Transform(new Point(TriggerObject.RenderSize.Width, TriggerObject.RenderSize.Height));
                    Double tX = p1.X, tY = p1.Y, tW = p2.X - p1.X, tH = p2.Y - p1.Y;
                    left = tX;
                    top = tY + tH + 5;

                    // For example, a trigger at Y 500 with height 30, a 200-high keypad and a
                    // 600-high canvas: below gives 535 + 200 > 600, so above is used: 500 − 200 −
                    // 5 = 295.
                    if (top + ActualHeight > _canvas.ActualHeight)
                    {
                        top = tY - ActualHeight - 5;
                        if (top < 0)
                        {
                            top = tY;
                            left = tX - ActualWidth - 5;
                            if (left < 0)
                            {
                                left = tX + tW + 5;
                                if (left + ActualWidth > _canvas.ActualWidth)
                                {
                                    left = Math.Max((_canvas.ActualWidth - this.ActualWidth) / 2, ClipPoint.X);
                                    top = Math.Max((_canvas.ActualHeight - this.ActualHeight) / 2, ClipPoint.Y);
                                }
                            }
                        }
                    }
                }

                // Round to avoid blurred items
                Top = Math.Round(top, 0);
                Left = Math.Round(left, 0);

                // The starting text is set after positioning. The replayed key then replaces it,
                // because _clearOnFirstAction is still set.
                SetInitialValue();
                if (InitialKeyStroke != Key.None)
                    HandleKey(InitialKeyStroke);
            });

            // These lines run at once; the positioning above waits for the layout pass. The modal
            // is added before the keypad, so the keypad draws on top of it.
            _enteredFixedValue = "";
            _canvas.Children.Add(_modal);
            _canvas.Children.Add(this);
            _modal.Fill = this.ModalBackground;
        }

        // Opens the keypad with this key replayed as the first input, so it replaces InitialValue.
        public void Show(Key key)
        {
            InitialKeyStroke = key;
            Show();
        }

        // Needs the template to be applied, since it writes straight to the input part. The digit
        // buffer is not filled from this text.
        public void SetInitialValue()
        {
            this.m_input.Text = InitialValue;
        }

        #endregion Public Calls

        #region Keypad Properties

        // With the default Key.None, no key is replayed when the keypad is shown.
        public Key InitialKeyStroke { get; set; }

        public string InitialValue { get; set; }

        // When true, digits shift in from the right and DigitsAfterDecimal places the point. The
        // decimal button and the decimal key are then refused.
        public bool IsDecimalFixed { get; set; }

        // Used only in fixed-decimal mode; with 0 no point is shown.
        public int DigitsAfterDecimal { get; set; }

        /// <summary>
        /// Max length of the input field, not including the . and - symbols.
        /// Limits the number of key strokes to the specified length.
        /// </summary>
        public int InputLength { get; set; }

        // When set, Show places the keypad next to this element instead of centring it.
        public FrameworkElement TriggerObject { get; set; }

        // Top-left margin of the usable canvas area. The modal is clipped to start there, and the
        // keypad is kept inside it.
        public Point ClipPoint { get; set; }

        // Read in OnApplyTemplate: it hides the digit pad and lowers the minimum height.
        public bool IsScratchPad { get; set; }

        /// <summary>
        /// The key pad value
        /// </summary>
        [CustomValidation(typeof(KeypadValidation), "ValidateString")]
        public string StringValue
        {
            // Returns the last value that passed validation.
            get
            {
                return _stringValue;
            }
            // Validator.ValidateProperty runs the CustomValidation rule on the property and throws
            // a ValidationException when the rule fails. The field is assigned only after
            // validation passes, so a rejected value is never stored.
            set
            {
                ValidationContext context = new ValidationContext(this, null, null) { MemberName = "StringValue" };
                Validator.ValidateProperty(value, context);
                _stringValue = value;
            }
        }

        #endregion Display Dependency Properties
    }
}
