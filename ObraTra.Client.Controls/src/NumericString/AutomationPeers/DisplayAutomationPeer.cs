/*
 * Exposes a DisplayControl to UI Automation as a Text element. Its automation id is "Display_"
 * plus the control's Name, its class name is the control's runtime type name, and its accessible
 * name is the control's current DisplayText.
 */
namespace ObraTra.Client.Controls.NumericString.AutomationPeers
{
    using System.Windows.Automation.Peers;

    public class DisplayAutomationPeer : FrameworkElementAutomationPeer
    {
        private DisplayControl OwnerDisplay
        {
            get
            {
                return (DisplayControl)Owner;
            }
        }

        public DisplayAutomationPeer(DisplayControl dc) : base(dc) { }

        protected override string GetAutomationIdCore()
        {
            return "Display_" + OwnerDisplay.Name;
        }

        protected override string GetClassNameCore()
        {
            return OwnerDisplay.GetType().Name;
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Text;
        }

        protected override string GetNameCore()
        {
            return OwnerDisplay.DisplayText;
        }
    }
}
