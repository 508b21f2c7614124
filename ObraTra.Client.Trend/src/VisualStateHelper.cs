using System;
using System.Windows;
using System.Windows.Controls;
using System.Globalization;

namespace ObraTra.Client.Trend
{
    /// <summary>
    /// VisualStateHelper
    /// </summary>
    internal static class VisualStateHelper
    {
        /// <summary>
        /// Rethrows any failure from VisualStateManager as an InvalidOperationException that names
        /// the state and control type, keeping the original as the inner exception. A missing state
        /// that does not throw is not reported.
        /// </summary>
        public static void GoToState(Control control, string stateName, bool useTransitions)
        {
            try
            {
                VisualStateManager.GoToState(control, stateName, useTransitions);
            }
            catch (Exception ex)
            {
                // To make customization easier, we wrap the VisualStateManager.GoToState call because there are 
                // often errors in the Blend generated code. This will makes it such that it is very clear what 
                // we were trying to go to and why it was failing.
                throw new InvalidOperationException(String.Format(CultureInfo.CurrentCulture, "Cannot go to state {0} in {1}.\nPlease verify you have this state in the Style and all the storyboards reference existing elements in the template.", stateName, control.GetType().Name), ex);
            }
        }
    }
}
