/*
 * A navigation button that, when clicked, closes its own display if that display is a popup.
 * Otherwise it reopens the display that the display manager records as previous, passing that
 * display's stored parameters. A wireframed button does nothing, and no command is issued when no
 * previous name is recorded.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using ObraTra.Client.Framework;


namespace ObraTra.Client.Controls
{
    public class ReturnToButton : NavigationButtonME
    {
        public string ButtonShape
        {
            get { return this.Shape; }
            set { this.Shape = value; }
        }

        #region Constructors
        public ReturnToButton():base()
        {
           
        }
        #endregion

        #region Command
        protected override void ExecuteCommand()
        {
            // just return if is wiremesh
            if (IsWireframed()) return;
            Display disp = DisplayManager.Current.GetDisplayByChild(this);
            // The popup case returns early, so a popup never navigates back.
            if (disp != null && disp.IsPopup)
            {
                 CommandProcessor.ExecuteCmd("Abort me", this);               
                return;
            }

            if (null != DisplayManager.PreviousDisplayName)
            {
                string command = string.Format(CultureInfo.InvariantCulture, "Display \"{0}\" {1}", DisplayManager.PreviousDisplayName, DisplayManager.PreviousDisplayPara);

                CommandProcessor.ExecuteCmd(command, this);
            }
        }
        #endregion
    }
}
