namespace ObraTra.Client.Framework {
    using System;
    using System.Windows;
    using ObraTra.Client.Util;
    using ObraTra.Client.Util.HistorianWebService;
    using ObraTra.Client.Util.VPAdminWebService;

    /// <summary>
    /// Used to pass along information between the event handler and historical status request
    /// </summary>
    public class HistoricalStatusEvent :EventArgs
    {
        /// <summary>
        /// Request is done
        /// </summary>
        private bool m_RequestFinishStatus;

        /// <summary>
        /// Error happens while processing request
        /// </summary>
        private bool m_Error;

        /// <summary>
        /// Id of source client requesting the historical status
        /// </summary>
        private string m_ClientID;


        /// <summary>
        /// Usually Name of display that will show the status.
        /// </summary>
        private string m_UserStatusKey;

        /// <summary>
        /// Result of the request to read user status.
        /// </summary>
        private HistorianServiceResultCode m_Result;

        /// <summary>
        /// Display that displays the historical status message.
        /// </summary>
        private Display m_UserStatusDisplay;

        /// <summary>
        /// Result of the request to read user status.
        /// </summary>
        private ConfigServiceStatusCode m_AdmResult;

        /// <summary>
        /// Get or set the event handler parameter indicating the request is done.
        /// </summary>
        public bool RequestFinishStatus
        {
            get
            {
                return m_RequestFinishStatus;
            }
            set
            {
                m_RequestFinishStatus = value;
            }
        }

        /// <summary>
        /// Get or set the error if an error happens while processing request.
        /// </summary>
        public bool Error
        {
            get
            {
                return m_Error;
            }
            set
            {
                m_Error = value;
            }
        }

        /// <summary>
        /// Get or set the event handler parameter indicating identity of the requesting client.
        /// </summary>
        public string ClientID
        {
            get
            {
                return m_ClientID;
            }
            set
            {
                m_ClientID = value;
            }
        }

        /// <summary>
        /// Usually the name of the key that identifies the display to show the status.
        /// </summary>
        public string UserStatusKey
        {
            get
            {
                return m_UserStatusKey;
            }
            set
            {
                m_UserStatusKey = value;
            }
        }

        /// <summary>
        /// Get or set the result of the request to read user status.
        /// </summary>
        public HistorianServiceResultCode Result
        {
            get
            {
                return m_Result;
            }
            set
            {
                m_Result = value;
            }
        }

        /// <summary>
        /// create or get the display that displays the historical status message.
        /// </summary>
        public Display UserStatusDisplay
        {
            get
            {
                return m_UserStatusDisplay;
            }
            set
            {
                m_UserStatusDisplay = value;
            }
        }

        /// <summary>
        /// Result of the request to read user status.
        /// </summary>
        public ConfigServiceStatusCode AdmResult
        {
            get
            {
                return m_AdmResult;
            }
            set
            {
                m_AdmResult = value;
            }
        }
    }

    /// <summary>
    /// State object passed with a user status request, so the callback knows which display and
    /// client it belongs to.
    /// </summary>
    public class RequestUserState
    {
        /// <summary>
        /// Display object associated with RequestUserState call.
        /// </summary>
        private Display m_Display = null;

        /// <summary>
        /// Source Client ID making the request.
        /// </summary>
        private string m_ClientID = null;

        /// <summary>
        /// Get or set the display associated with RequestUserState call.
        /// </summary>
        public Display Display
        {
            get
            {
                return m_Display;
            }
            set
            {
                m_Display = value;
            }
        }

        /// <summary>
        /// Get or set the client ID making the request.
        /// </summary>
        public string ClientID
        {
            get
            {
                return m_ClientID;
            }
            set
            {
                m_ClientID = value;
            }
        }
    }
}
