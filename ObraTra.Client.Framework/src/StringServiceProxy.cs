using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Resources;
using System.ServiceModel;
using System.Windows;
using ObraTra.Util;
using ObraTra.Client.Framework.ObraTraStringService;
using System.Windows.Browser;

namespace ObraTra.Client.Framework
{
    /// <summary>
    /// Talks to the remote string server over SOAP, caching one client per instance and turning its
    /// completion events into the listener callbacks declared below.
    /// </summary>
    public class RemoteStringServiceProxy : IStringServiceProxy, IDisposable
    {
        // Define the event that is used to notify operation completion
        public event EMV_SubscribeImmediateAsyncCompletedCallback EMV_SubscribeImmediateAsyncCompletedEvent;
        public event EMV_ParseParameterAsyncCompletedCallback EMV_ParseParameterAsyncCompletedEvent;
        public event EMV_SubscribeDeferredAsyncCompletedCallback EMV_SubscribeDeferredAsyncCompletedEvent;
        public event EMV_UpdateAsyncCompletedCallback EMV_UpdateAsyncCompletedEvent;
        public event GetLocalMessageAsyncCompletedCallback GetLocalMessageAsyncCompletedEvent;

        public RemoteStringServiceProxy(DisplayManager displayManager) : base()
        {
            m_strObraTraServerComputersHostName = displayManager.ObraTraServerComputersHostName;
            m_strObraTraVirtualDirectoryName = displayManager.ObraTraVirtualDirectoryName;
            // Timeout is in seconds; it applies to clients built after this point.
            m_WebRequestCommandTimeout = 10;
        }

        ~RemoteStringServiceProxy() // finalizer
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // The finalizer is suppressed because the managed release has already happened.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Safe to call more than once; only the first call does any work. From the finalizer
        /// (bDisposing false) the cached client is left alone.
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
        {
            if (m_bDisposed)
            {   // Dispose() has already been called.
                return;
            }
            if (bDisposing)
            {   // Dispose() was called directly by user code so dispose all managed
                // objects being maintained and also dispose all unmanaged objects.
                ReleaseCachedStringWebServiceProxy();
            }
            m_bDisposed = true;
        }

        public void EMV_SubscribeImmediateAsync(string strClientCultureName, long nLocaleID, string strDisplayPath,
           string strParameters, object objClientInfo )
        {
           ObraTraStringServiceSoapClient stringWebServiceProxy = GetStringServiceProxy();
           stringWebServiceProxy.EMV_SubscribeImmediateAsync(strClientCultureName, nLocaleID, strDisplayPath, strParameters, objClientInfo);
        }

        public void EMV_SubscribeDeferredAsync(string strClientCultureName, long nLocaleID, string strDisplayPath,
            string strParameters, ObservableCollection<SID> displayStringIDs, object objClientInfo)
        {
            ObraTraStringServiceSoapClient stringWebServiceProxy = GetStringServiceProxy();
            stringWebServiceProxy.EMV_SubscribeDeferredAsync(strClientCultureName, nLocaleID, strDisplayPath, strParameters, displayStringIDs, objClientInfo);
        }

        public void EMV_UpdateAsync(string strClientCultureName, long nLocaleID, string strDisplayPath,
            string strParameters, DateTime currentClientDateTime, object objClientInfo)
        {
            ObraTraStringServiceSoapClient stringWebServiceProxy = GetStringServiceProxy();
            stringWebServiceProxy.EMV_UpdateAsync(strClientCultureName, nLocaleID, strDisplayPath, strParameters, currentClientDateTime, objClientInfo);
        }

        public void SetWebRequestCommandTimeout(int nWebRequestCommandTimeout)
        {
            // Equal values return early, so the open client is not touched when nothing changed.
            if (m_WebRequestCommandTimeout != nWebRequestCommandTimeout)
            {
                m_WebRequestCommandTimeout = nWebRequestCommandTimeout;
                // The field is copied to a local so a release from another thread between the null
                // check and the assignment cannot cause a null dereference.
                ObraTraStringServiceSoapClient stringWebServiceProxy = m_stringWebServiceProxy;
                if (stringWebServiceProxy != null)
                {
                    // Only an already cached client is updated here; a client built later takes
                    // the new value from the stored field via SendTimeout.
                    stringWebServiceProxy.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(nWebRequestCommandTimeout);
                }
            }
        }

        public void ParseParameter(long nLocaleID, string strDisplayPath,
            string strParameters, Display display)
        {
            ObraTraStringServiceSoapClient stringWebServiceProxy = GetStringServiceProxy();
            stringWebServiceProxy.EMV_ParseParameterAsync(nLocaleID, strDisplayPath, strParameters, display);
            return;
        }

        /// <summary>
        /// Builds the SOAP client on first use and caches it under the lock, so concurrent callers
        /// share a single instance until it is released.
        /// </summary>
        private ObraTraStringServiceSoapClient GetStringServiceProxy()
        {
            lock (m_synchronizationObject)
            {
                if (m_stringWebServiceProxy == null)
                {
                    // The scheme is read from the hosting page's address so the binding matches it
                    // (http or https); this runs once per cached client, so a page scheme change
                    // is only picked up after the client is released.
                    m_uriScheme = HtmlPage.Document.DocumentUri.GetComponents(UriComponents.Scheme, UriFormat.UriEscaped);
                    EndpointAddress httpEndpointAddress = new EndpointAddress(string.Format(CultureInfo.InvariantCulture,
                                                                              "{0}/{1}stringserver/service.asmx",
                                                                                 m_strObraTraServerComputersHostName,
                                                                                 m_strObraTraVirtualDirectoryName));
                    // Create the web service proxy

                    BasicHttpBinding binding = ObraTraHelperClient.GetBasicHttpBinding(m_uriScheme);

                    // Both size limits are raised to the largest Int32 so large string result sets
                    // are not rejected by the default quota.
                    binding.MaxBufferSize = int.MaxValue;
                    binding.MaxReceivedMessageSize = Int32.MaxValue;
                    // The send timeout is fixed when the binding is built; later timeout changes
                    // reach this client only through OperationTimeout in
                    // SetWebRequestCommandTimeout.
                    binding.SendTimeout = TimeSpan.FromSeconds(m_WebRequestCommandTimeout);
                    m_stringWebServiceProxy = new ObraTraStringServiceSoapClient(binding, httpEndpointAddress);
                    m_stringWebServiceProxy.CookieContainer = DisplayManager.Cookies;

                    // Completion handlers are attached only to the newly built client, so each
                    // cached client raises each result exactly once into this object.
                    m_stringWebServiceProxy.EMV_SubscribeImmediateCompleted += EMV_SubscribeImmediateCompleted;
                    m_stringWebServiceProxy.EMV_SubscribeDeferredCompleted += EMV_SubscribeDeferredCompleted;
                    m_stringWebServiceProxy.EMV_UpdateCompleted += EMV_UpdateCompleted;
                    m_stringWebServiceProxy.GetLocalMessageCompleted += GetLocalMessageCompleted;
                    m_stringWebServiceProxy.EMV_ParseParameterCompleted += EMV_ParseParameterCompleted;
                }
                // Return the previously defined web service proxy pointer
                return m_stringWebServiceProxy;
            }
        }

        /// <summary>
        /// Events are raised only when a listener is attached; with none, even an error does not
        /// release the cached client.
        /// </summary>
        private void EMV_SubscribeImmediateCompleted(object sender, EMV_SubscribeImmediateCompletedEventArgs args)
        {
            if (EMV_SubscribeImmediateAsyncCompletedEvent != null)
            {
                SSSC? result = null;
                CallStatus callStatus = null;
                if (args.Cancelled || args.Error != null)
                {
                    callStatus = new CallStatus();
                    callStatus.Cancelled = args.Cancelled;
                    callStatus.Error = args.Error;
                    // Note the following paraphrased comment from Microsoft when dealing with unhandled
                    // exceptions in Silverlight:
                    // You can quickly check for a fault by examining the value of the Error property, but you
                    // must examine the value of the Exception property if it is null, because the proxy checks
                    // first for a fault, then for a communication error.
                    if (args.Error != null)
                    {
                        // After an error the cached client is dropped, so the next request builds
                        // a fresh channel rather than reusing one that may be faulted. A cancelled
                        // call without an error keeps the client.
                        ReleaseCachedStringWebServiceProxy();
                    }
                }
                else
                {
                    result = args.Result;
                }
                // Listeners get a null CallStatus and a result on success, or a CallStatus and a
                // null result on cancel or error; they must test CallStatus first.
                EMV_SubscribeImmediateAsyncCompletedEvent(callStatus, result, args.UserState);
            }
        }

        private void EMV_ParseParameterCompleted(object sender, EMV_ParseParameterCompletedEventArgs args)
        {
            if (EMV_ParseParameterAsyncCompletedEvent != null)
            {
                SSSC? result = null;
                CallStatus callStatus = null;
                if (args.Cancelled || args.Error != null)
                {
                    callStatus = new CallStatus();
                    callStatus.Cancelled = args.Cancelled;
                    callStatus.Error = args.Error;
                    // Note the following paraphrased comment from Microsoft when dealing with unhandled
                    // exceptions in Silverlight:
                    // You can quickly check for a fault by examining the value of the Error property, but you
                    // must examine the value of the Exception property if it is null, because the proxy checks
                    // first for a fault, then for a communication error.
                    if (args.Error != null)
                    {
                        ReleaseCachedStringWebServiceProxy();
                    }
                }
                else
                {
                    result = args.Result;
                }
                // Unlike the other completions, this passes the whole event args instead of
                // UserState, so listeners reach the Display given to ParseParameter through
                // args.UserState.
                EMV_ParseParameterAsyncCompletedEvent(callStatus, result, args);
            }
        }

        private void EMV_SubscribeDeferredCompleted(object sender, EMV_SubscribeDeferredCompletedEventArgs args)
        {
            if (EMV_SubscribeDeferredAsyncCompletedEvent != null)
            {
                SSSC? result = null;
                ObservableCollection<SC> statusCodes = null;
                CallStatus callStatus = null;
                if (args.Cancelled || args.Error != null)
                {
                    callStatus = new CallStatus();
                    callStatus.Cancelled = args.Cancelled;
                    callStatus.Error = args.Error;
                    // Note the following paraphrased comment from Microsoft when dealing with unhandled
                    // exceptions in Silverlight:
                    // You can quickly check for a fault by examining the value of the Error property, but you
                    // must examine the value of the Exception property if it is null, because the proxy checks
                    // first for a fault, then for a communication error.
                    if (args.Error != null)
                    {
                        ReleaseCachedStringWebServiceProxy();
                    }
                }
                else
                {
                    result = args.Result;
                    statusCodes = args.statusCodes;
                }
                // The status codes are null whenever CallStatus is set.
                EMV_SubscribeDeferredAsyncCompletedEvent(callStatus, result, args.UserState, statusCodes);
            }
        }
        
        private void EMV_UpdateCompleted(object sender, EMV_UpdateCompletedEventArgs args)
        {
            if (EMV_UpdateAsyncCompletedEvent != null)
            {
                SSSC? result = null;
                ObservableCollection<SIDR> values = null;
                CallStatus callStatus = null;
                if (args.Cancelled || args.Error != null)
                {
                    callStatus = new CallStatus();
                    callStatus.Cancelled = args.Cancelled;
                    callStatus.Error = args.Error;
                    // Note the following paraphrased comment from Microsoft when dealing with unhandled
                    // exceptions in Silverlight:
                    // You can quickly check for a fault by examining the value of the Error property, but you
                    // must examine the value of the Exception property if it is null, because the proxy checks
                    // first for a fault, then for a communication error.
                    if (args.Error != null)
                    {
                        ReleaseCachedStringWebServiceProxy();
                    }
                }
                else
                {
                    result = args.Result;
                    values = args.values;
                }
                // The values collection is null whenever CallStatus is set.
                EMV_UpdateAsyncCompletedEvent(callStatus, result, args.UserState, values);
            }
        }

        public void GetLocalMessageAsync(string strClientCultureName, long nLocaleID, string strDisplayPath,
            string strDisplayID, string strObjectName, string strLocalMessagesFileRelativePath, int nTrigger, object objClientInfo)
        {
            ObraTraStringServiceSoapClient stringWebServiceProxy = GetStringServiceProxy();
            stringWebServiceProxy.GetLocalMessageAsync(strClientCultureName, nLocaleID, strDisplayPath,
                strDisplayID, strObjectName, strLocalMessagesFileRelativePath, nTrigger, objClientInfo);
        }
        private void GetLocalMessageCompleted(object sender, GetLocalMessageCompletedEventArgs args)
        {
            if (GetLocalMessageAsyncCompletedEvent != null)
            {
                SSSC? result = null;
                string strLocalMessage = null;
                int nTriggerReturned = 0;
                CallStatus callStatus = null;
                if (args.Cancelled || args.Error != null)
                {
                    callStatus = new CallStatus();
                    callStatus.Cancelled = args.Cancelled;
                    callStatus.Error = args.Error;
                    // Note the following paraphrased comment from Microsoft when dealing with unhandled
                    // exceptions in Silverlight:
                    // You can quickly check for a fault by examining the value of the Error property, but you
                    // must examine the value of the Exception property if it is null, because the proxy checks
                    // first for a fault, then for a communication error.
                    if (args.Error != null)
                    {
                        ReleaseCachedStringWebServiceProxy();
                    }
                }
                else
                {
                    result = args.Result;
                    strLocalMessage = args.strLocalMessage;
                    nTriggerReturned = args.nTriggerReturned;
                }
                // On cancel or error the message is null and the returned trigger is 0, so 0 alone
                // does not mean success.
                GetLocalMessageAsyncCompletedEvent(callStatus, result, args.UserState, strLocalMessage, nTriggerReturned);
            }
        }

        // This function will not address an issue of ensuring a thread-safe quick release of the existing
        // string service soap client object, if one exists.
        private void ReleaseCachedStringWebServiceProxy()
        {
            lock (m_synchronizationObject)
            {
                m_stringWebServiceProxy = null;
            }
        }

        // Private Data members.
        private String m_strObraTraServerComputersHostName;
        private String m_strObraTraVirtualDirectoryName;
        private String m_uriScheme = null;
        private ObraTraStringServiceSoapClient m_stringWebServiceProxy = null;
        private int m_WebRequestCommandTimeout;

        /// <summary>
        /// Guards creation and release of the cached client, which can happen from request and
        /// completion threads.
        /// </summary>
        private Object m_synchronizationObject = new Object();

        // Flag: Has Dispose already been called?
        // This is used to indicate to the finalizer (if called)
        // that most managed objects have already been disposed.
        bool m_bDisposed = false;
    }

    /// <summary>
    /// Panel-view servers get the local implementation; every other server goes through the web
    /// service.
    /// </summary>
    public static class StringServiceClassFactory
    {
        public static IStringServiceProxy CreateInstance(DisplayManager displayManager)
        {
            if (displayManager.IsObraTraServerAPanelView)
            {
                return new LocalStringServiceProxy(displayManager);
            }
            else
            {
                return new RemoteStringServiceProxy(displayManager);
            }
        }
    }
}
