namespace ObraTra.Client.Toolkit.Utilities
{
    using System;
    using System.Globalization;
    using System.Windows.Controls;

    /// <summary>
    /// Exposes a method that allows for better exception handling when
    /// VisualStateManager.GoToState is called.
    /// </summary>
    internal static class VisualStateHelper
    {
        /// <summary>
        /// A helper method for VisualStateManager.GotoState(...).  Provides
        /// more useful exceptions so that it is easier to track down 
        /// malformed Style bugs.
        /// </summary>
        public static void GoToState(Control control, string stateName, bool useTransitions)
        {
            // Callers get an exception that names the state and the control type, so a malformed
            // style can be traced.
            try
            {
                System.Windows.VisualStateManager.GoToState(control, stateName, useTransitions);
            }
            catch (Exception ex)
            {
                // Any exception type is rewrapped here, and the original is kept as the inner
                // exception.
                throw new InvalidOperationException(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        "Cannot go to state {0} in {1}.\nPlease verify you have this state in the Style and all the storyboards reference existing elements in the template.",
                        stateName,
                        control.GetType().Name),
                    ex);
            }
        }
    }
}
