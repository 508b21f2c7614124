/*
 * Drives a two-state button that only ever writes its down state and takes its look from the tag
 * value. A press captures the mouse and, when the toggle is up, shows and writes the down state.
 * While the capture lasts, hover events and value updates cannot repaint the button. Release or
 * lost capture then works out the state again. No up value is written here, so the button returns
 * to up only when the tag value stops matching the down value.
 */
using System.Windows;
using ObraTra.Client.API;
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.Generic;
using System.ServiceModel;
using System.Globalization;

namespace ObraTra.Client.Controls
{
    public class InterlockedButton : StateButton
    {
        /// <summary>
        /// Unlike the other buttons in this namespace, up and down here are States[0] and
        /// States[1].
        /// </summary>
        private const int UP_STATE_INDEX = 0;
        private const int DOWN_STATE_INDEX = 1;

        private State m_downState;
        private State m_upState;
        /// <summary>
        /// Integer form of the down state's Value, which UpdateState compares with CurrentValue.
        /// </summary>
        private int m_downStateValue;
        /// <summary>
        /// True while a press holds the mouse capture; it blocks hover visuals and value-driven
        /// updates.
        /// </summary>
        private bool m_mouseCaptured;
        private bool m_mouseOver;

        public InterlockedButton()
        {
            this.Loaded += new RoutedEventHandler(InterlockedButton_Loaded);
            this.LostMouseCapture += new MouseEventHandler(InterlockedButton_LostMouseCapture);
        }

        /// <summary>
        /// When capture is lost while still flagged as held, restores the hover or normal look and
        /// syncs with the tag again, so the button is not left looking pressed.
        /// </summary>
        private void InterlockedButton_LostMouseCapture(object sender, MouseEventArgs e)
        {
            if (m_mouseCaptured)
            {
                m_mouseCaptured = false;
                ChangeVisualState(m_mouseOver ? "MouseOver" : "Normal", true);
                UpdateState();
            }
        }

        private void InterlockedButton_Loaded(object sender, RoutedEventArgs e)
        {
            this.m_upState = this.States[UP_STATE_INDEX];
            this.m_downState = this.States[DOWN_STATE_INDEX];
            try
            {
                // A Value that is not an integer string throws and is ignored, leaving the field
                // unchanged (0 on first load), so a tag value of 0 would then count as down; with
                // Value "5", only CurrentValue 5 shows down.
                this.m_downStateValue = Convert.ToInt32(m_downState.Value, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
            }
            SetVisualState(0);
        }

        protected override void StateButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            base.StateButton_MouseLeftButtonDown(sender, e);
            // Capture keeps mouse events coming here even if the pointer leaves, and the result
            // marks the press as held.
            this.m_mouseCaptured = CaptureMouse();
            if (!IsTagValueAssigned)
            {
                m_displayManager.StatusBar.WriteErrorMessage(Name + ": unable to write to unassigned control", "Possible reasons why this control failed to write:\n  - this control has an unassigned tag value\n  - the value tag has not been read yet");
            }
            else if (ButtonToggle == Toggle.UP)
            {
                SendDownState();
            }
        }

        protected override void StateButton_MouseEnter(object sender, MouseEventArgs e)
        {
            this.m_mouseOver = true;
            if (!m_mouseCaptured)
            {
                base.StateButton_MouseEnter(sender, e);
            }
        }

        protected override void StateButton_MouseLeave(object sender, MouseEventArgs e)
        {
            this.m_mouseOver = false;
            if (!m_mouseCaptured)
            {
                base.StateButton_MouseLeave(sender, e);
            }
        }

        protected override void StateButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            base.StateButton_MouseLeftButtonUp(sender, e);
            ReleaseMouseCapture();
            m_mouseCaptured = false;
            if (m_mouseOver)
            {
                ChangeVisualState("MouseOver", true);
            }
            else
            {
                ChangeVisualState("Normal", true);
            }
            // The state shown after release is not assumed from the write; it comes from the
            // current tag value and quality.
            UpdateState();
        }

        private void UpdateState()
        {
            // Bad quality always shows up, whatever the value.
            if (HasGoodQualityValueTag && CurrentValue == m_downStateValue)
            {
                ButtonToggle = Toggle.DOWN;
                SetVisualState(DOWN_STATE_INDEX);
            }
            else
            {
                ButtonToggle = Toggle.UP;
                SetVisualState(UP_STATE_INDEX);
            }
        }

        private void SendDownState()
        {
            SetVisualState(DOWN_STATE_INDEX);
            SendStateValue(m_downState);
        }

        public override void OnValueChanged(List<ObraTraDataItem> dataItems)
        {
            base.OnValueChanged(dataItems);
            // While the mouse is held, the pressed look stays until release even if new values
            // arrive.
            if (!m_mouseCaptured)
            {
                UpdateState();
            }
        }
    }
}
