/*
 * Implements a momentary button that writes the down state on press and writes the up state only
 * once three conditions hold: the HoldTime timer has elapsed, OnWriteValuesComplete has confirmed
 * the down write, and the pointer has been released or has left. The timer tick, the completion
 * callback, release and leave each check m_needToSendUpState, m_writeCompleted and m_mouseDown, so
 * whichever event comes last sends up. New presses are blocked from the press until the up write
 * completes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ObraTra.Client.API;
using System.Windows.Input;
using System.Windows.Threading;
using System.Collections.Generic;
using System.ServiceModel;

namespace ObraTra.Client.Controls
{
    public class MomentaryButton : StateButton
    {
        private const int UP_STATE_INDEX = 1;
        private const int DOWN_STATE_INDEX = 2;

        private DispatcherTimer m_timer;
        private bool m_mouseDown;
        private State m_downState;
        private State m_upState;
        /// <summary>
        /// Set by the timer tick once the hold time has passed; cleared when up is sent.
        /// </summary>
        private bool m_needToSendUpState;
        /// <summary>
        /// Set by write completion and cleared before each write, so only the latest write's
        /// completion counts.
        /// </summary>
        private bool m_writeCompleted;
        private string m_holdTime;

        public MomentaryButton()
        {
            this.Loaded += new RoutedEventHandler(MomentaryButton_Loaded);
        }

        private void MomentaryButton_Loaded(object sender, RoutedEventArgs e)
        {
            m_timer = new DispatcherTimer();
            // HoldTime is read as milliseconds, once at load; "500" gives a half-second hold. A
            // null HoldTime converts to 0, and a non-numeric one throws.
            m_timer.Interval = new TimeSpan(0, 0, 0, 0, Convert.ToInt32(HoldTime));
            m_timer.Tick += Timer_Tick;
            m_upState = this.States[UP_STATE_INDEX];
            m_downState = this.States[DOWN_STATE_INDEX];
        }

        protected override void SetInitialState()
        {
            SetVisualState(UP_STATE_INDEX);
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            m_timer.Stop();
            m_needToSendUpState = true;
            ProcessWriteComplete();
        }

        /// <summary>
        /// Final check shared by the tick and the completion callback; if the mouse is still down,
        /// the release or leave sends up instead.
        /// </summary>
        private void ProcessWriteComplete()
        {
            if (m_needToSendUpState && m_writeCompleted)
            {
                if (!m_mouseDown)
                {
                    // Hides the touch highlight shown during the press.
                    m_touchBorder.Opacity = 0;
                    SendUpState();
                }
            }
        }

        protected override void StateButton_MouseLeave(object sender, MouseEventArgs e)
        {
            base.StateButton_MouseLeave(sender, e);
            if (m_needToSendUpState && m_writeCompleted)
            {
                m_touchBorder.Opacity = 0;
                SendUpState();
            }
            m_mouseDown = false;
        }

        protected override void StateButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!IsTagValueAssigned)
            {
                base.StateButton_MouseLeftButtonDown(sender, e);
                m_displayManager.StatusBar.WriteErrorMessage(Name + ": unable to write to unassigned control", "Possible reasons why this control failed to write:\n  - this control has an unassigned tag value\n  - the value tag has not been read yet");
            }
            else
            {
                m_touchBorder.Opacity = 1;
                SendDownState();
                m_timer.Start();
                m_mouseDown = true;
                // Detaching the press handler ignores further presses until OnWriteValuesComplete
                // attaches it again after the up write.
                MouseLeftButtonDown -= StateButton_MouseLeftButtonDown;
            }
        }

        protected override void StateButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!IsTagValueAssigned)
            {
                base.StateButton_MouseLeftButtonUp(sender, e);
            }
            else
            {
                // A release before the timer or the confirmation only clears m_mouseDown, and the
                // tick or completion then sends up; with HoldTime 500, a release at 100 ms and a
                // write done at 200 ms, the tick at 500 ms sends up.
                if (m_mouseDown && m_needToSendUpState && m_writeCompleted)
                {
                    m_touchBorder.Opacity = 0;
                    SendUpState();
                }
                m_mouseDown = false;
            }
        }

        public override void OnWriteValuesComplete(List<DataItemWriteValueCompletionStatus> statusList)
        {
            m_writeCompleted = true;
            // While the timer still runs, the tick does the final check; a toggle that is not DOWN
            // means the up write has finished.
            if (ButtonToggle == Toggle.DOWN)
            {
                if (!m_timer.IsEnabled)
                {
                    ProcessWriteComplete();
                }
            }
            else
            {
                MouseLeftButtonDown += StateButton_MouseLeftButtonDown;
            }
        }

        public override void OnValueChanged(List<ObraTraDataItem> dataItems)
        {
            base.OnValueChanged(dataItems);
            // Sets the initial up visual once, on the first value update after the tag is
            // assigned.
            if (IsTagValueAssigned && !HasSetInitialState)
            {
                SetInitialState();
                HasSetInitialState = true;
            }
        }

        private void SendUpState()
        {
            if (!IsIndicatorControlled)
            {
                SetVisualState(UP_STATE_INDEX);
            }
            SendStateValue(m_upState);
            m_needToSendUpState = false;
            m_writeCompleted = false;
            ButtonToggle = Toggle.UP;
        }

        private void SendDownState()
        {
            // Set before writing so the completion callback sees DOWN.
            ButtonToggle = Toggle.DOWN;
            m_writeCompleted = false;
            if (!IsIndicatorControlled)
            {
                SetVisualState(DOWN_STATE_INDEX);
            }
            SendStateValue(m_downState);
        }

        public string HoldTime
        {
            get { return m_holdTime; }
            set { m_holdTime = value; }
        }
    }
}
