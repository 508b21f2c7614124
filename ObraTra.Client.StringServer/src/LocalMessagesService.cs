/*
 * Serves localized messages looked up by locale id, messages-file relative path and trigger
 * number, filling its cache lazily from XML files fetched over HTTP. A lookup that misses a locale
 * or file marks that file as loading and queues a load request. A dedicated worker thread takes
 * requests from the queue and starts an asynchronous download, whose completion callback parses
 * the XML into the tables. Lookups, table changes and the set of files being loaded are guarded by
 * one lock object. Callers get a status saying the file is loading and must ask again later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Globalization;
using System.Net;
using System.IO;
using System.Windows;
using System.Text;
using System.Threading;
using ObraTra.Client.Util;
using ObraTra.Util;

namespace ObraTra.Client.StringServer
{
    public class LocalMessagesService : IDisposable
    {
        /// <summary>
        /// The Locale element is matched in this namespace, while the id, trigger and message
        /// attributes are read without a namespace.
        /// </summary>
        private const string LOCAL_MESSAGES_FILE_NAMESPACE_NAME = "http://Software.Fenlevio.com/ObraTra/LocalMessages";
        private const string LOCAL_MESSAGES_FILE_LOCALE_ELEMENT_NAME = "Locale";
        private const string LOCAL_MESSAGES_FILE_LOCALE_ID_ATTRIBUTE_NAME = "id";
        private const string LOCAL_MESSAGES_FILE_TRIGGER_ID_ATTRIBUTE_NAME = "trigger";
        private const string LOCAL_MESSAGES_FILE_MESSAGE_ATTRIBUTE_NAME = "message";

        /// <summary>
        /// Kinds of request the worker thread takes from the queue; Shutdown ends its loop.
        /// </summary>
        private enum OperationType
        {
            LoadLocalMessages = 0,
            Shutdown = 1,
        }

        /// <summary>
        /// One queued request; the locale id and path are only set for LoadLocalMessages.
        /// </summary>
        private class OperationInfo
        {
            public OperationType operationType;
            public long nLocaleId;
            public string strLocalMessagesFileRelativePath;
        }

        /// <summary>
        /// State handed through BeginGetResponse, so the callback can end the request and know
        /// which locale and file the response belongs to.
        /// </summary>
        private class LocalMessagesFileDownloadClientInformation
        {
            public HttpWebRequest WebRequest { get; set; }
            public Int64 LocaleID { get; set; }
            public string LocalMessagesFileRelativePath { get; set; }
        }

        private bool m_bDisposed;
        private string m_strBaseURLToFTVP;
        /// <summary>
        /// Cache root: locale id to relative-path table to trigger table. It is set to null on
        /// dispose, and both lookups and population check for that.
        /// </summary>
        private LocalMessagesLocaleIDTable m_LocalMessagesLocaleIDTable;
        private OperationQueue<OperationInfo> m_operationQueue;
        private Thread m_operationThread;
        /// <summary>
        /// Relative paths with a download queued or in flight; only the key matters, the value is
        /// always true. It stops the same file being queued twice.
        /// </summary>
        private Dictionary<string, bool> m_LocalMessagesFilesCurrentlyBeingLoaded;
        /// <summary>
        /// Relative paths that returned 404 or failed to parse. Lookups for them return
        /// LocalMessageNotFound without a new download, and nothing here ever removes an entry.
        /// </summary>
        private Dictionary<string, bool> m_LocalMessagesFilesNotFoundOrInvalid;
        private object m_SynchronizationObject = new object();


        /// <summary>
        /// The worker thread starts at once and runs until Dispose queues Shutdown.
        /// </summary>
        public LocalMessagesService()
        {
            m_LocalMessagesLocaleIDTable = new LocalMessagesLocaleIDTable();
            m_operationQueue = new OperationQueue<OperationInfo>();
            m_LocalMessagesFilesCurrentlyBeingLoaded = new Dictionary<string, bool>();
            m_LocalMessagesFilesNotFoundOrInvalid = new Dictionary<string, bool>();

            m_operationThread = new Thread(this.OperationThreadProc);
            m_operationThread.Name = "Local Messages Operation Thread";
            m_operationThread.Start();
        }


        ~LocalMessagesService()
        {
            Dispose(false);
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Only the explicit Dispose path stops the worker. It queues Shutdown, waits at most five
        /// seconds for the thread, then disposes and nulls the cache under the lock, so later
        /// lookups return LocalMessageNotFound and late downloads are dropped. The finalizer path
        /// only sets the flag.
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
        {
            if (m_bDisposed)
                return;

            if (bDisposing)
            {
                OperationInfo info = new OperationInfo();
                info.operationType = OperationType.Shutdown;
                m_operationQueue.AddShutdownOperation(info);
                m_operationThread.Join(5 * 1000);
                lock (m_SynchronizationObject)
                {
                    m_LocalMessagesLocaleIDTable.Dispose();
                    m_LocalMessagesLocaleIDTable = null;
                }
            }

            m_bDisposed = true;
        }


        /// <summary>
        /// Base for every download URL; it must be a nonempty string before the first download,
        /// because FormatURLToLocalMessagesFile reads its last character.
        /// </summary>
        public void SetDisplayInformation(string strBaseURLToFTVP)
        {
            m_strBaseURLToFTVP = strBaseURLToFTVP;
        }


        /// <summary>
        /// Walks locale id, then relative path, then trigger. A missing locale or file starts a
        /// load and returns its status: LocalMessagesFileCurrentlyBeingLoaded, or
        /// LocalMessageNotFound for a file already known to be missing or invalid. A missing
        /// trigger in a loaded file returns LocalMessageNotFound. nTriggerReturned always equals
        /// nTrigger, and strLocalMessage is null on every failure; on Success it may be empty if
        /// the entry had no message attribute.
        /// </summary>
        public StringServiceStatusCode GetLocalMessage(out string strLocalMessage, out int nTriggerReturned, long nLocaleId,
            string strDisplayPath, string strDisplayId, string strObjectName, string strLocalMessagesFileRelativePath, int nTrigger)
        {
            lock (m_SynchronizationObject)
            {
                strLocalMessage = null;
                nTriggerReturned = nTrigger;
                if (m_LocalMessagesLocaleIDTable == null)
                    return StringServiceStatusCode.LocalMessageNotFound;

                LocalMessagesFileRelativePathTable localMessagesFileRelativePathTable = null;
                bool bLocaleIdFound = m_LocalMessagesLocaleIDTable.Get(nLocaleId, out localMessagesFileRelativePathTable);
                if (!bLocaleIdFound)
                    return LoadLocalMessages(nLocaleId, strLocalMessagesFileRelativePath);

                TriggerTable triggerTable = null;
                bool bFileFound = localMessagesFileRelativePathTable.Get(strLocalMessagesFileRelativePath, out triggerTable);
                if (!bFileFound)
                    return LoadLocalMessages(nLocaleId, strLocalMessagesFileRelativePath);

                bool bTriggerFound = triggerTable.Get(nTrigger, out strLocalMessage);
                if (!bTriggerFound)
                    return StringServiceStatusCode.LocalMessageNotFound;

                return StringServiceStatusCode.Success;
            }
        }


        /// <summary>
        /// Forwards to the locale table under the lock, so it cannot interleave with lookups or
        /// population. The table is null after Dispose, so this belongs before disposal.
        /// </summary>
        public void Update(bool bNewApplicationPublished)
        {
            lock (m_SynchronizationObject)
            {
                m_LocalMessagesLocaleIDTable.Update(bNewApplicationPublished);
            }
        }


        /// <summary>
        /// Stores the entries of a downloaded file under the requested locale id and path. The
        /// download callback calls it with the lock already held, and it takes the lock again,
        /// which Monitor allows on the same thread. Unparseable XML is logged and the path is
        /// recorded as invalid.
        /// </summary>
        protected void PopulateTables(long nLocaleId, string strLocalMessagesFileRelativePath, string strLocalMessagesFileContents)
        {
            XDocument doc = null;
            try
            {
                doc = XDocument.Load(new StringReader(strLocalMessagesFileContents));
            }
            catch (Exception exception)
            {
                string strMsg = string.Format(ResourceStrings.IDS_LOCAL_MESSAGES_FILE_IS_INVALID, strLocalMessagesFileRelativePath, exception.Message);
                TraceAndDiagnosticsHelper.LogMessage(strMsg, RNADiagSeverity.Warning);
                m_LocalMessagesFilesNotFoundOrInvalid.Add(strLocalMessagesFileRelativePath, true);
                return;
            }

            XNamespace ns1 = LOCAL_MESSAGES_FILE_NAMESPACE_NAME;
            // This query is deferred, and an element with a missing or non-numeric id attribute
            // does not match.
            IEnumerable<XElement> localeElements = doc.Root.Descendants(ns1 + LOCAL_MESSAGES_FILE_LOCALE_ELEMENT_NAME).Where(
                c => LocaleIdMatches(c, nLocaleId));
            // No Locale element has the requested id, so fall back to the id of the first Locale
            // element and use every Locale element with that id. The messages are still cached
            // under nLocaleId. For example, a file whose only Locale has id 7 answers a request
            // for locale 9, stored under 9.
            if (localeElements.Count() <= 0)
            {
                // Locale Id not found in the file. Try treating nLocaleId as a fake locale Id and
                // see if you can find it.
                try
                {
                    IEnumerable<XElement> elements = doc.Root.Descendants(ns1 + LOCAL_MESSAGES_FILE_LOCALE_ELEMENT_NAME).Select(c => c);
                    if (elements.Count() > 0)
                    {
                        XElement firstLocaleElement = elements.First();
                        XAttribute localeIdAttribute = firstLocaleElement.Attribute(LOCAL_MESSAGES_FILE_LOCALE_ID_ATTRIBUTE_NAME);
                        // A missing or non-numeric id attribute throws here and is swallowed. The
                        // original query is then kept, and it matches nothing.
                        int nFakeLocaleId = int.Parse(localeIdAttribute.Value);
                        localeElements = doc.Root.Descendants(ns1 + LOCAL_MESSAGES_FILE_LOCALE_ELEMENT_NAME).Where(
                            c => LocaleIdMatches(c, nFakeLocaleId));
                    }
                }
                catch 
                { 
                    // Silently swallow all exceptions.
                }
            }
            LocalMessagesFileRelativePathTable localMessagesFileRelativePathTable = null;
            TriggerTable triggerTable = null;
            bool bTableCreated = false;
            lock (m_SynchronizationObject)
            {
                // Disposal may have happened while the file was downloading; the results are then
                // discarded.
                if (m_LocalMessagesLocaleIDTable == null)
                    return;
                // Elements() yields the child elements of each matching Locale element, each
                // carrying trigger/message attributes.
                foreach (XElement localeElement in localeElements.Elements())
                {
                    // The trigger table is built only when the first child element is seen. A file
                    // with no entries for the locale therefore leaves the cache unchanged, and a
                    // later lookup queues another download. The locale's existing path table is
                    // reused when there is one.
                    if (!bTableCreated)
                    {
                        bool bFound = m_LocalMessagesLocaleIDTable.Get(nLocaleId, out localMessagesFileRelativePathTable);
                        if (!bFound)
                            localMessagesFileRelativePathTable = new LocalMessagesFileRelativePathTable();
                        triggerTable = new TriggerTable();
                        localMessagesFileRelativePathTable.Add(strLocalMessagesFileRelativePath, triggerTable);
                        if (!bFound)
                            m_LocalMessagesLocaleIDTable.Add(nLocaleId, localMessagesFileRelativePathTable);
                        bTableCreated = true;
                    }

                    bool bGoodTriggerParamFound = true;
                    int nTriggerParamFound = 0;
                    try
                    {
                        // A missing, empty or non-integer trigger attribute skips the entry
                        // instead of failing the whole file. An out-of-range number such as
                        // 99999999999 also skips the entry.
                        string strTrigger = GetAttribute(localeElement, LOCAL_MESSAGES_FILE_TRIGGER_ID_ATTRIBUTE_NAME);
                        if (!string.IsNullOrEmpty(strTrigger))
                            nTriggerParamFound = int.Parse(strTrigger, CultureInfo.InvariantCulture);
                        else
                            bGoodTriggerParamFound = false;
                    }
                    catch (FormatException)
                    {
                        bGoodTriggerParamFound = false;
                    }
                    catch (OverflowException)
                    {
                        bGoodTriggerParamFound = false;
                    }

                    // Entries with a good trigger are stored even without a message attribute, as
                    // an empty string. A repeated trigger replaces the earlier message because
                    // TriggerTable.Add overwrites.
                    if (bGoodTriggerParamFound)
                    {
                        string strMessage = GetAttribute(localeElement, LOCAL_MESSAGES_FILE_MESSAGE_ATTRIBUTE_NAME);
                        triggerTable.Add(nTriggerParamFound, strMessage);
                    }
                }
            }
        }


        /// <summary>
        /// Only ids that parse as a 32-bit integer can match. A requested locale id outside int
        /// range never matches, and PopulateTables then falls back to the first Locale element.
        /// </summary>
        private bool LocaleIdMatches(XElement element, long nLocaleId)
        {
            int nId;
            return int.TryParse(GetAttribute(element, LOCAL_MESSAGES_FILE_LOCALE_ID_ATTRIBUTE_NAME), NumberStyles.Integer,
                CultureInfo.InvariantCulture, out nId) && nId == nLocaleId;
        }


        /// <summary>
        /// Returns an empty string, not null, when the element, name or attribute is missing.
        /// Callers test the result with IsNullOrEmpty or TryParse.
        /// </summary>
        private string GetAttribute(XElement element, string strAttributeName)
        {
            string value = string.Empty;
            if (element != null && !string.IsNullOrEmpty(strAttributeName))
            {
                XAttribute attribute = element.Attribute(strAttributeName);
                if (attribute != null)
                    value = attribute.Value;
            }
            return value;
        }


        /// <summary>
        /// Only queues the request. The worker thread does the download, so the caller, which holds
        /// the lock, never waits on the network.
        /// </summary>
        private void DownloadAndInitializeLocalMessagesFromServer(long nLocaleId, string strLocalMessagesFileRelativePath)
        {
            OperationInfo info = new OperationInfo();
            info.operationType = OperationType.LoadLocalMessages;
            info.nLocaleId = nLocaleId;
            info.strLocalMessagesFileRelativePath = strLocalMessagesFileRelativePath;
            m_operationQueue.AddOperation(info);
        }


        /// <summary>
        /// Reached from GetLocalMessage with the lock already held. The order matters: a known-bad
        /// file is refused first, then one already loading, and only then is the path marked and
        /// queued. So each path has at most one download pending, and every caller gets the same
        /// status whether or not its own call queued the download.
        /// </summary>
        private StringServiceStatusCode LoadLocalMessages(long nLocaleId, string strLocalMessagesFileRelativePath)
        {
            lock (m_SynchronizationObject)
            {
                if (m_LocalMessagesFilesNotFoundOrInvalid.ContainsKey(strLocalMessagesFileRelativePath))
                    return StringServiceStatusCode.LocalMessageNotFound;

                if (m_LocalMessagesFilesCurrentlyBeingLoaded.ContainsKey(strLocalMessagesFileRelativePath))
                    return StringServiceStatusCode.LocalMessagesFileCurrentlyBeingLoaded;

                m_LocalMessagesFilesCurrentlyBeingLoaded.Add(strLocalMessagesFileRelativePath, true);
                DownloadAndInitializeLocalMessagesFromServer(nLocaleId, strLocalMessagesFileRelativePath);
            }

            return StringServiceStatusCode.LocalMessagesFileCurrentlyBeingLoaded;
        }


        /// <summary>
        /// Splits at the last backslash. Area\Sub\f.xml gives area Area\Sub and file f.xml. \f.xml
        /// gives no area and f.xml. f.xml gives no area and the whole string. Area\ gives area Area
        /// and an empty file name.
        /// </summary>
        private void SplitLocalMessagesFileRelativePath(string strLocalMessagesFileRelativePath, out string strAreaPath, out string strLocalMessagesFileName)
        {
            strAreaPath = null;
            strLocalMessagesFileName = null;

            int nLastIndexOfBackslash = strLocalMessagesFileRelativePath.LastIndexOf('\\');
            if (nLastIndexOfBackslash > 0)
            {
                strAreaPath = strLocalMessagesFileRelativePath.Substring(0, nLastIndexOfBackslash);
                if (nLastIndexOfBackslash < strLocalMessagesFileRelativePath.Length)
                    strLocalMessagesFileName = strLocalMessagesFileRelativePath.Substring(nLastIndexOfBackslash + 1);
            }
            else if (nLastIndexOfBackslash == 0)
            {
                strLocalMessagesFileName = strLocalMessagesFileRelativePath.Substring(1);
            }
            else
            {
                strLocalMessagesFileName = strLocalMessagesFileRelativePath;
            }
        }


        /// <summary>
        /// Builds base + Raml/ + area + Local Messages/ + file name, adding a slash after the base
        /// and after the area only when one is missing. For a base B and the path Area\f.xml the
        /// result is B/Raml/Area/Local Messages/f.xml. The area text is appended as it stands, so
        /// any inner backslashes are kept.
        /// </summary>
        private string FormatURLToLocalMessagesFile(string strLocalMessagesFileRelativePath)
        {
            string strAreaPath;
            string strLocalMessagesFileName;
            SplitLocalMessagesFileRelativePath(strLocalMessagesFileRelativePath, out strAreaPath, out strLocalMessagesFileName);

            StringBuilder builder = new StringBuilder(m_strBaseURLToFTVP);
            if (builder[builder.Length - 1] != '/')
                builder.Append('/');
            builder.Append("Raml");
            builder.Append('/');
            if (!string.IsNullOrEmpty(strAreaPath))
            {
                builder.Append(strAreaPath);
                if (builder[builder.Length - 1] != '/')
                    builder.Append('/');
            }
            builder.Append("Local Messages");
            builder.Append('/');
            builder.Append(strLocalMessagesFileName);
            return builder.ToString();
        }



        /// <summary>
        /// Runs on the worker thread and only starts the request. The shared ObraTraHelperClient
        /// cookie container is attached so the request carries the client's cookies. Exceptions
        /// thrown while building or starting the request are logged as warnings.
        /// </summary>
        private void DownloadLocalMessagesFile(long nLocaleId, string strLocalMessagesFileRelativePath)
        {
            string strURL = FormatURLToLocalMessagesFile(strLocalMessagesFileRelativePath);
            try
            {
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(new Uri(strURL));
                request.CookieContainer = ObraTraHelperClient.Cookies;
                LocalMessagesFileDownloadClientInformation clientInfo = new LocalMessagesFileDownloadClientInformation();
                clientInfo.WebRequest = request;
                clientInfo.LocaleID = nLocaleId;
                clientInfo.LocalMessagesFileRelativePath = strLocalMessagesFileRelativePath;
                request.BeginGetResponse(new AsyncCallback(DownloadLocalMessagesFileCompleted), clientInfo);
            }
            catch (Exception exception)
            {
                string strMsg = string.Format(ResourceStrings.IDS_FAILED_TO_DOWNLOAD_LOCAL_MESSAGES_FILE, strLocalMessagesFileRelativePath, strURL, exception.Message);
                TraceAndDiagnosticsHelper.LogMessage(strMsg, RNADiagSeverity.Warning);
            }
        }


        /// <summary>
        /// Runs when the response arrives, and only a 200 response has its body read. A 404 marks
        /// the path as not found so it is not fetched again. Other exceptions are only logged, and
        /// a non-200 response that throws nothing is ignored; in both cases a later lookup can
        /// queue the file again.
        /// </summary>
        private void DownloadLocalMessagesFileCompleted(IAsyncResult ar)
        {
            LocalMessagesFileDownloadClientInformation clientInfo = ar.AsyncState as LocalMessagesFileDownloadClientInformation;
            bool bGotFile = false;
            string strFileContents = null;
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)clientInfo.WebRequest.EndGetResponse(ar))
                {
                    if (response != null && response.StatusCode == HttpStatusCode.OK)
                    {
                        using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                        {
                            strFileContents = reader.ReadToEnd();
                            bGotFile = true;
                        }
                    }
                }
            }
            catch (WebException webException)
            {
                HttpWebResponse httpResponse = webException.Response as HttpWebResponse;
                if (httpResponse != null && httpResponse.StatusCode == HttpStatusCode.NotFound)
                {
                    m_LocalMessagesFilesNotFoundOrInvalid.Add(clientInfo.LocalMessagesFileRelativePath, true);
                }
                string strMsg = string.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_DOWNLOAD_LOCAL_MESSAGES_FILE_FAILED_WITH_EXCEPTION,
                    clientInfo.LocalMessagesFileRelativePath, webException.Message);
                TraceAndDiagnosticsHelper.LogMessage(strMsg, RNADiagSeverity.Warning);
            }
            catch (Exception exception)
            {
                string strMsg = string.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_DOWNLOAD_LOCAL_MESSAGES_FILE_FAILED_WITH_EXCEPTION,
                    clientInfo.LocalMessagesFileRelativePath, exception.Message);
                TraceAndDiagnosticsHelper.LogMessage(strMsg, RNADiagSeverity.Warning);
            }
            finally
            {
                // The loading mark is cleared and the tables filled inside one lock. A lookup
                // therefore sees the file either as loading or as loaded, never as neither.
                lock (m_SynchronizationObject)
                {
                    m_LocalMessagesFilesCurrentlyBeingLoaded.Remove(clientInfo.LocalMessagesFileRelativePath);

                    if (bGotFile)
                        PopulateTables(clientInfo.LocaleID, clientInfo.LocalMessagesFileRelativePath, strFileContents);
                }
            }
        }


        /// <summary>
        /// Takes the queue reference once under the lock, then handles requests one at a time until
        /// a Shutdown request arrives. Downloads only start here; their completion runs in
        /// DownloadLocalMessagesFileCompleted.
        /// </summary>
        private void OperationThreadProc()
        {
            bool bShutdown = false;

            OperationQueue<OperationInfo> operationQueue;
            lock (m_SynchronizationObject)
            {
                operationQueue = m_operationQueue;
            }

            do
            {
                OperationInfo info = operationQueue.GetNextOperation();

                switch (info.operationType)
                {
                    case OperationType.Shutdown:
                        bShutdown = true;
                        break;

                    case OperationType.LoadLocalMessages:
                        DownloadLocalMessagesFile(info.nLocaleId, info.strLocalMessagesFileRelativePath);
                        break;
                }
            } while (!bShutdown);
        }
    }
}
