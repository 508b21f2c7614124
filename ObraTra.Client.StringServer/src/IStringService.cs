/*
 * Declares the string service contract: two subscribe calls, an update call that returns
 * display-string results, a local message lookup and a refresh call, where all but the refresh
 * report a StringServiceStatusCode.
 */
using System;

namespace ObraTra.Client.StringServer
{
    public interface IStringService
    {
        StringServiceStatusCode EMV_SubscribeImmediate(string strClientCultureName, long nLocaleID, string strDisplayPath, string strParameters);

        /// <summary>
        /// Besides the overall status, a second set of codes comes back in statusCodes, typed by
        /// DisplayStringIDStatusCode.
        /// </summary>
        StringServiceStatusCode EMV_SubscribeDeferred(out DisplayStringIDStatusCode[] statusCodes, string strClientCultureName, long nLocaleID, string strDisplayPath, string strParameters, DisplayStringID[] displayStringIDs);

        StringServiceStatusCode EMV_Update(out DisplayStringIDResult[] values, string strClientCultureName, long nLocaleID, string strDisplayPath, string strParameters, DateTime currentClientDateTime);

        StringServiceStatusCode GetLocalMessage(out string strLocalMessage, out int nTriggerReturned, string strClientCultureName, long nLocaleID, string strDisplayPath, string strDisplayID, string strObjectName, string strLocalMessagesFileRelativePath, int nTrigger);

        void Update(bool bNewApplicationPublished);
    }
}
