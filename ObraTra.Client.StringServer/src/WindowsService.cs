/*
 * Exposes the string service and the local messages service through one disposable object. Before
 * each query it switches the calling thread's culture to the client's culture and restores the
 * previous culture afterwards. Query calls go to one of the two inner services. Update and
 * SetDisplayInformation go to both, the string service first. Both inner services are created in
 * the constructor and released together by Dispose, after which the query methods would meet null
 * fields.
 */
using System;
using System.Threading;
using System.Windows;
using ObraTra.Client.StringServer;

namespace ObraTra.Client.StringServer
{
    /// <summary>
    /// Implements both service interfaces by delegation, adding only the culture switch and
    /// lifetime handling.
    /// </summary>
    public class StringWindowsService : IStringService, ILocalStringService, IDisposable
    {
        StringService m_stringService = null;
        LocalMessagesService m_localMessagesService = null;
        private bool m_bDisposed = false;

        /// <summary>
        /// The host name and virtual directory are passed to the string service only; the local
        /// messages service takes no arguments.
        /// </summary>
        public StringWindowsService(string strObraTraServerComputersHostName, string strObraTraVirtualDirectoryName)
        {
            m_stringService = new StringService(strObraTraServerComputersHostName, strObraTraVirtualDirectoryName);
            m_localMessagesService = new LocalMessagesService();
        } // WindowsService(String, String)

        ~StringWindowsService()
        {
            this.Dispose(false);
        } // ~WindowsService()

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        } // Dispose

        /// <summary>
        /// Only an explicit Dispose releases the inner services. Each one is disposed once and then
        /// nulled, so repeated calls do not dispose it twice.
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
        {
            if (!m_bDisposed)
            {
                if (bDisposing)
                {
                    if (m_stringService != null)
                    {
                        m_stringService.Dispose();
                        m_stringService = null;
                    }
                    if (m_localMessagesService != null)
                    {
                        m_localMessagesService.Dispose();
                        m_localMessagesService = null;
                    }
                }
            }
            m_bDisposed = true;
        } // Dispose

        public StringServiceStatusCode EMV_SubscribeImmediate(string strClientCultureName, long nLocaleID, string strDisplayPath, string strParameters)
        {
            // The culture is built before the try block. A culture name that CultureInfo rejects
            // therefore throws before the thread culture changes, and there is nothing to restore.
            // Once the culture has been switched, the finally block restores the old one even if
            // the inner call throws.
            System.Globalization.CultureInfo oldCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(strClientCultureName);
            try
            {
                return m_stringService.EMV_SubscribeImmediate(nLocaleID, strDisplayPath, strParameters);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = oldCulture;
            }
        } // EMV_SubscribeImmediate

        /// <summary>
        /// Same culture handling as above. The status codes for the given display string IDs come
        /// back through the out array from the string service.
        /// </summary>
        public StringServiceStatusCode EMV_SubscribeDeferred(
            out DisplayStringIDStatusCode[] statusCodes,
            string strClientCultureName,
            long nLocaleID,
            string strDisplayPath,
            string strParameters,
            DisplayStringID[] displayStringIDs)
        {
            System.Globalization.CultureInfo oldCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(strClientCultureName);
            try
            {
                return m_stringService.EMV_SubscribeDeferred(out statusCodes, nLocaleID, strDisplayPath, strParameters, displayStringIDs);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = oldCulture;
            }
        } // EMV_SubscribeDeferred

        /// <summary>
        /// Same culture handling. The client's current date and time is passed on with the request
        /// for updated values.
        /// </summary>
        public StringServiceStatusCode EMV_Update(
            out DisplayStringIDResult[] values,
            string strClientCultureName,
            long nLocaleID,
            string strDisplayPath,
            string strParameters,
            DateTime currentClientDateTime)
        {
            System.Globalization.CultureInfo oldCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(strClientCultureName);
            try
            {
                return m_stringService.EMV_Update(out values, nLocaleID, strDisplayPath, strParameters, currentClientDateTime);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = oldCulture;
            }
        } // EMV_Update

        /// <summary>
        /// The only query served by the local messages service rather than the string service. The
        /// returned trigger comes back alongside the message.
        /// </summary>
        public StringServiceStatusCode GetLocalMessage(
            out string strLocalMessage,
            out int nTriggerReturned,
            string strClientCultureName,
            long nLocaleID,
            string strDisplayPath,
            string strDisplayID,
            string strObjectName,
            string strLocalMessagesFileRelativePath,
            int nTrigger)
        {
            System.Globalization.CultureInfo oldCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(strClientCultureName);
            try
            {
                return m_localMessagesService.GetLocalMessage(
                    out strLocalMessage,
                    out nTriggerReturned,
                    nLocaleID,
                    strDisplayPath,
                    strDisplayID,
                    strObjectName,
                    strLocalMessagesFileRelativePath,
                    nTrigger);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = oldCulture;
            }
        } // GetLocalMessage

        /// <summary>
        /// Passes the same publish flag to both services. In the local messages service this can
        /// clear its cached trigger tables.
        /// </summary>
        public void Update(bool bNewApplicationPublished)
        {
            m_stringService.Update(bNewApplicationPublished);
            m_localMessagesService.Update(bNewApplicationPublished);
        } // Update

        /// <summary>
        /// The string service receives the display path and the contents of its strings file. The
        /// local messages service receives only the base URL.
        /// </summary>
        public void SetDisplayInformation(string strDisplayPath, string strStringsFileContents, string strBaseURLToFTVP)
        {
            m_stringService.SetDisplayInformation(strDisplayPath, strStringsFileContents, strBaseURLToFTVP);
            m_localMessagesService.SetDisplayInformation(strBaseURLToFTVP);
        } // SetDisplayInformation

        public void SetClientPollingRate(int nClientPollingRate)
        {
            m_stringService.SetClientPollingRate(nClientPollingRate);
        }

        public void SetWebRequestCommandTimeout(int nWebRequestCommandTimeout)
        {
            // Does nothing once Dispose has nulled the string service.
            if(m_stringService != null)
                m_stringService.SetWebRequestCommandTimeout(nWebRequestCommandTimeout);
        }

    } // class WindowsService

    /// <summary>
    /// Identifies one display string by object name and property name. It also carries a multistate
    /// flag and a state number.
    /// </summary>
    public struct DisplayStringID
    {
        public bool bIsMultiState;
        public string strObjectName;
        public string strPropertyName;
        public long nState;
        public DisplayStringID(bool bIsMultiState, string strObjectName, string strPropertyName, long nState)
        {
            this.bIsMultiState = bIsMultiState;
            this.strObjectName = strObjectName;
            this.strPropertyName = strPropertyName;
            this.nState = nState;
        }
    } // struct DisplayStringID

    /// <summary>
    /// Pairs a display string ID with its per-value status codes, quality values and embedded
    /// variable strings, as returned through EMV_Update.
    /// </summary>
    public struct DisplayStringIDResult
    {
        public DisplayStringID displayStringID;
        public DisplayStringIDStatusCode[] statusCodes;
        public short[] opcQualityValues;
        public string[] strEmbeddedVariableStringValues;
        public DisplayStringIDResult(
            DisplayStringID displayStringID,
            DisplayStringIDStatusCode[] statusCodes,
            short[] opcQualityValues,
            string[] strEmbeddedVariableStringValues)
        {
            this.displayStringID = displayStringID;
            this.statusCodes = statusCodes;
            this.opcQualityValues = opcQualityValues;
            this.strEmbeddedVariableStringValues = strEmbeddedVariableStringValues;
        }
    }   // struct DisplayStringIDResult
}
