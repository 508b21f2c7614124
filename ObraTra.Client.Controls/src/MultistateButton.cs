/*
 * Implements a button that steps through States from index 1 upward on each press, wraps back to
 * 1, and never uses index 0. The next index comes from the cached m_nextStateIndex, which
 * SetInitialState seeds from the displayed state, or, with NextStateBasedOnValue, from the tag's
 * current value.
 */
using System.Windows;
using ObraTra.Client.API;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.Generic;
using System.ServiceModel;

namespace ObraTra.Client.Controls
{
    public class MultistateButton : StateButton
    {
        private const int FIRST_STATE_INDEX = 1;

        /// <summary>
        /// Index of the last state written; it stays 0 until SetInitialState runs, so the first
        /// press then picks index 1.
        /// </summary>
        private int m_nextStateIndex;
        private bool m_buttonStateInitialized;
        private bool m_nextStateBasedOnValue;

        public MultistateButton()
        {
            this.Loaded += new RoutedEventHandler(MultistateButton_Loaded);
        }

        private void MultistateButton_Loaded(object sender, RoutedEventArgs e)
        {
        }
        protected override void SetInitialState()
        {
            ChangeStateOnValue(CurrentValue);
            m_nextStateIndex = m_currentVisualStateIndex;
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
                    m_nextStateIndex = HasGoodQualityValueTag ? FindStateIndexOnValue(CurrentValue) : -1;
                    // No match or bad quality starts again at 1; otherwise the index advances and
                    // wraps, so with four states a value matching index 3 gives 1.
                    m_nextStateIndex = m_nextStateIndex == -1 ? FIRST_STATE_INDEX : (m_nextStateIndex + 1 >= States.Count ? FIRST_STATE_INDEX : m_nextStateIndex + 1);
                }
                else
                {
                    m_nextStateIndex = m_nextStateIndex + 1 >= States.Count ? FIRST_STATE_INDEX : m_nextStateIndex + 1;
                }
                // When indicator-controlled, only the value is written and the visual is left
                // unchanged.
                if (!IsIndicatorControlled)
                {
                    SetVisualState(m_nextStateIndex);
                }
                SendStateValue(States[m_nextStateIndex]);
            }
        }

        public override void OnValueChanged(List<ObraTraDataItem> dataItems)
        {
            base.OnValueChanged(dataItems);
            // Shows the first state once, on the first update after the tag is assigned, if no
            // initial state has been set.
            if (!HasSetInitialState && !m_buttonStateInitialized && IsTagValueAssigned)
            {
                SetVisualState(FIRST_STATE_INDEX);
                m_buttonStateInitialized = true;
            }
        }

        public bool NextStateBasedOnValue
        {
            get { return m_nextStateBasedOnValue; }
            set { m_nextStateBasedOnValue = value; }
        }
    }
}
