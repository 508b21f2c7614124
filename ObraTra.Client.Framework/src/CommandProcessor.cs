/*
 * Routes command strings to a single shared CommandQueue and manages how displays enter and leave
 * the DisplayManager and the docking panels. ProcessStartupMacro and ProcessCommandsFromURL each
 * replace the shared queue and run it, while ExecuteCmd creates the queue on first use and appends
 * to it. ProcessQueueCompleted then raises OnProcessMacroCompleted followed by OnContentShown. The
 * docking helpers substitute a blank display when the last display at a dock position is removed,
 * and call MacroProcessor.ResizeAllDocks after changing the dock layout. All state is static, so
 * Reset affects every caller.
 */
namespace ObraTra.Client.Framework
{
    using System;
    using System.Windows;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using System.Windows.Controls;
    using System.Windows.Browser;
    using System.IO.IsolatedStorage;
    using System.Diagnostics;
    using ObraTra.Client.Util;

    public class CommandProcessor
    {
        public static event ContentShownEventHandler OnContentShown;

        /// <summary>
        /// Shared by every static entry point: replaced by the startup and URL paths, created
        /// lazily by ExecuteCmd and cleared by Reset.
        /// </summary>
        private static CommandQueue g_CommandQueue;

        #region OnProcessMacroCompleted

        public static event ProcessMacroCompleted OnProcessMacroCompleted;

        #endregion

        #region Process startup macro

        public static void ProcessStartupMacro(string macroName, string areaName, string displParams)
        {
            g_CommandQueue = new CommandQueue(macroName, areaName, displParams);
            g_CommandQueue.ProcessQueue();
        }

        public static void ProcessQueueCompleted()
        {
            if (null != OnProcessMacroCompleted)
            {
                OnProcessMacroCompleted();
            }

            // Subscribers to OnProcessMacroCompleted are notified before OnContentShown receives
            // the full display list.
            ContentOnScreen();
        }

        public static void ContentOnScreen()
        {
            if (null != OnContentShown)
            {
                OnContentShown(DisplayManager.Current.AllDisplays());
            }
        }

        #endregion

        #region Process Command
        public static void ProcessCommandsFromURL(string commands, string areaName)
        {
            g_CommandQueue = new CommandQueue(commands, areaName);
            g_CommandQueue.ProcessQueueFromURL();
        }

        public static void ExecuteCmd(string cmd, object sender)
        {
            // A null or empty command enqueues nothing but still runs ProcessQueue when a queue
            // exists.
            if ((cmd != null) && (!String.IsNullOrEmpty(cmd)))
            {
                Display display = sender as Display;
                if (display == null)
                {
                    // A command sent from a child control is attributed to the Display that
                    // contains it.
                    display = DisplayManager.Current.GetDisplayByChild(sender);
                }
                if (null == g_CommandQueue)
                {
                    // The first display seen seeds a new queue; later commands pass their own
                    // display to Enqueue.
                    g_CommandQueue = new CommandQueue(display);
                }
                g_CommandQueue.Enqueue(cmd, display);
            }
            if (null != g_CommandQueue)
            {
                g_CommandQueue.ProcessQueue();
            }
        }
        #endregion

        public static void Reset()
        {
            g_CommandQueue = null;
        }

        internal static void AddBlankDisplay()
        {
            // A blank is added only when there is no current display, and it is sized to the
            // host's actual content area.
            if (null == DisplayManager.Current.CurrentDisplay)
            {
                Display newDisplay = Display.Blank(Docking.None, Application.Current.Host.Content.ActualWidth, Application.Current.Host.Content.ActualHeight);
                DisplayManager.Current.AddDisplay(newDisplay);
            }
        }

        public static void RemoveDockDisplay(Display display)
        {
            // Only displays hosted in a VPDockingPanel need a replacement and a dock resize.
            if (display.VisualParent is VPDockingPanel)
            {
                // If other displays remain at this dock position, the display is simply undocked.
                if (1 < DisplayManager.Current.GetDockDisplayCount(display.Docking))
                {
                    display.RemoveDock();
                }
                else
                {
                    // The last display at a position is swapped for a blank: an undocked one keeps
                    // its width and height, a docked one gets a 1x1 blank.
                    Display blank = Docking.None == display.Docking ? Display.Blank(display.Docking, display.Width, display.Height) : Display.Blank(display.Docking, 1, 1);
                    DisplayManager.Current.AddDisplay(blank);
                    ((VPDockingPanel)display.VisualParent).Replace(display, blank);
                }

                DisplayManager.Current.RemoveDisplay(display);
                MacroProcessor.ResizeAllDocks(false);
            }
            else
                DisplayManager.Current.RemoveDisplay(display);

        }

        internal static void OnDockDisplayDownloaded(Display display)
        {
            Display orginal = null;
            // Any exception thrown while placing the display is caught below and not passed to the
            // caller.
            try
            {
                // Nothing is placed until DisplaySettings exist.
                if (null == display.DisplaySettings)
                {
                    return;
                }

                // An undocked display with a nonzero DisplayType is added as a separate display
                // rather than docked.
                if (display.Docking == Docking.None && 0 != display.DisplaySettings.DisplayType)
                {
                    if (display.DisplaySettings.AllowMultipleRunningCopies)
                    {
                        DisplayManager.Current.AddDisplay(display);
                    }
                    else
                    {
                        // When multiple copies are not allowed, an existing display found by name
                        // and area is removed first so that only one copy stays.
                        orginal = DisplayManager.Current.GetDisplayByAreaAndName(display.DisplayName, display.AreaName);
                        if (orginal != null)
                        {
                            DisplayManager.Current.RemoveDisplay(orginal);
                        }
                        DisplayManager.Current.AddDisplay(display);
                    }
                }
                else
                {
                    // Otherwise the new display is matched against whichever display already holds
                    // its dock position.
                    orginal = DisplayManager.Current.GetDockDisplay(display.Docking, true);

                    DisplayManager.Current.AddDisplay(display);

                    if (null == orginal)
                    {
                        // With nothing at that position, the display is docked into the current
                        // display, unless it already is the current one.
                        if (!object.ReferenceEquals(DisplayManager.Current.CurrentDisplay, display))
                        {
                            DisplayManager.Current.CurrentDisplay.AddDock(display);
                            MacroProcessor.ResizeAllDocks(true);
                        }
                    }
                    else
                    {
                        // A DisplayType of 0 or a blank occupant is replaced in place. Any other
                        // occupant gets the new display docked into it, and the method returns
                        // without calling CalcLayout.
                        if (display.DisplaySettings.DisplayType == 0 || orginal.IsBlank)
                        {
                            if (orginal.VisualParent is VPDockingPanel)
                            {
                                ((VPDockingPanel)orginal.VisualParent).Replace(orginal, display);
                            }
                            DisplayManager.Current.RemoveDisplay(orginal);
                        }
                        else
                        {
                            orginal.AddDock(display);
                            MacroProcessor.ResizeAllDocks(true);
                            return;
                        }
                    }
                    DisplayManager.Current.CurrentDisplay.CalcLayout();
                }
            }
            catch (Exception)
            {
            }
        }

        private static void AddPopup(Exception e)
        {
            RamlNotFoundException rex = e as RamlNotFoundException;
            string message;

            if (null != rex)
            {
                // A missing display is named as area/name in the message; any other exception
                // shows its own Message, and both go to a browser alert.
                message = string.Format("The display named {0}/{1} cannot be found. \nThe display might not be enabled for viewing in a Web browser.", rex.AreaName, rex.RamlName);
            }
            else
            {
                message = e.Message;
            }

            System.Windows.Browser.HtmlPage.Window.Alert(message);
        }
    }
}
