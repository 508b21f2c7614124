using System;
using System.Net;
using System.Windows;
using ObraTra.Client.Framework;

namespace ObraTra.Client.Trend
{
    /// <summary>
    /// Wraps one shared WebClient. Each request's handler and caller token travel as the WebClient
    /// user state, and one completion handler routes every response back to its caller.
    /// </summary>
    public class Connector
    {
        //======================Variable=======================/
        public Object Tag; //if necessary, adopt this tag to pass information
        
        //Data of EquelTrendControl
        public WebClient DataClient;

        /// <summary>
        /// Per-request state passed as the DownloadStringAsync user state, so the single completion
        /// handler can find the caller's handler and token.
        /// </summary>
        private class StringDataHandlerInfo
        {
            public Object UserToken;
            public Delegates.LoadDataHandler Handler = null;
            public string OriginalResourceString;
        }

        //======================Constructor====================/

        //======================Regular Methods================/
        
        /// <summary>
        /// Intializes the client data and configuration.
        /// 
        /// This must be done BEFORE any calls to load data or results will be corrupt; 
        /// </summary>
        /// <returns>The initialized data client</returns>
        public WebClient InitializeLoadData()
        {
            // Creates a fresh client each call. LoadData uses whatever DataClient holds, so
            // without this a null client makes LoadData fail and only log.
            DataClient = new WebClient();
            DataClient.DownloadStringCompleted += new DownloadStringCompletedEventHandler(DataClient_DownloadStringCompleted);
            return DataClient;
        }

        public WebClient LoadData(Uri resource, CacheMode cm, Delegates.LoadDataHandler handler 
                                , object userToken)
        {
            try
            {
                StringDataHandlerInfo stringDataHandlerInfo = new StringDataHandlerInfo();
                stringDataHandlerInfo.UserToken = userToken;
                stringDataHandlerInfo.Handler = handler;
                stringDataHandlerInfo.OriginalResourceString = resource.OriginalString;

                // WebClient rejects a second async call while one is still running. Here that
                // exception is only logged, and that request's handler is never called.
                DataClient.DownloadStringAsync(resource, stringDataHandlerInfo);
            }
            catch (Exception e)
            {
                Diag.LogError("Load Assembly Eror " + resource.OriginalString + " Message " + e.Message);
            }
            return DataClient;
        }


        /// <summary>
        /// Event Handler for handling the connector data client's read-completed event
        /// </summary>
        /// <param name="sender">The connector data client</param>
        /// <param name="e">Event Arguments</param>
        void DataClient_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            try
            {
                // During application close or after cancellation the handler is not called at all,
                // neither for success nor for failure.
                if (!FTApplication.Closing && !e.Cancelled)//make sure the netiwork work has not been canceled(ex close the FT Wizard ) that otherwise will cause the exception popu out  
                {
                    // An empty response body is treated the same as a failed request.
                    if (e.Error == null && !String.IsNullOrEmpty(e.Result))
                    {
                        // The string is the xml or whatever we need to process
                        // Retrieve User State object
                        if (e.UserState is StringDataHandlerInfo stringDataHandlerInfo)
                        {
                            // Get the original handler
                            Delegates.LoadDataHandler handler = stringDataHandlerInfo.Handler;
                            // Call the handler for this resource
                            if (handler != null)
                                handler(sender, e, stringDataHandlerInfo.UserToken);
                        }
                        else
                        {
                            Diag.LogError("No handler info in callback to string data handler - data looks valid though");
                        }
                    }
                    else
                    {

                        if (e.UserState is StringDataHandlerInfo stringDataHandlerInfo)
                        {
                            Diag.LogError("No response from request from " + stringDataHandlerInfo.OriginalResourceString
                                    + " Msg = " + (e.Error != null ? e.Error.Message : string.Empty));

                            // Get the original handler
                            Delegates.LoadDataHandler handler = stringDataHandlerInfo.Handler;
                            // On failure the handler gets null event args, so handlers must check
                            // for null before using them. Its third argument is the caller's
                            // UserToken, as on success.
                            if (handler != null)
                                handler(sender, null, stringDataHandlerInfo.UserToken);
                        }
                        else
                        {
                            Diag.LogError("No handler info in callback to string data handler");
                        }
                    }



                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown by the caller's handler end here and are only logged.
                Diag.LogException("Exception in download string completed ", ex);
            }
        }
    }
}
