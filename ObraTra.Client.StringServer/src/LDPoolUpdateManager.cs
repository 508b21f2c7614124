/*
 * Keeps named live-data collections on a remote SOAP service copied into local DataItemTable
 * objects by polling. Public methods define collections and add data items. They serialize a
 * connection XDocument and send requests over one cached WCF channel, and defining a collection
 * also starts a single background thread. That thread queues a thread-pool fetch for each
 * collection in m_Table whose previous fetch finished, then waits ClientPollingRate milliseconds
 * or until Stop signals it. Each fetch writes values into its table under m_synchronizationObject
 * and then sets the collection's UpdateCollectionCompleted flag, which RemoveCollection and
 * shutdown poll before they stop collections on the service.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Threading;
using System.Windows;
using System.Xml;
using System.Xml.Linq;
using ObraTra.Client.Util.LDWebService;
using ObraTra.Util;

namespace ObraTra.Client.StringServer
{
    static class LDPoolUpdateManager
    {
        /// <summary>
        /// Result codes compared with the uint results of the service calls. S_OK means success,
        /// and LDP_E_COLLECTION_NOT_INITIALIZED is the one failure that AddDataItemsToCollection
        /// treats as a cue to define the collection and resend instead of as an error.
        /// </summary>
        private class HRESULT
        {
            public const uint S_OK = 0x00000000;
            public const uint LDP_E_COLLECTION_NOT_INITIALIZED = 0x8004B005;
        }

        /// <summary>
        /// Work-item argument built by DoUpdate. It pairs the collection name, used as the GetData
        /// key, with the same DataItemTableInformation object held in m_Table, so the worker still
        /// sets the flag on that shared object after RemoveCollection has taken the entry out of
        /// m_Table.
        /// </summary>
        class UpdateCollectionParameters
        {
            public UpdateCollectionParameters(string strCollectionName, DataItemTableInformation dataItemTableInformation)
            {
                CollectionName = strCollectionName;
                DataItemTableInformation = dataItemTableInformation;
            }

            public string
                CollectionName { get; private set; }

            public DataItemTableInformation
                DataItemTableInformation { get; private set; }
        }

        /// <summary>
        /// Display path last passed to Start. GetDataForCollection passes it to GetData, where it
        /// appears only in the failure log message.
        /// </summary>
        private static string m_strDisplayPath;
        /// <summary>
        /// Cached channel built by GetLiveDataService and shared by all remote calls.
        /// SetWebRequestCommandTimeout sets it to null so the next call builds a channel with the
        /// new send timeout.
        /// </summary>
        private static RocketLiveDataServiceSoap m_liveDataService;

        /// <summary>
        /// Per-collection state stored in m_Table. UpdateCollectionCompleted is true when no fetch
        /// is queued or running: DoUpdate sets it false before queueing, and UpdateCollection sets
        /// it true when the fetch ends, so at most one fetch per collection is outstanding.
        /// </summary>
        class DataItemTableInformation
        {
            public DataItemTableInformation(DataItemTable dataItemTable, bool bUpdateCollectionCompleted)
            {
                DataItemTable = dataItemTable;
                UpdateCollectionCompleted = bUpdateCollectionCompleted;
            }
            public DataItemTable DataItemTable { get; private set; }

            public bool UpdateCollectionCompleted { get; set; }
        }

        /// <summary>
        /// Maps collection name to state with case-insensitive comparison, so "Pump1" and "PUMP1"
        /// share one entry. Read and written only under m_synchronizationObject.
        /// </summary>
        static Dictionary<string, DataItemTableInformation> m_Table =
            new Dictionary<string, DataItemTableInformation>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Single lock guarding m_Table, the in-flight flags, the thread fields and the writing of
        /// fetched values into each DataItemTable.
        /// </summary>
        static object m_synchronizationObject = new object();

        /// <summary>
        /// Non-null while the polling thread exists; Start checks it so that a second thread is
        /// never created.
        /// </summary>
        private static Thread m_UpdateThread;
        /// <summary>
        /// Signalled by Stop. The polling thread waits on it between cycles, so a stop wakes the
        /// thread at once instead of after a full polling interval.
        /// </summary>
        private static ManualResetEvent m_ThreadStopEvent;

        /// <summary>
        /// Milliseconds between polling cycles, used as the WaitOne timeout.
        /// </summary>
        private static int m_nClientPollingRate;
        /// <summary>
        /// Send timeout in seconds for newly built channels; it is 10 until
        /// SetWebRequestCommandTimeout changes it.
        /// </summary>
        private static int m_WebRequestCommandTimeout;

        static LDPoolUpdateManager()
        {
            // The configured rate is used as read; the positive-only check applies only to the
            // ClientPollingRate setter.
            m_nClientPollingRate = ConfigurationSettings.ReadLiveDataPoolScanRate();
            m_WebRequestCommandTimeout = 10;
        }

        /// <summary>
        /// The display path is updated on every call, but a thread is created only when none
        /// exists, so repeated DefineCollection calls share one polling thread. Always returns
        /// Success.
        /// </summary>
        public static StringServiceStatusCode Start(string strDisplayPath)
        {
            lock (m_synchronizationObject)
            {
                m_strDisplayPath = strDisplayPath;
                if (null != m_UpdateThread)
                {
                    return StringServiceStatusCode.Success;
                }

                // The stop event must exist before the thread starts, because UpdateThreadProc
                // waits on it right after its first update.
                m_ThreadStopEvent = new ManualResetEvent(false);
                m_UpdateThread = new Thread(UpdateThreadProc);
                m_UpdateThread.Start();
            }

            return StringServiceStatusCode.Success;
        }

        /// <summary>
        /// Shuts down in a fixed order: signal the thread, join it, release the thread fields, then
        /// stop every collection on the service. The join runs outside the lock because the polling
        /// thread takes the same lock in DoUpdate, so joining while holding it would block both
        /// threads.
        /// </summary>
        public static StringServiceStatusCode Stop()
        {
            lock (m_synchronizationObject)
            {
                if (null == m_UpdateThread)
                {
                    return StringServiceStatusCode.Success;
                }
                // This only signals. The thread finishes its current cycle and its bounded wait
                // for pending fetches before Join returns.
                m_ThreadStopEvent.Set();
            }
            m_UpdateThread.Join();

            // Names are copied under the lock so the removals below can run without holding it;
            // the bool values are never read.
            Dictionary<string, bool> collectionNames = new Dictionary<string, bool>();
            lock (m_synchronizationObject)
            {
                // Clearing m_UpdateThread lets a later Start create a fresh thread and stop event.
                m_ThreadStopEvent.Dispose();
                m_ThreadStopEvent = null;
                m_UpdateThread = null;

                foreach (KeyValuePair<string, DataItemTableInformation> kvp in m_Table)
                {
                    collectionNames.Add(kvp.Key, true);
                }
            }
            // RemoveCollection waits for a fetch that the bounded wait left running, and that
            // fetch takes the lock to finish, so the collections are removed outside it.
            foreach (string strCollectionName in collectionNames.Keys)
            {
                RemoveCollection(strCollectionName);
            }
            // Drops any entries added while the removals ran; those entries are not stopped on the
            // service.
            lock (m_synchronizationObject)
            {
                m_Table.Clear();
            }

            return StringServiceStatusCode.Success;
        }

        /// <summary>
        /// Registers the table with its flag set to true, so the next DoUpdate cycle queues a fetch
        /// for it, and replaces any entry with the same name (compared case-insensitively). The
        /// entry stays registered even if defining the collection then fails.
        /// </summary>
        public static StringServiceStatusCode AddCollection(string strDisplayPath, string strCollectionName, XDocument connectionFileDocument, DataItemTable dataItemTable)
        {
            lock (m_synchronizationObject)
            {
                m_Table[strCollectionName] = new DataItemTableInformation(dataItemTable, true);
            }

            return DefineCollection(strDisplayPath, string.Empty, strCollectionName, connectionFileDocument, dataItemTable);
        }

        /// <summary>
        /// Serializes the connection document, defines the collection on the service and then makes
        /// sure the polling thread runs. The table's status gets the detailed code from each step,
        /// while a define failure is returned as the generic code. For example, an unreachable
        /// service leaves FailedToConnectToLiveDataPoolService in the table but returns
        /// LiveDataPoolDefineCollectionFailed.
        /// </summary>
        public static StringServiceStatusCode DefineCollection(string strDisplayPath, string strParameters, string strCollectionName, XDocument connectionFileDocument, DataItemTable dataItemTable)
        {
            CollectionDesc desc = new CollectionDesc();
            desc.bstrCollectionName = strCollectionName;
            desc.bstrParameters = strParameters;

            byte[] connectionFileContents;
            StringServiceStatusCode statusCode = GetConnectionFileContents(connectionFileDocument, out connectionFileContents);

            if (StringServiceStatusCode.Success != statusCode)
            {
                dataItemTable.StatusOfLastUpdateAttempForThisTable = statusCode;
                return statusCode;
            }

            statusCode = DefineCollection(desc, connectionFileContents);
            if (StringServiceStatusCode.Success != statusCode)
            {
                string strMessage = string.Format(
                    CultureInfo.CurrentCulture,
                    ResourceStrings.IDS_LDPOOL_DEFINE_COLLECTION_FAILED,
                    strCollectionName);
                TraceAndDiagnosticsHelper.LogMessage(strMessage, RNADiagSeverity.Error);
                dataItemTable.StatusOfLastUpdateAttempForThisTable = statusCode;
                return StringServiceStatusCode.LiveDataPoolDefineCollectionFailed;
            }

            // Reached only after a successful define, so the polling thread starts only for
            // collections the service accepted; Start's Success becomes the table status.
            dataItemTable.StatusOfLastUpdateAttempForThisTable = Start(strDisplayPath);
            return dataItemTable.StatusOfLastUpdateAttempForThisTable;
        }

        /// <summary>
        /// Milliseconds between checks of the in-flight flag in RemoveCollection.
        /// </summary>
        const int WAIT_TIME_BETWEEN_UPDATE_COLLECTION_COMPLETED_CHECKS = 250;
        /// <summary>
        /// Removes the entry first so DoUpdate queues no new fetch, waits for any fetch already in
        /// flight, then stops and removes the collection on the service. The wait has no upper
        /// limit and ends only when UpdateCollection's finally block sets the flag.
        /// </summary>
        public static StringServiceStatusCode RemoveCollection(string strCollectionName)
        {
            bool bUpdateCollectionCompleted;
            DataItemTableInformation dataItemTableInformation;
            lock (m_synchronizationObject)
            {
                // if this collection has not yet been added - there is nothing to do
                if (false == m_Table.TryGetValue(strCollectionName, out dataItemTableInformation))
                {
                    return StringServiceStatusCode.Success;
                }

                // otherwise remove the collection from the hash table
                m_Table.Remove(strCollectionName);
                // The flag is read under the lock; the loop below keeps the object reference
                // because the entry can no longer be reached through m_Table.
                bUpdateCollectionCompleted = dataItemTableInformation.UpdateCollectionCompleted;
            }

            // wait for any pending update calls to complete before stopping the collection
            int nWaitTime = WAIT_TIME_BETWEEN_UPDATE_COLLECTION_COMPLETED_CHECKS;
            // For example, if the fetch ends 600 ms after the first sleep begins, the checks at
            // 250 ms and 500 ms still see false and the check at 750 ms sees true.
            while (false == bUpdateCollectionCompleted)
            {
                Thread.Sleep(nWaitTime);
                lock (m_synchronizationObject)
                {
                    bUpdateCollectionCompleted = dataItemTableInformation.UpdateCollectionCompleted;
                }
            }

            lock (m_synchronizationObject)
            {
                // if this collection has already be added again - there is nothing to do
                if (true == m_Table.ContainsKey(strCollectionName))
                {
                    return StringServiceStatusCode.Success;
                }

                {
                    CollectionDesc desc = new CollectionDesc();
                    desc.bstrCollectionName = strCollectionName;
                    desc.bstrParameters = string.Empty;

                    // bRemove true asks the service to stop and also remove the collection. The
                    // call runs with the lock held, so no re-add can come between the ContainsKey
                    // check above and the stop.
                    StringServiceStatusCode statusCode = StopCollection(desc, true);
                    if (StringServiceStatusCode.Success != statusCode)
                    {
                        string strMessage = string.Format(
                            CultureInfo.CurrentCulture,
                            ResourceStrings.IDS_LDPOOL_STOP_COLLECTION_FAILED,
                            strCollectionName);
                        TraceAndDiagnosticsHelper.LogMessage(strMessage, RNADiagSeverity.Error);
                        return StringServiceStatusCode.LiveDataPoolStopCollectionFailed;
                    }
                }
            }
            return StringServiceStatusCode.Success;
        }

        /// <summary>
        /// Makes sure the collection is defined, then sends the items; bCollectionDefined lets the
        /// caller skip the define on later calls. Each id is sent both as the item id and as the
        /// client object id, with no property name. If the service replies that the collection is
        /// not initialized, the collection is defined again and the items are sent once more.
        /// </summary>
        public static StringServiceStatusCode AddDataItemsToCollection(
            string strCollectionName,
            XDocument connectionFileDocument,
            string[] strDataItems,
            ref bool bCollectionDefined)
        {
            CollectionDesc collectionDesc = new CollectionDesc();
            collectionDesc.bstrCollectionName = strCollectionName;
            collectionDesc.bstrParameters = string.Empty;

            if (false == bCollectionDefined)
            {
                StringServiceStatusCode defineStatusCode = DefineCollection(collectionDesc, connectionFileDocument);
                if (StringServiceStatusCode.Success != defineStatusCode)
                {
                    return defineStatusCode;
                }
                bCollectionDefined = true;
            }

            DataItemDescEx[] dataItems = new DataItemDescEx[strDataItems.Length];
            for (int nIndex = 0; nIndex < strDataItems.Length; ++nIndex)
            {
                dataItems[nIndex] = new DataItemDescEx();
                dataItems[nIndex].bstrItemId = strDataItems[nIndex];
                dataItems[nIndex].clientData = new ClientTagData();
                dataItems[nIndex].clientData.bstrObjectID = strDataItems[nIndex];
                dataItems[nIndex].clientData.bstrPropertyName = null;
            }

            // bNormalize is false. On a not-initialized reply this call sets bCollectionDefined to
            // false and still returns Success, and the block below checks for exactly that.
            StringServiceStatusCode statusCode = AddDataItemsToCollection(collectionDesc, dataItems, false, out bCollectionDefined);

            if (StringServiceStatusCode.Success != statusCode)
            {
                string strMessage = string.Format(
                    CultureInfo.CurrentCulture,
                    ResourceStrings.IDS_LDPOOL_ADD_DATA_ITEMS_TO_COLLECTION_FAILED,
                    strCollectionName);
                TraceAndDiagnosticsHelper.LogMessage(strMessage, RNADiagSeverity.Error);
                return StringServiceStatusCode.LiveDataPoolAddDataItemsToCollectionFailed;
            }

            // Reached only on the not-initialized reply. Defining again and resending once means a
            // caller whose flag is stale pays one extra round trip instead of getting an error.
            if (false == bCollectionDefined)
            {
                StringServiceStatusCode defineStatusCode = DefineCollection(collectionDesc, connectionFileDocument);
                if (StringServiceStatusCode.Success != defineStatusCode)
                {
                    return defineStatusCode;
                }
                bCollectionDefined = true;
                statusCode = AddDataItemsToCollection(collectionDesc, dataItems, false, out bCollectionDefined);
                if (StringServiceStatusCode.Success != statusCode)
                {
                    string strMessage = string.Format(
                        CultureInfo.CurrentCulture,
                        ResourceStrings.IDS_LDPOOL_ADD_DATA_ITEMS_TO_COLLECTION_FAILED,
                        strCollectionName);
                    TraceAndDiagnosticsHelper.LogMessage(strMessage, RNADiagSeverity.Error);
                    return StringServiceStatusCode.LiveDataPoolAddDataItemsToCollectionFailed;
                }
            }

            return StringServiceStatusCode.Success;
        }

        /// <summary>
        /// Defines a collection without starting the polling thread or touching any DataItemTable;
        /// used by AddDataItemsToCollection. Serialization failures return their own code, and
        /// service failures return the generic define-failed code.
        /// </summary>
        private static StringServiceStatusCode DefineCollection(CollectionDesc collectionDesc, XDocument connectionFileDocument)
        {
            byte[] connectionFileContents;
            StringServiceStatusCode statusCode = GetConnectionFileContents(connectionFileDocument, out connectionFileContents);

            if (StringServiceStatusCode.Success != statusCode)
            {
                return statusCode;
            }

            statusCode = DefineCollection(collectionDesc, connectionFileContents);
            if (StringServiceStatusCode.Success != statusCode)
            {
                string strMessage = string.Format(
                    CultureInfo.CurrentCulture,
                    ResourceStrings.IDS_LDPOOL_DEFINE_COLLECTION_FAILED,
                    collectionDesc.bstrCollectionName);
                TraceAndDiagnosticsHelper.LogMessage(strMessage, RNADiagSeverity.Error);
                return StringServiceStatusCode.LiveDataPoolDefineCollectionFailed;
            }

            return StringServiceStatusCode.Success;
        }

        /// <summary>
        /// Writes the document through an XmlWriter with default settings into memory and returns
        /// those bytes. The writer is flushed and closed before ToArray so that no buffered output
        /// is lost. Always returns Success; a serialization error comes out as an exception, not as
        /// a status code.
        /// </summary>
        private static StringServiceStatusCode GetConnectionFileContents(XDocument connectionsFileDocument, out byte[] contents)
        {
            MemoryStream memoryStream = new MemoryStream();
            XmlWriter writer = XmlWriter.Create(memoryStream);
            connectionsFileDocument.WriteTo(writer);
            writer.Flush();
            writer.Close();

            contents = memoryStream.ToArray();

            return StringServiceStatusCode.Success;
        }

        /// <summary>
        /// Runs on a thread-pool thread. The collection name is sent as the display id, with empty
        /// parameters and no properties. A failed request records its status and writes a log
        /// entry; an empty reply returns without touching the table.
        /// </summary>
        private static void GetDataForCollection(string strCollectionName, DataItemTable dataItemTable)
        {
            LiveDataEx liveData;
            StringServiceStatusCode statusCode = GetData(m_strDisplayPath, strCollectionName, string.Empty, false, out liveData);
            if (StringServiceStatusCode.Success != statusCode)
            {
                dataItemTable.StatusOfLastUpdateAttempForThisTable = statusCode;
                string strMessage = string.Format(
                    CultureInfo.CurrentCulture,
                    ResourceStrings.IDS_LDPOOL_GET_DATA_FAILED,
                    strCollectionName);
                TraceAndDiagnosticsHelper.LogMessage(strMessage, RNADiagSeverity.Error);
                return;
            }

            // Nothing is written here, and the status keeps the value from the previous attempt.
            if ((null == liveData) || (null == liveData.Itms))
            {
                return;
            }

            // The table's own lock is held for the whole batch and released in finally, even if an
            // update throws.
            lock (m_synchronizationObject)
            {
                try
                {
                    dataItemTable.LockTable();
                    dataItemTable.StatusOfLastUpdateAttempForThisTable = statusCode;
                    // One local timestamp for the whole reply, so every item from the same fetch
                    // shows the same read time.
                    DateTime dtNow = DateTime.Now;
                    foreach (LDIEx ldi in liveData.Itms)
                    {
                        // One value object per returned item, passed to every id in its O list;
                        // for example, an item with two entries in O updates two table ids with
                        // the same instance.
                        DataItemValue item = new DataItemValue();
                        item.ItemQuality = (short)ldi.Q;
                        item.Value = ldi.V;
                        item.TimeRead = dtNow;
                        foreach (OR or in ldi.O)
                        {
                            dataItemTable.UpdateDataItem(or.IID, item);
                        }
                    }
                }
                finally
                {
                    dataItemTable.UnlockTable();
                }
            }
        }

        /// <summary>
        /// Body of the background thread. An update is queued as soon as the thread starts; after
        /// that, each wait either times out, and polling goes on, or returns true because Stop
        /// signalled. On stop the thread waits a bounded time for running fetches and then ends, so
        /// Stop's Join does not wait on them indefinitely.
        /// </summary>
        private static void UpdateThreadProc()
        {
            bool bExit = false;
            do
            {
                DoUpdate();
                // WaitOne's int argument is in milliseconds; it returns true only when the stop
                // event is set.
                bExit = m_ThreadStopEvent.WaitOne(ClientPollingRate);
                if (bExit)
                {
                    WaitForPendingThreadPoolOperationsToComplete();
                }
            } while (false == bExit);
        }

        /// <summary>
        /// Checks all flags under the lock up to nMaxRetries times, sleeping between checks, and
        /// returns as soon as no fetch is in flight. With 10 retries and 100 ms sleeps, for
        /// example, it gives up after about 1 s, and a retry count of zero or less skips the check.
        /// During Stop, RemoveCollection waits for any fetch still running after this.
        /// </summary>
        private static void WaitForPendingThreadPoolOperationsToComplete()
        {
            bool bPendingWorkItems = false;
            int nMaxRetries = ConfigurationSettings.ReadNumberOfRetriesWaitingForPendingUpdatesToComplete();
            int nSleepTimeBetweenRetries = ConfigurationSettings.ReadSleepTimeBetweenRetriesWaitingForPendingUpdatesToComplete();
            for (int nRetry = 0; nRetry < nMaxRetries; ++nRetry)
            {
                bPendingWorkItems = false;
                lock (m_synchronizationObject)
                {
                    foreach (KeyValuePair<string, DataItemTableInformation> kvp in m_Table)
                    {
                        if (false == kvp.Value.UpdateCollectionCompleted)
                        {
                            bPendingWorkItems = true;
                            break;
                        }
                    }
                }
                if (false == bPendingWorkItems)
                {
                    break;
                }
                Thread.Sleep(nSleepTimeBetweenRetries);
            }
        }

        /// <summary>
        /// Queues a fetch only for collections whose previous fetch finished. A fetch slower than
        /// the polling interval therefore makes its collection skip cycles instead of piling up
        /// work items.
        /// </summary>
        private static void DoUpdate()
        {
            lock (m_synchronizationObject)
            {
                foreach (KeyValuePair<string, DataItemTableInformation> kvp in m_Table)
                {
                    if (kvp.Value.UpdateCollectionCompleted)
                    {
                        kvp.Value.UpdateCollectionCompleted = false;
                        // The flag is cleared before queueing, so a worker that finishes quickly
                        // and sets it to true is not overwritten afterwards.
                        ThreadPool.QueueUserWorkItem(UpdateCollection, new UpdateCollectionParameters(kvp.Key, kvp.Value));
                    }
                }
            }
        }

        /// <summary>
        /// Thread-pool entry point. The finally block sets the flag even when the fetch throws;
        /// RemoveCollection and the shutdown wait depend on the flag turning true.
        /// </summary>
        private static void UpdateCollection(object objUpdateCollectionParameters)
        {
            UpdateCollectionParameters updateCollectionParameters = objUpdateCollectionParameters as UpdateCollectionParameters;
            try
            {
                GetDataForCollection(updateCollectionParameters.CollectionName, updateCollectionParameters.DataItemTableInformation.DataItemTable);
            }
            finally
            {
                updateCollectionParameters.DataItemTableInformation.UpdateCollectionCompleted = true;
            }
        }

        /// <summary>
        /// Scheme and host, combined with the virtual directory to form the service URL; read only
        /// when a channel is built.
        /// </summary>
        public static string ObraTraServerComputersHostName { get; set; }
        public static string ObraTraVirtualDirectoryName { get; set; }

        /// <summary>
        /// The setter ignores zero and negative values and keeps the previous rate; a new rate
        /// takes effect at the next wait.
        /// </summary>
        public static int ClientPollingRate
        {
            get
            {
                return m_nClientPollingRate;
            }
            set
            {
                if (value > 0)
                {
                    m_nClientPollingRate = value;
                }
            }
        }

        /// <summary>
        /// Changes the send timeout for later channels. If a channel exists, it is closed and the
        /// new value is stored only when Close succeeds, but the channel is dropped either way so
        /// the next call builds a new one. With no channel the timeout can only be raised: starting
        /// from 10, a request of 5 is ignored and a request of 30 is stored.
        /// </summary>
        public static void SetWebRequestCommandTimeout(int nWebRequestCommandTimeout)
        {
            if (m_WebRequestCommandTimeout != nWebRequestCommandTimeout)
            {
                if (null != m_liveDataService)
                {
                    // need to close the connection before modifying the timeout
                    ICommunicationObject channel = m_liveDataService as ICommunicationObject;
                    if (null != channel)
                    {
                        try
                        {
                            channel.Close();
                            m_WebRequestCommandTimeout = nWebRequestCommandTimeout;
                        }
                        catch (CommunicationException)
                        {
                            // fault the proxy connection
                        }
                        catch (TimeoutException)
                        {
                            // fault the proxy connection
                        }
                        finally
                        {
                            // Dropped in every case so that GetLiveDataService builds a new
                            // channel with the current timeout.
                            m_liveDataService = null;
                        }
                    }
                }
                else
                {
                    if (m_WebRequestCommandTimeout < nWebRequestCommandTimeout)
                    {
                        m_WebRequestCommandTimeout = nWebRequestCommandTimeout;
                    }
                }
            }
        }

        private static RocketLiveDataServiceSoap GetLiveDataService()
        {
            if (null != m_liveDataService)
            {
                return m_liveDataService;
            }

            // Create the address and binding for the service
            EndpointAddress address = new EndpointAddress(
                string.Format(CultureInfo.InvariantCulture,
                    @"{0}/{1}LDServer/Service.asmx",
                    ObraTraServerComputersHostName,
                    ObraTraVirtualDirectoryName));
            BasicHttpBinding binding = ObraTraHelperClient.GetBasicHttpBinding(address.Uri.Scheme);
            // Message and buffer limits are set to the largest int so that large replies are not
            // rejected for their size.
            binding.MaxReceivedMessageSize = int.MaxValue;
            binding.MaxBufferSize = int.MaxValue;
            // Open and receive timeouts are fixed at 5 s; only the send timeout follows
            // m_WebRequestCommandTimeout.
            binding.OpenTimeout = TimeSpan.FromSeconds(5.0);
            binding.SendTimeout = TimeSpan.FromSeconds(m_WebRequestCommandTimeout);
            binding.ReceiveTimeout = TimeSpan.FromSeconds(5.0);
            binding.AllowCookies = true;

            // Function to invoke the service
            try
            {
                ChannelFactory<RocketLiveDataServiceSoap> liveDataServiceFactory = new ChannelFactory<RocketLiveDataServiceSoap>(binding, address);
                // The channel is given the shared cookie container from ObraTraHelperClient, so
                // its requests carry those cookies.
                m_liveDataService = liveDataServiceFactory.CreateChannel();
                ((IClientChannel)m_liveDataService).GetProperty<IHttpCookieContainerManager>().CookieContainer = ObraTraHelperClient.Cookies;
            }
            catch (Exception e)
            {
                string strMessage = string.Format(
                    CultureInfo.CurrentCulture,
                    ResourceStrings.IDS_FAILED_TO_CONNECT_TO_LDPOOL_SERVICE_WITH_EXCEPTION,
                    e.Message);
                TraceAndDiagnosticsHelper.LogMessage(strMessage, RNADiagSeverity.Error);

                m_liveDataService = null;
            }
            return m_liveDataService;
        }

        /// <summary>
        /// Sends the serialized connection file together with the description. Begin is followed at
        /// once by End, so the call blocks this thread until a reply or a timeout. A non-zero
        /// result is logged with its hex code, and a missing response or body counts as success.
        /// Exceptions are logged with the collection name and any parameters in brackets, for
        /// example "Line1[x=2]".
        /// </summary>
        private static StringServiceStatusCode DefineCollection(CollectionDesc collectionDesc, byte[] contents)
        {
            RocketLiveDataServiceSoap liveDataService = GetLiveDataService();
            if (null == liveDataService)
            {
                return StringServiceStatusCode.FailedToConnectToLiveDataPoolService;
            }

            DefineCollectionRequestBody requestBody = new DefineCollectionRequestBody(collectionDesc, contents);
            DefineCollectionRequest request = new DefineCollectionRequest(requestBody);
            try
            {
                IAsyncResult ar = liveDataService.BeginDefineCollection(request, null, null);
                DefineCollectionResponse response = liveDataService.EndDefineCollection(ar);
                if ((null != response) && (null != response.Body))
                {
                    var result = response.Body.DefineCollectionResult;
                    if (HRESULT.S_OK != result)
                    {
                        TraceAndDiagnosticsHelper.LogMessageToTraceLog("Call to LDPoolClass.DefineCollection( ) failed - hr = " + FormatHRESULT(result));
                        return StringServiceStatusCode.LiveDataPoolDefineCollectionFailed;
                    }
                }
            }
            catch (Exception e)
            {
                StringBuilder strbCollectionDescription = new StringBuilder(collectionDesc.bstrCollectionName);
                if (false == string.IsNullOrEmpty(collectionDesc.bstrParameters))
                {
                    strbCollectionDescription.Append("[");
                    strbCollectionDescription.Append(collectionDesc.bstrParameters);
                    strbCollectionDescription.Append("]");
                }
                string strMessage = string.Format(
                    CultureInfo.CurrentCulture,
                    ResourceStrings.IDS_LDPOOL_DEFINE_COLLECTION_FAILED_WITH_EXCEPTION,
                    strbCollectionDescription.ToString(),
                    e.Message);
                TraceAndDiagnosticsHelper.LogMessage(strMessage, RNADiagSeverity.Error);
                return StringServiceStatusCode.LiveDataPoolDefineCollectionFailed;
            }

            return StringServiceStatusCode.Success;
        }

        /// <summary>
        /// Uses the same request pattern as DefineCollection; a non-zero result or an exception
        /// becomes LiveDataPoolStartCollectionFailed.
        /// </summary>
        private static StringServiceStatusCode StartCollection(CollectionDesc collectionDesc)
        {
            RocketLiveDataServiceSoap liveDataService = GetLiveDataService();
            if (null == liveDataService)
            {
                return StringServiceStatusCode.FailedToConnectToLiveDataPoolService;
            }

            StartCollectionRequestBody requestBody = new StartCollectionRequestBody(collectionDesc);
            StartCollectionRequest request = new StartCollectionRequest(requestBody);
            try
            {
                IAsyncResult ar = liveDataService.BeginStartCollection(request, null, null);
                StartCollectionResponse response = liveDataService.EndStartCollection(ar);
                if ((null != response) && (null != response.Body))
                {
                    var result = response.Body.StartCollectionResult;
                    if (HRESULT.S_OK != result)
                    {
                        TraceAndDiagnosticsHelper.LogMessageToTraceLog("Call to LDPoolClass.StartCollection( ) failed - hr = " + FormatHRESULT(result));
                        return StringServiceStatusCode.LiveDataPoolStartCollectionFailed;
                    }
                }
            }
            catch (Exception e)
            {
                StringBuilder strbCollectionDescription = new StringBuilder(collectionDesc.bstrCollectionName);
                if (false == string.IsNullOrEmpty(collectionDesc.bstrParameters))
                {
                    strbCollectionDescription.Append("[");
                    strbCollectionDescription.Append(collectionDesc.bstrParameters);
                    strbCollectionDescription.Append("]");
                }
                string strMessage = string.Format(
                    CultureInfo.CurrentCulture,
                    ResourceStrings.IDS_LDPOOL_START_COLLECTION_FAILED_WITH_EXCEPTION,
                    strbCollectionDescription.ToString(),
                    e.Message);
                TraceAndDiagnosticsHelper.LogMessage(strMessage, RNADiagSeverity.Error);
                return StringServiceStatusCode.LiveDataPoolStartCollectionFailed;
            }

            return StringServiceStatusCode.Success;
        }

        /// <summary>
        /// Same request pattern; bRemove travels to the service with the description.
        /// </summary>
        private static StringServiceStatusCode StopCollection(CollectionDesc collectionDesc, bool bRemove)
        {
            RocketLiveDataServiceSoap liveDataService = GetLiveDataService();
            if (null == liveDataService)
            {
                return StringServiceStatusCode.FailedToConnectToLiveDataPoolService;
            }

            StopCollectionRequestBody requestBody = new StopCollectionRequestBody(collectionDesc, bRemove);
            StopCollectionRequest request = new StopCollectionRequest(requestBody);
            try
            {
                IAsyncResult ar = liveDataService.BeginStopCollection(request, null, null);
                StopCollectionResponse response = liveDataService.EndStopCollection(ar);
                if ((null != response) && (null != response.Body))
                {
                    var result = response.Body.StopCollectionResult;
                    if (HRESULT.S_OK != result)
                    {
                        TraceAndDiagnosticsHelper.LogMessageToTraceLog("Call to LDPoolClass.StopCollection( ) failed - hr = " + FormatHRESULT(result));
                        return StringServiceStatusCode.LiveDataPoolStopCollectionFailed;
                    }
                }
            }
            catch (Exception e)
            {
                StringBuilder strbCollectionDescription = new StringBuilder(collectionDesc.bstrCollectionName);
                if (false == string.IsNullOrEmpty(collectionDesc.bstrParameters))
                {
                    strbCollectionDescription.Append("[");
                    strbCollectionDescription.Append(collectionDesc.bstrParameters);
                    strbCollectionDescription.Append("]");
                }
                string strMessage = string.Format(
                    CultureInfo.CurrentCulture,
                    ResourceStrings.IDS_LDPOOL_STOP_COLLECTION_FAILED_WITH_EXCEPTION,
                    strbCollectionDescription.ToString(),
                    e.Message);
                TraceAndDiagnosticsHelper.LogMessage(strMessage, RNADiagSeverity.Error);
                return StringServiceStatusCode.LiveDataPoolStopCollectionFailed;
            }

            return StringServiceStatusCode.Success;
        }

        /// <summary>
        /// Copies the items into a collection for the request body and sends them. The
        /// not-initialized result is reported as bCollectionDefined false together with Success,
        /// not as an error. bCollectionDefined is true for every other outcome, connection failure
        /// included.
        /// </summary>
        private static StringServiceStatusCode AddDataItemsToCollection(CollectionDesc collectionDesc, DataItemDescEx[] dataItems, bool bNormalize, out bool bCollectionDefined)
        {
            bCollectionDefined = true;

            RocketLiveDataServiceSoap liveDataService = GetLiveDataService();
            if (null == liveDataService)
            {
                return StringServiceStatusCode.FailedToConnectToLiveDataPoolService;
            }

            ObservableCollection<DataItemDescEx> dataItemCollection = new ObservableCollection<DataItemDescEx>();
            foreach (DataItemDescEx dataItemDesc in dataItems)
            {
                dataItemCollection.Add(dataItemDesc);
            }

            AddDataItemsToCollectionExRequestBody requestBody = new AddDataItemsToCollectionExRequestBody(collectionDesc, dataItemCollection, bNormalize);
            AddDataItemsToCollectionExRequest request = new AddDataItemsToCollectionExRequest(requestBody);
            try
            {
                IAsyncResult ar = liveDataService.BeginAddDataItemsToCollectionEx(request, null, null);
                AddDataItemsToCollectionExResponse response = liveDataService.EndAddDataItemsToCollectionEx(ar);
                if ((null != response) && (null != response.Body))
                {
                    var result = response.Body.AddDataItemsToCollectionExResult;
                    // Checked before the S_OK test so that this code is not logged as a failure.
                    if (HRESULT.LDP_E_COLLECTION_NOT_INITIALIZED == result)
                    {
                        bCollectionDefined = false;
                        return StringServiceStatusCode.Success;
                    }
                    if (HRESULT.S_OK != result)
                    {
                        TraceAndDiagnosticsHelper.LogMessageToTraceLog("Call to LDPoolClass.AddDataItemsToCollectionEx( ) failed - hr = " + FormatHRESULT(result));
                        return StringServiceStatusCode.LiveDataPoolAddDataItemsToCollectionFailed;
                    }
                }
            }
            catch (Exception e)
            {
                StringBuilder strbCollectionDescription = new StringBuilder(collectionDesc.bstrCollectionName);
                if (false == string.IsNullOrEmpty(collectionDesc.bstrParameters))
                {
                    strbCollectionDescription.Append("[");
                    strbCollectionDescription.Append(collectionDesc.bstrParameters);
                    strbCollectionDescription.Append("]");
                }
                string strMessage = string.Format(
                    CultureInfo.CurrentCulture,
                    ResourceStrings.IDS_ADD_DATA_ITEMS_TO_COLLECTION_FAILED_WITH_EXCEPTION,
                    strbCollectionDescription.ToString(),
                    e.Message);
                TraceAndDiagnosticsHelper.LogMessage(strMessage, RNADiagSeverity.Error);
                return StringServiceStatusCode.LiveDataPoolAddDataItemsToCollectionFailed;
            }

            return StringServiceStatusCode.Success;
        }


        /// <summary>
        /// Fetches current values. The first request field is null, and displayID carries the
        /// collection name. A missing response leaves liveData null and still returns Success.
        /// Exceptions are logged with displayPath, not displayID.
        /// </summary>
        private static StringServiceStatusCode GetData(string displayPath, string displayID, string strParameters, bool bGetProperties, out LiveDataEx liveData)
        {
            liveData = null;

            RocketLiveDataServiceSoap liveDataService = GetLiveDataService();
            if (null == liveDataService)
            {
                return StringServiceStatusCode.FailedToConnectToLiveDataPoolService;
            }

            GetDataExRequestBody requestBody = new GetDataExRequestBody(
                (string)null,
                displayID,
                strParameters,
                bGetProperties);
            GetDataExRequest request = new GetDataExRequest(requestBody);
            try
            {
                IAsyncResult ar = liveDataService.BeginGetDataEx(request, null, null);
                GetDataExResponse response = liveDataService.EndGetDataEx(ar);
                if ((null != response) && (null != response.Body))
                {
                    liveData = response.Body.GetDataExResult;
                }
            }
            catch (Exception e)
            {
                StringBuilder strbDisplayIDDescription = new StringBuilder(displayPath);
                if (false == string.IsNullOrEmpty(strParameters))
                {
                    strbDisplayIDDescription.Append("[");
                    strbDisplayIDDescription.Append(strParameters);
                    strbDisplayIDDescription.Append("]");
                }
                string strMessage = string.Format(
                    CultureInfo.CurrentCulture,
                    ResourceStrings.IDS_LDPOOL_GET_DATA_FAILED_WITH_EXCEPTION,
                    strbDisplayIDDescription.ToString(),
                    e.Message);
                TraceAndDiagnosticsHelper.LogMessage(strMessage, RNADiagSeverity.Error);
                return StringServiceStatusCode.LiveDataPoolGetDataFailed;
            }

            return StringServiceStatusCode.Success;
        }

        /// <summary>
        /// Uppercase hex padded to eight digits, so 0x8004B005 gives "0x8004B005" and 5 gives
        /// "0x00000005".
        /// </summary>
        private static string FormatHRESULT(uint hr)
        {
            return "0x" + hr.ToString("X").PadLeft(8, '0');
        }
   }
}
