/*
 * Bundles a locale ID, a Display and a DisplayInstanceIDInformation into one record. The
 * constructor sets all three, and since no other member uses the private setters, they stay fixed
 * afterwards.
 */
namespace ObraTra.Client.Framework
{
    internal class EMVClientInfo
    {
        public EMVClientInfo(long nLocaleID, Display display, DisplayInstanceIDInformation displayInstanceIDInformation)
        {
            LocaleID = nLocaleID;
            Display = display;
            DisplayInstanceIDInformation = displayInstanceIDInformation;
        }

        public long LocaleID
        {
            get;
            private set;
        }

        public Display Display
        {
            get;
            private set;
        }

        public DisplayInstanceIDInformation DisplayInstanceIDInformation
        {
            get;
            private set;
        }
    }
}
