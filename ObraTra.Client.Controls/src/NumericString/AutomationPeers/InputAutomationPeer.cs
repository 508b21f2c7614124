/*
 * Exposes a DisplayControl to UI Automation through the Value pattern. The automation id is
 * "Input_" plus the control's Name, and DisplayText is reported as the value. GetPattern answers
 * only for the Value pattern and returns null for every other pattern without consulting the base
 * peer.
 */
namespace ObraTra.Client.Controls.NumericString.AutomationPeers
{
    using System.Windows.Automation.Peers;
    using System.Windows.Automation.Provider;

    public class InputAutomationPeer : FrameworkElementAutomationPeer, IValueProvider
    {
        private DisplayControl OwnerInput
        {
            get
            {
                return (DisplayControl)Owner;
            }
        }

        public InputAutomationPeer(DisplayControl dc) : base(dc) { }

        protected override string GetAutomationIdCore()
        {
            return "Input_" + OwnerInput.Name;
        }

        protected override string GetClassNameCore()
        {
            return OwnerInput.GetType().Name;
        }

        public override object GetPattern(PatternInterface patternInterface)
        {
            if (patternInterface == PatternInterface.Value)
            {
                return this;
            }

            return null;
        }

        #region Implementation of IValueProvider

        public bool IsReadOnly
        {
            get { return true; }
        }

        /// <summary>
        /// Writes go to the owner's DisplayValue, while reads through Value come from its
        /// DisplayText.
        /// </summary>
        public void SetValue(string value)
        {
            OwnerInput.DisplayValue = value;
        }

        public string Value
        {
            get { return OwnerInput.DisplayText; }
        }

        #endregion
    }
}
