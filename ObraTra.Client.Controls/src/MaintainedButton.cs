/*
 * Implements a latching push button over the up (States[1]) and down (States[2]) states with a
 * two-click cycle. A press may write a value, and the release, or leaving the control while
 * pressed, completes the toggle in HandleUpToggle. The first click writes down on press and
 * latches DOWN on release; the second click writes up on release. ButtonToggle carries the state
 * from press to release, and with NextStateBasedOnValue the press first sets it again from the
 * tag's current value.
 */
using System.Windows;
using ObraTra.Client.API;
using System.Windows.Input;
using System.ServiceModel;

namespace ObraTra.Client.Controls
{
    public class MaintainedButton : StateButton
    {
        private const int UP_STATE_INDEX = 1;
        private const int DOWN_STATE_INDEX = 2;

        private bool m_mouseDown;
        private State m_downState;
        private State m_upState;
        /// <summary>
        /// When true, each press reads the tag value to choose the toggle instead of trusting
        /// ButtonToggle.
        /// </summary>
        private bool m_nextStateBasedOnValue;

        public MaintainedButton()
        {
            this.Loaded += new RoutedEventHandler(MaintainedButton_Loaded);
        }

        private void MaintainedButton_Loaded(object sender, RoutedEventArgs e)
        {
            this.m_upState = this.States[UP_STATE_INDEX];
            this.m_downState = this.States[DOWN_STATE_INDEX];
            InitializeToggle();
        }

        private void InitializeToggle()
        {
            // Any visual index other than up or the error index counts as down.
            ButtonToggle = (m_currentVisualStateIndex == UP_STATE_INDEX) ? Toggle.UP : ((m_currentVisualStateIndex == ERROR_STATE_INDEX) ? Toggle.ERROR : Toggle.DOWN);
            
        }

        protected override void SetInitialState()
        {
            ChangeStateOnValue(CurrentValue);
            InitializeToggle();
        }

        protected override void StateButton_MouseLeave(object sender, MouseEventArgs e)
        {
            base.StateButton_MouseLeave(sender, e);
            if (m_mouseDown)
            {
                HandleUpToggle();
                m_mouseDown = false;
            }
        }

        protected override void StateButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            base.StateButton_MouseLeftButtonDown(sender, e);
            if (!IsTagValueAssigned)
            {
                m_displayManager.StatusBar.WriteErrorMessage(Name + ": unable to write to unassigned control", "Possible reasons why this control failed to write:\n  - this control has an unassigned tag value\n  - the value tag has not been read yet");
            }
            else
            {
                if (m_nextStateBasedOnValue)
                {
                    // Bad quality or a value matching no state gives -1, which writes up and marks
                    // ERROR, so the release only sets UP.
                    int index = HasGoodQualityValueTag ? FindStateIndexOnValue(CurrentValue) : -1;
                    if(index == -1)
                    {
                        SendUpState();
                        ButtonToggle = Toggle.ERROR;

                    }
                    else if(index == UP_STATE_INDEX)
                    {
                        SendDownState();
                        // Set to UP after writing down so the release moves it to DOWN, as in a
                        // plain first click.
                        ButtonToggle = Toggle.UP;
                    }
                    else if(index == DOWN_STATE_INDEX)
                    {
                        // Already down: nothing is written on press and the release writes up; any
                        // other matched index leaves the toggle as it was.
                        ButtonToggle = Toggle.DOWN;
                        
                    }
                }
                else
                {
                    // A DOWN toggle writes nothing on press; its up value is sent on release.
                    if (ButtonToggle == Toggle.ERROR)
                    {
                        SendUpState();

                    }
                    else if (ButtonToggle == Toggle.UP)
                    {
                        SendDownState();
                    }
                } 

                // Only set for an assigned tag, so release and leave do nothing after a rejected
                // press.
                m_mouseDown = true;
            }
        }

        protected override void StateButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            base.StateButton_MouseLeftButtonUp(sender, e);
            if (m_mouseDown)
            {
                HandleUpToggle();
                m_mouseDown = false;
            }
        }

        /// <summary>
        /// Second half of a click: UP (down was just written) latches DOWN, DOWN writes up, and
        /// ERROR (up was just written) becomes UP.
        /// </summary>
        private void HandleUpToggle()
        {
            if (ButtonToggle == Toggle.UP)
            {
                ButtonToggle = Toggle.DOWN;
            }
            else if (ButtonToggle == Toggle.DOWN)
            {
                SendUpState();
                ButtonToggle = Toggle.UP;
            }
            else if (ButtonToggle == Toggle.ERROR)
            {
                ButtonToggle = Toggle.UP;
            }
        }

        private void SendUpState()
        {
            // When indicator-controlled, the visual is left as it is and only the value is
            // written.
            if (!IsIndicatorControlled)
            {
                SetVisualState(UP_STATE_INDEX);
            }
            SendStateValue(m_upState);
        }

        private void SendDownState()
        {
            if (!IsIndicatorControlled)
            {
                SetVisualState(DOWN_STATE_INDEX);
            }
            SendStateValue(m_downState);
        }

        public bool NextStateBasedOnValue
        {
            get { return m_nextStateBasedOnValue; }
            set { m_nextStateBasedOnValue = value; }
        }
    }
}
