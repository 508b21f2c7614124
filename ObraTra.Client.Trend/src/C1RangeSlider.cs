/*
 * Implements a two-thumb range slider control that keeps LowerValue and UpperValue between Minimum
 * and Maximum, with LowerValue never above UpperValue. The callbacks of the dependency properties
 * send every change of the four values through clamping methods. Those methods then resize the two
 * repeat buttons on either side of the range, so the thumbs sit at positions proportional to the
 * values. OnApplyTemplate looks up the horizontal and optional vertical template parts and wires
 * thumb drags and repeat-button clicks to the value properties; layout only runs after it has set
 * _isLoaded. Two flags, _isTrackUpdateAllowed and _isEventFiringAllowed, let multi-step updates
 * suspend layout and change events until the values agree again.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Windows.Controls.Primitives;
using System.Globalization;

namespace ObraTra.Client.Trend
{
    /// <summary>
    /// A range slider is very similar to a typical slider, but instead of setting a single value,
    /// you specify a range, and you have two thumbs that can be moved to adjust the range's upper
    /// and lower values.
    /// </summary>
    [TemplatePart(Name = LowerThumbElementName, Type = typeof(Thumb))]
    [TemplatePart(Name = UpperThumbElementName, Type = typeof(Thumb))]
    [TemplatePart(Name = DecreaseRepeatButtonElementName, Type = typeof(RepeatButton))]
    [TemplatePart(Name = IncreaseRepeatButtonElementName, Type = typeof(RepeatButton))]
    [TemplatePart(Name = MiddleThumbElementName, Type = typeof(Thumb))]
    [TemplatePart(Name = VerticalLowerThumbElementName, Type = typeof(Thumb))]
    [TemplatePart(Name = VerticalUpperThumbElementName, Type = typeof(Thumb))]
    [TemplatePart(Name = VerticalMiddleThumbElementName, Type = typeof(Thumb))]
    [TemplatePart(Name = VerticalDecreaseRepeatButtonElementName, Type = typeof(RepeatButton))]
    [TemplatePart(Name = VerticalIncreaseRepeatButtonElementName, Type = typeof(RepeatButton))]
    [TemplatePart(Name = HorizontalTemplateElementName, Type = typeof(Grid))]
    [TemplatePart(Name = VerticalTemplateElementName, Type = typeof(Grid))]
    [TemplateVisualState(GroupName = "CommonStates", Name = "Normal")]
    [TemplateVisualState(GroupName = "CommonStates", Name = "MouseOver")]
    [TemplateVisualState(GroupName = "CommonStates", Name = "Disabled")]
    [TemplateVisualState(GroupName = "FocusStates", Name = "Focused")]
    [TemplateVisualState(GroupName = "FocusStates", Name = "Unfocused")]
   public class C1RangeSlider : Control
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="C1RangeSlider"/> class.
        /// </summary> 
        public C1RangeSlider()
        {
            // Both flags gate the OrientationChanged and IsMouseOverChanged events; they are set
            // before SetCustomDefaultValues subscribes OnOrientationChanged to OrientationChanged,
            // and no other code in this class changes them.
            this._throwOrientationChanged = true;
            this._throwIsMouseOverChanged = true;

            // DefaultStyleKey selects the theme style keyed by this type, which supplies the
            // template whose parts OnApplyTemplate looks up.
            this.DefaultStyleKey = typeof(C1RangeSlider);
            // Any change of IsEnabled picks the CommonStates visual state again;
            // SetCustomDefaultValues adds a second IsEnabledChanged handler that updates hit
            // testing and tab stops.
            IsEnabledChanged += delegate(object s, DependencyPropertyChangedEventArgs a) { ChangeVisualStateCommon(true); };
            // The focus and mouse handlers only set this class's IsFocused and IsMouseOver
            // dependency properties; the change callbacks of those properties then choose the
            // visual states.
            this.GotFocus += new RoutedEventHandler(C1Control_GotFocus);
            this.LostFocus += new RoutedEventHandler(C1Control_LostFocus);
            this.MouseEnter += new MouseEventHandler(C1Control_MouseEnter);
            this.MouseLeave += new MouseEventHandler(C1Control_MouseLeave);
            SetCustomDefaultValues();
        }


        #region C1Control

        /// <summary>
        /// Chooses exactly one CommonStates state, because the three conditions exclude each other:
        /// Disabled whenever IsEnabled is false, otherwise MouseOver or Normal depending on this
        /// control's own IsMouseOver property.
        /// </summary>
        protected void ChangeVisualStateCommon(bool useTransitions)
        {
            //
            // If Enabled is true, IsMouseOver is false then
            // GoToState "Normal." If Enabled is false then
            // GoToState "Disabled." If Enabled is true and
            // IsMouseOver is true, then GoToState "MouseOver."
            //
            if (IsEnabled && !IsMouseOver)
            {
                VisualStateHelper.GoToState(this, "Normal", useTransitions);
            }

            if (!IsEnabled)
            {
                VisualStateHelper.GoToState(this, "Disabled", useTransitions);
            }

            if (IsEnabled && IsMouseOver)
            {
                VisualStateHelper.GoToState(this, "MouseOver", useTransitions);
            }
        }

        /// <summary>
        /// Picks Focused or Unfocused from this class's IsFocused property, which the GotFocus and
        /// LostFocus handlers keep up to date.
        /// </summary>
        protected void ChangeVisualStateFocus(bool useTransitions)
        {
            //
            // If IsFocused is false GoTo state "Unfocused."
            // If IsFocused is true GoTo state "Focused."
            //
            if (!IsFocused)
            {
                VisualStateHelper.GoToState(this, "Unfocused", useTransitions);
            }

            if (IsFocused)
            {
                VisualStateHelper.GoToState(this, "Focused", useTransitions);
            }
        }

        /// <summary>
        /// Gets or sets the upper bound of the range that a System.Windows.Controls.Slider can accept.
        /// </summary>
        /// <value>The maximum value. The default is 100.0.</value>
        public double Maximum
        {
            get
            {
                return (double)GetValue(MaximumProperty);
            }
            set
            {
                SetValue(MaximumProperty, value);
            }
        }

        /// <summary>
        /// Passes only the old value on; OnMaximumChanged reads the new value back from Maximum
        /// itself.
        /// </summary>
        private static void OnMaximumPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            C1RangeSlider ctl = d as C1RangeSlider;
            double oldValue = (double)e.OldValue;
            double newValue = (double)e.NewValue;            
            ctl.OnMaximumChanged(oldValue);
        }

        /// <summary>
        /// Gets or sets the lower bound of the range that a System.Windows.Controls.Slider accepts.
        /// </summary>
        /// <value>The minimum value. The default is 0.0.</value>
        public double Minimum
        {
            get
            {
                return (double)GetValue(MinimumProperty);
            }
            set
            {
                SetValue(MinimumProperty, value);
            }
        }

        /// <summary>
        /// Same pattern as the Maximum callback; OnMinimumChanged compares the current Minimum with
        /// the old one.
        /// </summary>
        private static void OnMinimumPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            C1RangeSlider ctl = d as C1RangeSlider;
            double oldValue = (double)e.OldValue;
            double newValue = (double)e.NewValue;           
            ctl.OnMinimumChanged(oldValue);                      
        }

        /// <summary>
        /// Gets or sets the value of the lower thumb of the slider.
        /// </summary>
        /// <value>The lower value. The default is 0.0.</value>
        public double LowerValue
        {
            get
            {
                return (double)GetValue(LowerValueProperty);
            }
            set
            {
                SetValue(LowerValueProperty, value);
            }
        }

        /// <summary>
        /// Runs on every LowerValue change, including writes made by the clamping and drag code,
        /// and sends it on to ValidateValueChanged.
        /// </summary>
        private static void OnLowerValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            C1RangeSlider ctl = d as C1RangeSlider;
            double oldValue = (double)e.OldValue;
            double newValue = (double)e.NewValue;           
            ctl.OnLowerValueChanged(oldValue);
        }

        /// <summary>
        /// Gets or sets the value of the upper thumb of the slider.
        /// </summary>
        /// <value>The upper value. The default is 100.0.</value>
        public double UpperValue
        {
            get
            {
                return (double)GetValue(UpperValueProperty);
            }
            set
            {
                SetValue(UpperValueProperty, value);
            }
        }

        /// <summary>
        /// Runs on every UpperValue change, including the clamped write-backs, and sends it on to
        /// ValidateValueChanged.
        /// </summary>
        private static void OnUpperValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            C1RangeSlider ctl = d as C1RangeSlider;
            double oldValue = (double)e.OldValue;
            double newValue = (double)e.NewValue;          
            ctl.OnUpperValueChanged(oldValue);
        }

        /// <summary>
        /// Gets or sets the value change that occurs when a user presses one of the repeat buttons.
        /// </summary>
        /// <value>The value change that occurs on repeat button click events. The default is 10.0.</value>
        public double ValueChange
        {
            get
            {
                // Read at each click of a repeat button, so a new ValueChange takes effect at
                // once.
                return (double)GetValue(ValueChangeProperty);
            }
            set
            {
                SetValue(ValueChangeProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets the delay of the repeat buttons.
        /// </summary>
        /// <value>The delay of the repeat buttons. The default is 300.</value>
        public int Delay
        {
            get
            {
                // Copied into each repeat button when OnApplyTemplate sets up that part;
                // DelayProperty has no change callback, so later values do not reach buttons that
                // already exist.
                return (int)GetValue(DelayProperty);
            }
            set
            {
                SetValue(DelayProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the interval of the repeat buttons.
        /// </summary>
        /// <value>The interval of the repeat buttons. The default is 50.</value>
        public int Interval
        {
            get
            {
                // Like Delay, read only when the repeat-button parts are set up.
                return (int)GetValue(IntervalProperty);
            }
            set
            {
                SetValue(IntervalProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the orientation of the slider.
        /// </summary>
        /// <value>The orientation of the slider.</value>
        public Orientation Orientation
        {
            get
            {
                return (Orientation)GetValue(OrientationProperty);
            }
            set
            {
                SetValue(OrientationProperty, value);
            }
        }

        /// <summary>
        /// Occurs if Orientation property is changed
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs<Orientation>> OrientationChanged;

        /// <summary>
        /// Raises OrientationChanged only when a handler exists and _throwOrientationChanged is
        /// set. OnOrientationChanged, which switches the horizontal and vertical grids, is itself
        /// one of those handlers and is added in SetCustomDefaultValues.
        /// </summary>
        private static void OnOrientationPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            C1RangeSlider ctl = d as C1RangeSlider;
            if (ctl.OrientationChanged != null && ctl._throwOrientationChanged)
            {
                Orientation oldValue = (Orientation)e.OldValue;
                Orientation newValue = (Orientation)e.NewValue;
                ctl.OrientationChanged(ctl, new PropertyChangedEventArgs<Orientation>() { OldValue = oldValue, NewValue = newValue });
            }
        }
        /// <summary>
        /// Gets property that returns whether the mouse cursor is currently over the control
        /// </summary>
        public bool IsMouseOver
        {
            get 
            { 
                 // This is a dependency property of this control, written only by its MouseEnter
                 // and MouseLeave handlers; the internal setter keeps code outside the assembly to
                 // reading it.
                 return (bool)GetValue(IsMouseOverProperty); 
            }
            internal set
            {
                SetValue(IsMouseOverProperty, value);
            }
        }

        /// <summary>
        /// Occurs if IsMouseOver property is changed
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs<bool>> IsMouseOverChanged;

        /// <summary>
        /// Unlike the orientation callback, this one always updates the CommonStates visual state,
        /// whether or not the event is raised.
        /// </summary>
        private static void OnIsMouseOverPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            C1RangeSlider ctl = d as C1RangeSlider;
            if (ctl.IsMouseOverChanged != null && ctl._throwIsMouseOverChanged) 
            {
                bool oldValue = (bool)e.OldValue;
                bool newValue = (bool)e.NewValue;           
                ctl.IsMouseOverChanged(ctl, new PropertyChangedEventArgs<bool>() { OldValue = oldValue, NewValue = newValue });
            }
            ctl.ChangeVisualStateCommon(true);
        }



        /// <summary>
        /// Gets property that returns whether the control currently has focus
        /// </summary>
        public bool IsFocused
        {            
            get 
            {            
                // Set to true and false by the GotFocus and LostFocus handlers; its callback picks
                // the focus visual state again.
                return (bool)GetValue(IsFocusedProperty);                 
            }
            internal set
            {
                SetValue(IsFocusedProperty, value);
            }
        }

        private static void OnIsFocusedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            C1RangeSlider ctl = d as C1RangeSlider;
            ctl.ChangeVisualStateFocus(true);
        }

        private void C1Control_LostFocus(object sender, RoutedEventArgs e)
        {
            IsFocused = false;
        }

        private void C1Control_GotFocus(object sender, RoutedEventArgs e)
        {
            IsFocused = true;
        }

        private void C1Control_MouseLeave(object sender, MouseEventArgs e)
        {
            IsMouseOver = false;
        }

        private void C1Control_MouseEnter(object sender, MouseEventArgs e)
        {
            IsMouseOver = true;
        }
        #endregion

        // part fields
        internal bool _isLoaded = false;
        /// <summary>
        /// Horizontal parts. OnApplyTemplate asks for the thumbs and repeat buttons here as
        /// required template parts, and the layout and drag code use them without null checks.
        /// </summary>
        internal Thumb _elementLowerThumb;
        internal Thumb _elementUpperThumb;
        internal RepeatButton _elementDecreaseRepeatButton;
        internal RepeatButton _elementIncreaseRepeatButton;
        internal Thumb _elementMiddleThumb;
        /// <summary>
        /// Vertical counterparts, all looked up as optional. The vertical grid may also be absent,
        /// in which case UpdateTrackLayout skips vertical layout.
        /// </summary>
        internal Thumb _elementVerticalLowerThumb;
        internal Thumb _elementVerticalUpperThumb;
        internal Thumb _elementVerticalMiddleThumb;
        internal RepeatButton _elementVerticalDecreaseRepeatButton;
        internal RepeatButton _elementVerticalIncreaseRepeatButton;
        /// <summary>
        /// Grids that hold each orientation's parts; OnOrientationChanged shows one and collapses
        /// the other, and the layout methods resize their columns or rows.
        /// </summary>
        internal Grid _elementHorizontalTemplate;
        internal Grid _elementVerticalTemplate;

        // part elements
        internal const string LowerThumbElementName = "LowerThumb";
        /// <summary>
        /// These part names, together with LowerThumbElementName above, must match the element
        /// names in the control template; the same constants appear in the TemplatePart attributes
        /// on the class.
        /// </summary>
        internal const string UpperThumbElementName = "UpperThumb";
        internal const string DecreaseRepeatButtonElementName = "DecreaseRepeatButton";
        internal const string IncreaseRepeatButtonElementName = "IncreaseRepeatButton";
        internal const string MiddleThumbElementName = "MiddleThumb";
        internal const string VerticalLowerThumbElementName = "VerticalLowerThumb";
        internal const string VerticalUpperThumbElementName = "VerticalUpperThumb";
        internal const string VerticalMiddleThumbElementName = "VerticalMiddleThumb";
        internal const string VerticalDecreaseRepeatButtonElementName = "VerticalDecreaseRepeatButton";
        internal const string VerticalIncreaseRepeatButtonElementName = "VerticalIncreaseRepeatButton";
        internal const string HorizontalTemplateElementName = "HorizontalTemplate";
        internal const string VerticalTemplateElementName = "VerticalTemplate";

        /// <summary>
        /// Gate the OrientationChanged and IsMouseOverChanged events; the constructor sets both to
        /// true.
        /// </summary>
        private bool _throwOrientationChanged;
        private bool _throwIsMouseOverChanged;
        /// <summary>
        /// Unclamped running value of the lower or upper thumb during a drag. It starts at that
        /// thumb's value and collects every delta, so once the thumb is held at a bound, the
        /// pointer has to come back past it before the value moves again.
        /// </summary>
        private double _dragValue;
        /// <summary>
        /// When false, UpdateTrackLayout does nothing; multi-step updates clear it and call
        /// UpdateTrackLayout themselves once the values agree.
        /// </summary>
        private bool _isTrackUpdateAllowed = true;
        /// <summary>
        /// When false, ValidateValueChanged does not raise LowerValueChanged or UpperValueChanged;
        /// the middle-thumb drag clears it and raises each event once afterwards.
        /// </summary>
        private bool _isEventFiringAllowed = true;
        /// <summary>
        /// Unclamped lower edge of the range during a middle-thumb drag; it starts at LowerValue
        /// and is also reset whenever a lower-thumb drag changes LowerValue.
        /// </summary>
        private double _middleDragValue;
        public event EventHandler UpperValueChanged;
        /// <summary>
        /// Raises UpperValueChanged; called from ValidateValueChanged after a real change and once
        /// per step of the middle-thumb drag.
        /// </summary>
        protected virtual void OnUpperValueChanged(EventArgs e)
        {
            if (this.UpperValueChanged != null)
            {
                this.UpperValueChanged(this, e);
            }
        }
        public event EventHandler LowerValueChanged;
        /// <summary>
        /// Raises LowerValueChanged; called from ValidateValueChanged after a real change and once
        /// per step of the middle-thumb drag.
        /// </summary>
        protected virtual void OnLowerValueChanged(EventArgs e)
        {
            if (this.LowerValueChanged != null)
            {
                this.LowerValueChanged(this, e);
            }
        }

        public event EventHandler LowerMouseLeftButtonUp;
        /// <summary>
        /// Raised from a handler on the horizontal lower thumb that is registered with
        /// handledEventsToo, so it fires on button release even when the thumb has already marked
        /// the event handled.
        /// </summary>
        protected virtual void OnLowerMouseLeftButtonUp(EventArgs e)
        {
            if (this.LowerMouseLeftButtonUp != null)
            {
                this.LowerMouseLeftButtonUp(this, e);
            }
        }
        public event EventHandler UpperMouseLeftButtonUp;
        /// <summary>
        /// Raised the same way as LowerMouseLeftButtonUp, from the horizontal upper thumb only.
        /// </summary>
        protected virtual void OnUpperMouseLeftButtonUp(EventArgs e)
        {
            if (this.UpperMouseLeftButtonUp != null)
            {
                this.UpperMouseLeftButtonUp(this, e);
            }
        }

        public event MouseEventHandler MiddleThumbLostMouseCapture;
        /// <summary>
        /// Forwards the horizontal middle thumb's LostMouseCapture with this control as sender; the
        /// vertical middle thumb has no such forwarding.
        /// </summary>
        private  void MiddleThumb_LostMouseCapture(object sender, MouseEventArgs e)
        {
            if (this.MiddleThumbLostMouseCapture != null)
            {
                this.MiddleThumbLostMouseCapture(this, e);
            }
        }


        /// <summary>
        /// Moves the whole range. The pointer delta is converted to value units and added to
        /// _middleDragValue, which sets the new LowerValue. UpperValue then shifts by the same
        /// amount, so the width of the range is kept.
        /// </summary>
        private void OnMiddleThumbDragDelta(DragDeltaEventArgs e)
        {
            double thumbToTrackRatio;
            if (this.Orientation == Orientation.Horizontal)
            {
                // Value units per pixel are (Maximum - Minimum) over the width left after both end
                // thumbs. Example: width 300, end thumbs 10 each and range 0 to 100 give 100/280,
                // so a 28 pixel move is 10 units.
                thumbToTrackRatio = e.HorizontalChange * (this.Maximum - this.Minimum) / (this.ActualWidth - this._elementLowerThumb.ActualWidth - this._elementUpperThumb.ActualWidth);
            }
            else
            {
                // The vertical delta is negated, so moving up, which is a negative VerticalChange,
                // raises the values.
                thumbToTrackRatio = -e.VerticalChange * (this.Maximum - this.Minimum) / (this.ActualHeight - this._elementVerticalLowerThumb.ActualHeight - this._elementVerticalUpperThumb.ActualHeight);
            }

            // A zero free length, such as before the control is measured, makes the ratio infinite
            // or NaN; the delta is then ignored.
            if (!double.IsNaN(thumbToTrackRatio) && !double.IsInfinity(thumbToTrackRatio))
            {
                _middleDragValue += thumbToTrackRatio;
                double minValue = this.Minimum;
                double maxValue;
                if (this.Orientation == Orientation.Horizontal)
                {
                    // The lower edge may go no higher than Maximum minus the middle thumb's width
                    // in value units. Example: free length 280, middle thumb 56 pixels and range 0
                    // to 100 give 100 - 56*100/280 = 80.
                    maxValue = this.Maximum - this._elementMiddleThumb.ActualWidth * (this.Maximum - this.Minimum) / (this.ActualWidth - this._elementLowerThumb.ActualWidth - this._elementUpperThumb.ActualWidth);
                }
                else
                {
                    // Same upper limit for the lower edge, measured with heights.
                    maxValue = this.Maximum - this._elementVerticalMiddleThumb.ActualHeight * (this.Maximum - this.Minimum) / (this.ActualHeight - this._elementVerticalLowerThumb.ActualHeight - this._elementVerticalUpperThumb.ActualHeight);
                }
                // Clamps the accumulated value into [Minimum, maxValue]; _middleDragValue itself
                // stays unclamped.
                double lowerValue = Math.Min(maxValue, Math.Max(minValue, _middleDragValue));
                
                if (lowerValue != this.LowerValue)
                {
                    // The size of the shift, always positive; the branch below supplies its
                    // direction.
                    double difference = Math.Abs(this.LowerValue - lowerValue);
                    // Suspends layout and events, so the two writes below do not each lay out the
                    // track or raise events while the range is half moved.
                    this._isTrackUpdateAllowed = this._isEventFiringAllowed = false;
                    // The leading edge moves first, so the trailing edge is never clamped against
                    // it. With both values at 20, raising LowerValue first to 25 would be clamped
                    // back to 20 by ValidateValueChanged. Raising UpperValue first to 25 lets
                    // LowerValue follow.
                    if (lowerValue < this.LowerValue)
                    {
                        this.LowerValue = lowerValue;
                        this.UpperValue -= difference;
                    }
                    else
                    {
                        this.UpperValue += difference;
                        this.LowerValue = lowerValue;
                    }

                    // Restores both flags, then raises both change events and lays out the track
                    // once for the combined move.
                    this._isTrackUpdateAllowed = this._isEventFiringAllowed = true;
                    this.OnUpperValueChanged(EventArgs.Empty);
                    this.OnLowerValueChanged(EventArgs.Empty);
                    this.UpdateTrackLayout();
                }
            }
        }

        /// <summary>
        /// Takes keyboard focus and seeds _dragValue from the dragged thumb's current value:
        /// LowerValue when lower is true, otherwise UpperValue.
        /// </summary>
        private void OnThumbDragStarted(DragStartedEventArgs e, bool lower)
        {
            this.Focus();
            this._dragValue = lower ? this.LowerValue : this.UpperValue;
        }

        /// <summary>
        /// Moves one end thumb. The pixel delta is converted to value units, added to _dragValue
        /// and clamped, so the lower thumb stays in [Minimum, UpperValue] and the upper thumb in
        /// [LowerValue, Maximum].
        /// </summary>
        private void OnThumbDragDelta(DragDeltaEventArgs e, bool lower)
        {
            Thumb thumbToDrag;
            double thumbToTrackRatio;

            if (this.Orientation == Orientation.Horizontal)
            {
                thumbToDrag = lower ? this._elementLowerThumb : this._elementUpperThumb;
                // Only the dragged thumb's width is subtracted here, unlike the middle-thumb drag.
                // Example: width 300, thumb 20 and range 0 to 100: a 14 pixel drag adds 14/280*100
                // = 5 units.
                thumbToTrackRatio = e.HorizontalChange / (this.ActualWidth - thumbToDrag.ActualWidth) * (this.Maximum - this.Minimum);
            }
            else
            {
                thumbToDrag = lower ? this._elementVerticalLowerThumb : this._elementVerticalUpperThumb;
                // Negated so that dragging upward raises the value.
                thumbToTrackRatio = -e.VerticalChange / (this.ActualHeight - thumbToDrag.ActualHeight) * (this.Maximum - this.Minimum);
            }

            // An infinite or NaN step, which comes from a zero free length, is dropped.
            if (!double.IsNaN(thumbToTrackRatio) && !double.IsInfinity(thumbToTrackRatio))
            {
                this._dragValue += thumbToTrackRatio;
                double minValue = lower ? this.Minimum : this.LowerValue;
                double maxValue = lower ? this.UpperValue : this.Maximum;
                // Example: with LowerValue 20 and UpperValue 70, dragging the lower thumb until
                // _dragValue reaches 85 gives newValue 70. _dragValue keeps 85, so the thumb stays
                // at 70 until the pointer comes back below it.
                double newValue = Math.Min(maxValue, Math.Max(minValue, this._dragValue));

                if (lower && newValue != this.LowerValue)
                {
                    this.LowerValue = newValue;
                    // Keeps the middle thumb's running value in step with the new lower edge.
                    this._middleDragValue = newValue;
                }
                else if (!lower && newValue != this.UpperValue)
                {
                    // Setting the property runs ValidateValueChanged through its callback, which
                    // lays out the track again and raises UpperValueChanged.
                    this.UpperValue = newValue;
                }
            }
        }

        /// <summary>
        /// Keeps Maximum no lower than Minimum, then pulls both values down to it. Example: with
        /// Minimum 0, LowerValue 20 and UpperValue 70, setting Maximum to 50 sets UpperValue to 50.
        /// Setting Maximum to -5 turns it back into 0 and brings both values to 0.
        /// </summary>
        private void OnMaximumChanged(double oldValue)
        {
            double max = Math.Max(this.Minimum, Maximum);
            if (this.Maximum != oldValue)
            {
                // Layout is suspended while the bound and the values are adjusted, and runs once
                // at the end.
                this._isTrackUpdateAllowed = false;

                if (this.Maximum != max)
                {
                    this.Maximum = max;
                }

                // Each write goes through ValidateValueChanged, which also clamps against the
                // other value.
                this.LowerValue = Math.Min(this.LowerValue, this.Maximum);
                this.UpperValue = Math.Min(this.UpperValue, this.Maximum);
                this._isTrackUpdateAllowed = true;
                this.UpdateTrackLayout();
            }
        }

        /// <summary>
        /// Mirror of OnMaximumChanged: keeps Minimum no higher than Maximum and raises UpperValue,
        /// then LowerValue, to at least Minimum. Example: with Maximum 100 and values 20 and 70,
        /// setting Minimum to 30 gives LowerValue 30 and leaves UpperValue at 70.
        /// </summary>
        private void OnMinimumChanged(double oldValue)
        {
            var min = Math.Min(this.Maximum, Minimum);
            if (this.Minimum != oldValue)
            {
                this._isTrackUpdateAllowed = false;

                if (this.Minimum != min)
                {
                    this.Minimum = min;
                }

                this.UpperValue = Math.Max(this.UpperValue, this.Minimum);
                this.LowerValue = Math.Max(this.LowerValue, this.Minimum);
                this._isTrackUpdateAllowed = true;
                this.UpdateTrackLayout();
            }
        }

        /// <summary>
        /// The double overloads clamp the value and lay out the track again; the EventArgs
        /// overloads only raise the public events, and the argument type decides which one runs.
        /// </summary>
        private void OnLowerValueChanged(double oldValue)
        {
            this.ValidateValueChanged(oldValue, this.LowerValue, true);
        }

        private void OnUpperValueChanged(double oldValue)
        {
            this.ValidateValueChanged(oldValue, this.UpperValue, false);
        }

        /// <summary>
        /// Makes the hit testing and tab stops of the control and each part follow IsEnabled.
        /// Before OnApplyTemplate sets _isLoaded, nothing is done; OnAfterApplyTemplate calls this
        /// once more to bring the new parts up to date.
        /// </summary>
        private void OnIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this._isLoaded)
            {
                this.IsHitTestVisible = this.IsEnabled;
                this.IsTabStop = this.IsEnabled;
                // The four horizontal parts are used without a check; each vertical part is
                // optional and checked first.
                this._elementLowerThumb.IsTabStop = this.IsEnabled;
                this._elementUpperThumb.IsTabStop = this.IsEnabled;
                this._elementIncreaseRepeatButton.IsTabStop = this.IsEnabled;
                this._elementDecreaseRepeatButton.IsTabStop = this.IsEnabled;

                if (this._elementVerticalLowerThumb != null)
                {
                    this._elementVerticalLowerThumb.IsTabStop = this.IsEnabled;
                }

                if (this._elementVerticalUpperThumb != null)
                {
                    this._elementVerticalUpperThumb.IsTabStop = this.IsEnabled;
                }

                if (this._elementVerticalIncreaseRepeatButton != null)
                {
                    this._elementVerticalIncreaseRepeatButton.IsTabStop = this.IsEnabled;
                }

                if (this._elementVerticalDecreaseRepeatButton != null)
                {
                    this._elementVerticalDecreaseRepeatButton.IsTabStop = this.IsEnabled;
                }
            }
        }

        /// <summary>
        /// Called only after every part lookup succeeded: applies the current enabled state and
        /// orientation to the new parts, then sizes the track.
        /// </summary>
        private void OnAfterApplyTemplate()
        {
            // These event handlers have to be after the default style has been loaded.
            this.OnIsEnabledChanged(null, new DependencyPropertyChangedEventArgs());
            this.OnOrientationChanged(null, null);
            this.UpdateTrackLayout();
        }

        /// <summary>
        /// Shows the grid matching Orientation and collapses the other, then lays out the track
        /// again; does nothing before the template is applied. Sender and arguments are ignored, so
        /// OnAfterApplyTemplate passes nulls.
        /// </summary>
        private void OnOrientationChanged(object sender, PropertyChangedEventArgs<Orientation> e)
        {
            if (this._isLoaded)
            {
                if (this._elementHorizontalTemplate != null)
                {
                    this._elementHorizontalTemplate.Visibility = this.Orientation == Orientation.Horizontal ? Visibility.Visible : Visibility.Collapsed;
                }

                if (this._elementVerticalTemplate != null)
                {
                    this._elementVerticalTemplate.Visibility = this.Orientation == Orientation.Horizontal ? Visibility.Collapsed : Visibility.Visible;
                }

                this.UpdateTrackLayout();
            }
        }

        /// <summary>
        /// Clamps a newly set value: the lower value to [Minimum, UpperValue] and the upper value
        /// to [LowerValue, Maximum]. Writing the clamped value back comes into this method again
        /// through the property callback when it differs from what was set. Example: with Minimum
        /// 0, LowerValue 20 and Maximum 100, setting UpperValue to 10 stores 20.
        /// </summary>
        private void ValidateValueChanged(double oldValue, double newValue, bool lower)
        {
            double minValue = lower ? this.Minimum : this.LowerValue;
            double maxValue = lower ? this.UpperValue : this.Maximum;
            double validValue = Math.Min(maxValue, Math.Max(minValue, newValue));

            if (newValue != oldValue)
            {
                if (lower)
                {
                    this.LowerValue = validValue;
                    this.UpdateTrackLayout();

                    // The event is raised only when the stored value differs from the old one and
                    // the middle-thumb drag has not suspended firing.
                    if (validValue != oldValue && this._isEventFiringAllowed)
                    {
                        this.OnLowerValueChanged(EventArgs.Empty);
                    }
                }
                else
                {
                    this.UpperValue = validValue;
                    this.UpdateTrackLayout();

                    if (validValue != oldValue && this._isEventFiringAllowed)
                    {
                        this.OnUpperValueChanged(EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Sizes the two horizontal repeat buttons as the shares of the free length below
        /// LowerValue and above UpperValue; the star column between them takes the rest, which
        /// places the thumbs. Example: range 0 to 100, values 20 and 70, width 300 and thumbs of 10
        /// each give 0.2 and 0.3 of 280, so 56 and 84 pixels.
        /// </summary>
        private void UpdateHorizontalTrackLayout()
        {
            double max = this.Maximum;
            double min = this.Minimum;
            double lowerValue = this.LowerValue;
            double upperValue = this.UpperValue;
            // Equals (LowerValue - Minimum) / (Maximum - Minimum), the share of the range below
            // the lower thumb.
            double decreaseSide = 1f - (max - lowerValue) / (max - min);
            // Equals (Maximum - UpperValue) / (Maximum - Minimum), the share of the range above
            // the upper thumb.
            double increaseSide = 1f - (upperValue - min) / (max - min);
            
            // Only a five-column grid is rearranged, with auto-sized outer columns for the repeat
            // buttons and a stretching column 2; any other grid keeps its columns and only the
            // button widths change.
            if (this._elementHorizontalTemplate.ColumnDefinitions != null && this._elementHorizontalTemplate.ColumnDefinitions.Count == 5)
            {
                this._elementHorizontalTemplate.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Auto);
                this._elementHorizontalTemplate.ColumnDefinitions[2].Width = new GridLength(1, GridUnitType.Star);
                this._elementHorizontalTemplate.ColumnDefinitions[4].Width = new GridLength(1, GridUnitType.Auto);

                this._elementDecreaseRepeatButton.SetValue(Grid.ColumnProperty, 0);
                this._elementIncreaseRepeatButton.SetValue(Grid.ColumnProperty, 4);
            }

            // When Maximum equals Minimum, both shares divide by zero; they are then treated as 0,
            // so both buttons collapse.
            decreaseSide = !double.IsNaN(decreaseSide) && !double.IsInfinity(decreaseSide) ? decreaseSide : 0;
            increaseSide = !double.IsNaN(increaseSide) && !double.IsInfinity(increaseSide) ? increaseSide : 0;

            // The free length leaves out both end thumbs; a negative result, when the control is
            // narrower than its thumbs, is floored at 0.
            double realx = decreaseSide * (this.ActualWidth - this._elementLowerThumb.ActualWidth - this._elementUpperThumb.ActualWidth);
            double realy = increaseSide * (this.ActualWidth - this._elementLowerThumb.ActualWidth - this._elementUpperThumb.ActualWidth);
            this._elementDecreaseRepeatButton.Width = realx < 0 ? 0 : realx;
            this._elementIncreaseRepeatButton.Width = realy< 0 ? 0 : realy;
        }

        /// <summary>
        /// Vertical counterpart of the horizontal layout, using heights, rows and the vertical
        /// parts.
        /// </summary>
        private void UpdateVerticalTrackLayout()
        {
            double max = this.Maximum;
            double min = this.Minimum;
            double lowerValue = this.LowerValue;
            double upperValue = this.UpperValue;
            double decreaseSide = 1f - (max - lowerValue) / (max - min);
            double increaseSide = 1f - (upperValue - min) / (max - min);
            
            if (this._elementVerticalTemplate.RowDefinitions != null && this._elementVerticalTemplate.RowDefinitions.Count == 5)
            {
                this._elementVerticalTemplate.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Auto);
                this._elementVerticalTemplate.RowDefinitions[2].Height = new GridLength(1, GridUnitType.Star);
                this._elementVerticalTemplate.RowDefinitions[4].Height = new GridLength(1, GridUnitType.Auto);

                // Rows are swapped compared with the horizontal columns: the decrease button goes
                // to bottom row 4 and the increase button to top row 0, so values grow upward.
                this._elementVerticalDecreaseRepeatButton.SetValue(Grid.RowProperty, 4);
                this._elementVerticalIncreaseRepeatButton.SetValue(Grid.RowProperty, 0);
            }

            decreaseSide = !double.IsNaN(decreaseSide) && !double.IsInfinity(decreaseSide) ? decreaseSide : 0;
            increaseSide = !double.IsNaN(increaseSide) && !double.IsInfinity(increaseSide) ? increaseSide : 0;
            double realx = decreaseSide * (this.ActualHeight - this._elementVerticalLowerThumb.ActualHeight - this._elementVerticalUpperThumb.ActualHeight);
            double realy = increaseSide * (this.ActualHeight - this._elementVerticalLowerThumb.ActualHeight - this._elementVerticalUpperThumb.ActualHeight);
            this._elementVerticalDecreaseRepeatButton.Height = realx < 0 ? 0 : realx;
            this._elementVerticalIncreaseRepeatButton.Height = realy < 0 ? 0 : realy;            
        }     

        /// <summary>
        /// Single entry point for layout. It is skipped before the template is applied or while a
        /// multi-step update has suspended it, and it lays out the current Orientation only when
        /// that orientation's grid exists.
        /// </summary>
        protected virtual void UpdateTrackLayout()
        {
            if (this._isLoaded && this._isTrackUpdateAllowed)
            {
                if (this.Orientation == Orientation.Horizontal && this._elementHorizontalTemplate != null)
                {
                    this.UpdateHorizontalTrackLayout();
                }
                else if (this.Orientation == Orientation.Vertical && this._elementVerticalTemplate != null)
                {
                    this.UpdateVerticalTrackLayout();
                }
            }
        }

        /// <summary>
        /// Looks up every part through GetTemplateChild&lt;T&gt;, which passes each result, its
        /// required flag and the shared errors string to ApplyTemplateHelper.VerifyTemplateChild.
        /// Handlers are wired to each part that is found. A non-empty errors string throws outside
        /// design mode.
        /// </summary>
        public override void OnApplyTemplate()
        {
            string errors = string.Empty;
            base.OnApplyTemplate();
            this._isLoaded = true;

            // Required controls   
            this._elementLowerThumb = this.GetTemplateChild<Thumb>(LowerThumbElementName, true, ref errors);
            if (this._elementLowerThumb != null) { this.InitializeLowerThumbPart(); }

            this._elementUpperThumb = this.GetTemplateChild<Thumb>(UpperThumbElementName, true, ref errors);
            if (this._elementUpperThumb != null) { this.InitializeUpperThumbPart(); }

            this._elementDecreaseRepeatButton = this.GetTemplateChild<RepeatButton>(DecreaseRepeatButtonElementName, true, ref errors);
            if (this._elementDecreaseRepeatButton != null) { this.InitializeDecreaseRepeatButtonPart(); }

            this._elementIncreaseRepeatButton = this.GetTemplateChild<RepeatButton>(IncreaseRepeatButtonElementName, true, ref errors);
            if (this._elementIncreaseRepeatButton != null) { this.InitializeIncreaseRepeatButtonPart(); }

            // Optional controls
            this._elementMiddleThumb = this.GetTemplateChild<Thumb>(MiddleThumbElementName, false, ref errors);
            if (this._elementMiddleThumb != null) { this.InitializeMiddleThumbPart(); }

            this._elementVerticalLowerThumb = this.GetTemplateChild<Thumb>(VerticalLowerThumbElementName, false, ref errors);
            if (this._elementVerticalLowerThumb != null) { this.InitializeVerticalLowerThumbPart(); }

            this._elementVerticalUpperThumb = this.GetTemplateChild<Thumb>(VerticalUpperThumbElementName, false, ref errors);
            if (this._elementVerticalUpperThumb != null) { this.InitializeVerticalUpperThumbPart(); }

            this._elementVerticalMiddleThumb = this.GetTemplateChild<Thumb>(VerticalMiddleThumbElementName, false, ref errors);
            if (this._elementVerticalMiddleThumb != null) { this.InitializeVerticalMiddleThumbPart(); }

            this._elementVerticalDecreaseRepeatButton = this.GetTemplateChild<RepeatButton>(VerticalDecreaseRepeatButtonElementName, false, ref errors);
            if (this._elementVerticalDecreaseRepeatButton != null) { this.InitializeVerticalDecreaseRepeatButtonPart(); }

            this._elementVerticalIncreaseRepeatButton = this.GetTemplateChild<RepeatButton>(VerticalIncreaseRepeatButtonElementName, false, ref errors);
            if (this._elementVerticalIncreaseRepeatButton != null) { this.InitializeVerticalIncreaseRepeatButtonPart(); }

            // Required elements
            this._elementHorizontalTemplate = this.GetTemplateChild<Grid>(HorizontalTemplateElementName, true, ref errors);

            // Optional elements
            this._elementVerticalTemplate = this.GetTemplateChild<Grid>(VerticalTemplateElementName, false, ref errors);

            // Error checking
            if (!String.IsNullOrEmpty(errors))
            {
                // In a designer the exception is not thrown, but the visual state and layout steps
                // in the else branch are then skipped.
                if (!DesignerProperties.GetIsInDesignMode(this))
                {
                    throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Template cannot be applied to {0}.\nDetails: {1}", this.GetType().Name, errors));
                }
            }
            else
            {
                // Visual states and OnAfterApplyTemplate run only when errors stayed empty.
                this.ChangeVisualStateCommon(true);
                this.ChangeVisualStateFocus(true);
                this.OnAfterApplyTemplate();
            }
        }

        /// <summary>
        /// Typed overload of the base GetTemplateChild: the element found by name is checked with
        /// its expected type and required flag, then returned with an as cast, so an element of
        /// another type comes back null.
        /// </summary>
        private T GetTemplateChild<T>(string childName, bool required, ref string errors) where T : class
        {
            DependencyObject tmpl = base.GetTemplateChild(childName);
            ApplyTemplateHelper.VerifyTemplateChild(typeof(T), "template part", childName, tmpl, required, ref errors);
            return tmpl as T;
        }

        /// <summary>
        /// Same check for an entry in root.Resources, labelled as a resource rather than a template
        /// part.
        /// </summary>
        private static T GetTemplateChildResource<T>(FrameworkElement root, string resourceName, bool required, ref string errors) where T : class
        {
            object resource = root.Resources[resourceName];
            ApplyTemplateHelper.VerifyTemplateChild(typeof(T), "resource", resourceName, resource, required, ref errors);
            return resource as T;
        }

        /// <summary>
        /// Storyboard shorthand for the generic resource lookup.
        /// </summary>
        private static Storyboard GetTemplateChildResource(FrameworkElement root, string resourceName, bool required, ref string errors)
        {
            return GetTemplateChildResource<Storyboard>(root, resourceName, required, ref errors);
        }

        /// <summary>
        /// Called once from the constructor: sets both suspension flags, makes the control a tab
        /// stop and subscribes the enabled and orientation handlers.
        /// </summary>
        private void SetCustomDefaultValues()
        {
            this._isTrackUpdateAllowed = true;
            this._isEventFiringAllowed = true;
            this.IsTabStop = true;
            this.IsEnabledChanged += new DependencyPropertyChangedEventHandler(OnIsEnabledChanged);
            // OrientationChanged is this class's own event, so OnOrientationChanged runs only when
            // OnOrientationPropertyChanged raises it, which needs _throwOrientationChanged, set
            // earlier in the constructor.
            this.OrientationChanged += new EventHandler<PropertyChangedEventArgs<Orientation>>(this.OnOrientationChanged);

            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                // Outside design mode every resize lays out the track again, handed to
                // FrameworkHack.C1BeginInvoke rather than run directly in the handler.
                this.SizeChanged += delegate(object s, SizeChangedEventArgs e)
                {
                    FrameworkHack.C1BeginInvoke(this, () => UpdateTrackLayout());
                };
            }
        }

        /// <summary>
        /// The decrease button lowers LowerValue by ValueChange, widening the range downward until
        /// ValidateValueChanged stops it at Minimum; Delay and Interval are copied once, here.
        /// </summary>
        private void InitializeDecreaseRepeatButtonPart()
        {
            this._elementDecreaseRepeatButton.Click += delegate(object s, RoutedEventArgs e) { this.LowerValue -= this.ValueChange; };
            this._elementDecreaseRepeatButton.Delay = this.Delay;
            this._elementDecreaseRepeatButton.Interval = this.Interval;            
        }

        private void InitializeVerticalDecreaseRepeatButtonPart()
        {
            this._elementVerticalDecreaseRepeatButton.Click += delegate(object s, RoutedEventArgs e) { this.LowerValue -= this.ValueChange; };
            this._elementVerticalDecreaseRepeatButton.Delay = this.Delay;
            this._elementVerticalDecreaseRepeatButton.Interval = this.Interval;
        }

        /// <summary>
        /// The increase button raises UpperValue by ValueChange, widening the range upward until
        /// ValidateValueChanged stops it at Maximum.
        /// </summary>
        private void InitializeIncreaseRepeatButtonPart()
        {
            this._elementIncreaseRepeatButton.Click += delegate(object s, RoutedEventArgs e) { this.UpperValue += this.ValueChange; };
            this._elementIncreaseRepeatButton.Delay = this.Delay;
            this._elementIncreaseRepeatButton.Interval = this.Interval;
        }

        private void InitializeVerticalIncreaseRepeatButtonPart()
        {
            this._elementVerticalIncreaseRepeatButton.Click += delegate(object s, RoutedEventArgs e) { this.UpperValue += this.ValueChange; };
            this._elementVerticalIncreaseRepeatButton.Delay = this.Delay;
            this._elementVerticalIncreaseRepeatButton.Interval = this.Interval;
        }

        /// <summary>
        /// Lower-thumb drags go to the shared drag handlers with lower set to true. The button-up
        /// handler is added with handledEventsToo set to true, so LowerMouseLeftButtonUp is raised
        /// even when the thumb has already handled the release.
        /// </summary>
        private void InitializeLowerThumbPart()
        {
            this._elementLowerThumb.DragStarted += delegate(object s, DragStartedEventArgs e) { this.OnThumbDragStarted(e, true); };
            this._elementLowerThumb.DragDelta += delegate(object s, DragDeltaEventArgs e) { this.OnThumbDragDelta(e, true); };
            this._elementLowerThumb.AddHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(delegate(object s, MouseButtonEventArgs e) { this.OnLowerMouseLeftButtonUp(e); }), true);
        }

        /// <summary>
        /// Besides the drag handlers, a resize of this thumb lays out the vertical track again,
        /// since its height is part of the free length; it calls UpdateVerticalTrackLayout directly
        /// rather than UpdateTrackLayout.
        /// </summary>
        private void InitializeVerticalLowerThumbPart()
        {
            this._elementVerticalLowerThumb.DragStarted += delegate(object s, DragStartedEventArgs e) { this.OnThumbDragStarted(e, true); };
            this._elementVerticalLowerThumb.DragDelta += delegate(object s, DragDeltaEventArgs e) { this.OnThumbDragDelta(e, true); };
            this._elementVerticalLowerThumb.SizeChanged += delegate(object s, SizeChangedEventArgs e) { this.UpdateVerticalTrackLayout(); };
        }

        /// <summary>
        /// Upper-thumb drags go to the shared drag handlers with lower set to false, and a
        /// button-up handler with handledEventsToo raises UpperMouseLeftButtonUp.
        /// </summary>
        private void InitializeUpperThumbPart()
        {
            this._elementUpperThumb.DragStarted += delegate(object s, DragStartedEventArgs e) { this.OnThumbDragStarted(e, false); };
            this._elementUpperThumb.DragDelta += delegate(object s, DragDeltaEventArgs e) { this.OnThumbDragDelta(e, false); };
            this._elementUpperThumb.AddHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(delegate(object s, MouseButtonEventArgs e) { this.OnUpperMouseLeftButtonUp(e); }), true);
        }

        /// <summary>
        /// The vertical upper thumb gets only drag handlers; no button-up event is raised for it.
        /// </summary>
        private void InitializeVerticalUpperThumbPart()
        {
            this._elementVerticalUpperThumb.DragStarted += delegate(object s, DragStartedEventArgs e) { this.OnThumbDragStarted(e, false); };
            this._elementVerticalUpperThumb.DragDelta += delegate(object s, DragDeltaEventArgs e) { this.OnThumbDragDelta(e, false); };
        }

        /// <summary>
        /// A middle-thumb drag starts by taking focus and seeding _middleDragValue from LowerValue,
        /// so the deltas move the range from where it is now.
        /// </summary>
        private void InitializeMiddleThumbPart()
        {
            this._elementMiddleThumb.DragStarted += delegate(object s, DragStartedEventArgs e) { this.Focus(); this._middleDragValue = this.LowerValue; };
            this._elementMiddleThumb.DragDelta += delegate(object s, DragDeltaEventArgs e) { this.OnMiddleThumbDragDelta(e); };
            this._elementMiddleThumb.LostMouseCapture += new MouseEventHandler(MiddleThumb_LostMouseCapture);
        }

        /// <summary>
        /// Same drag wiring for the vertical middle thumb, without LostMouseCapture forwarding.
        /// </summary>
        private void InitializeVerticalMiddleThumbPart()
        {
            this._elementVerticalMiddleThumb.DragStarted += delegate(object s, DragStartedEventArgs e) { this.Focus(); this._middleDragValue = this.LowerValue; };
            this._elementVerticalMiddleThumb.DragDelta += delegate(object s, DragDeltaEventArgs e) { this.OnMiddleThumbDragDelta(e); };
        }

        /// <summary>
        /// Maximum defaults to 100 and Minimum to 0; their callbacks keep Minimum no higher than
        /// Maximum and pull the two values inside.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(double), typeof(C1RangeSlider), new PropertyMetadata(100d, new PropertyChangedCallback(OnMaximumPropertyChanged)));
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(double), typeof(C1RangeSlider), new PropertyMetadata(0d, new PropertyChangedCallback(OnMinimumPropertyChanged)));
        /// <summary>
        /// LowerValue and UpperValue default to the full range, 0 to 100; ValidateValueChanged
        /// clamps each change.
        /// </summary>
        public static readonly DependencyProperty LowerValueProperty = DependencyProperty.Register("LowerValue", typeof(double), typeof(C1RangeSlider), new PropertyMetadata(0d, new PropertyChangedCallback(OnLowerValuePropertyChanged)));
        public static readonly DependencyProperty UpperValueProperty = DependencyProperty.Register("UpperValue", typeof(double), typeof(C1RangeSlider), new PropertyMetadata(100d, new PropertyChangedCallback(OnUpperValuePropertyChanged)));
        /// <summary>
        /// ValueChange, Delay and Interval have no callbacks; only ValueChange is read again at
        /// each click.
        /// </summary>
        public static readonly DependencyProperty ValueChangeProperty = DependencyProperty.Register("ValueChange", typeof(double), typeof(C1RangeSlider), new PropertyMetadata(10d));
        public static readonly DependencyProperty DelayProperty = DependencyProperty.Register("Delay", typeof(int), typeof(C1RangeSlider), new PropertyMetadata(300));
        public static readonly DependencyProperty IntervalProperty = DependencyProperty.Register("Interval", typeof(int), typeof(C1RangeSlider), new PropertyMetadata(50));
        /// <summary>
        /// Orientation defaults to Horizontal; its callback raises OrientationChanged, which
        /// switches the visible grid.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation", typeof(Orientation), typeof(C1RangeSlider), new PropertyMetadata(Orientation.Horizontal, new PropertyChangedCallback(OnOrientationPropertyChanged)));
        /// <summary>
        /// No default value is given here. The callbacks update the visual states, and the
        /// IsMouseOver callback also raises IsMouseOverChanged.
        /// </summary>
        public static readonly DependencyProperty IsMouseOverProperty = DependencyProperty.Register("IsMouseOver", typeof(bool), typeof(C1RangeSlider), new PropertyMetadata(new PropertyChangedCallback(OnIsMouseOverPropertyChanged)));
        public static readonly DependencyProperty IsFocusedProperty = DependencyProperty.Register("IsFocused", typeof(bool), typeof(C1RangeSlider), new PropertyMetadata(new PropertyChangedCallback(OnIsFocusedPropertyChanged)));
    }
}
