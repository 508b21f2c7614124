/*
 * Caches string tables in three levels: locale id, then display path with parameters, then
 * DisplayStringIDTable. It answers the EMV_ calls from these tables. SetDisplayInformation only
 * stores a display's strings file text and the base URL. Nothing is built until
 * EMV_SubscribeImmediate finds no table for the request and loads one, which may first download a
 * parameters file. EMV_SubscribeDeferred and EMV_Update work only on a table already loaded and
 * report StringInformationNotFound otherwise. m_synchronizationObject guards the table tree, and
 * m_displayInformationSynchronizationObject guards the stored texts and URL. Where both are held,
 * the table lock is taken first. A timer ages the tree until Dispose.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using ObraTra.Util;

namespace ObraTra.Client.StringServer
{
    /// <summary>
    /// Keeps one DisplayStringIDTable per locale, display path and parameters, built from the
    /// strings file handed in by SetDisplayInformation, and evaluates its embedded variable
    /// strings. The tag values come from the live data pool through LDPoolUpdateManager.
    /// SetDisplayInformation runs on the caller's thread, the EMV_ calls on the proxy's worker
    /// thread.
    /// </summary>
    internal class StringService : IDisposable
    {
        /// <summary>
        /// Root of the table tree, keyed by locale id. Each DisplayPathTable below it is keyed by
        /// display path and parameters. The tree is read and changed only under
        /// m_synchronizationObject.
        /// </summary>
        private StringsLocaleIDTable m_StringsLocaleIDTable;
        /// <summary>
        /// Strings file text per display path, matched ignoring case. A later SetDisplayInformation
        /// for the same path replaces the text. The text is read only when a table is loaded, so a
        /// display that is already loaded keeps the text it was built from.
        /// </summary>
        private Dictionary<string, string> m_StringsFileContents;
        /// <summary>
        /// One base URL shared by every display. Each SetDisplayInformation call overwrites it, and
        /// any later load fetches its parameters file under the newest value.
        /// </summary>
        private string m_strBaseURLToFTVP;
        /// <summary>
        /// Guards the table tree and m_bDisposed.
        /// </summary>
        private object m_synchronizationObject = new object();
        /// <summary>
        /// Guards m_StringsFileContents and m_strBaseURLToFTVP only, so storing display information
        /// never waits for table work.
        /// </summary>
        private object m_displayInformationSynchronizationObject = new object();
        /// <summary>
        /// Dispose sets this under the table lock. A timer callback that is already running when
        /// the timer is disposed sees the flag and skips ageing the disposed tree.
        /// </summary>
        private bool m_bDisposed;
        // Ages out the tables of displays no longer asked for (ConfigurationSettings' keep-alive).
        private Timer m_ageingTimer;

        /// <summary>
        /// The host and virtual directory go into static members of LDPoolUpdateManager, so they
        /// apply to every user of that manager in the process.
        /// </summary>
        public StringService(string strObraTraServerComputersHostName, string strObraTraVirtualDirectoryName)
        {
            // The live data pool service is reached at {host}/{vdir}LDServer/Service.asmx.
            LDPoolUpdateManager.ObraTraServerComputersHostName = strObraTraServerComputersHostName;
            LDPoolUpdateManager.ObraTraVirtualDirectoryName = strObraTraVirtualDirectoryName;
            m_StringsLocaleIDTable = new StringsLocaleIDTable();
            m_StringsFileContents = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // The keep-alive span, read in seconds, serves as the due time, the period and the
            // callback state. With 300, the first ageing runs after five minutes and then every
            // five minutes, and each call passes 300 s to AgeTable.
            TimeSpan keepAlive = TimeSpan.FromSeconds(ConfigurationSettings.ReadKeepUnaccessedCacheEntriesAlive());
            m_ageingTimer = new Timer(AgeTables, keepAlive, keepAlive, keepAlive);
        }

        /// <summary>
        /// Runs on a thread-pool thread from the timer, so it takes the same lock as the EMV_ calls
        /// before it touches the tree.
        /// </summary>
        private void AgeTables(object keepAlive)
        {
            lock (m_synchronizationObject)
            {
                if (!m_bDisposed)
                    m_StringsLocaleIDTable.AgeTable((TimeSpan)keepAlive);
            }
        }

        /// <summary>
        /// Disposing the tables stops and removes their collections in the live data pool; the
        /// polling thread is stopped after them.
        /// </summary>
        public void Dispose()
        {
            lock (m_synchronizationObject)
            {
                // A second call returns here, without stopping the manager again.
                if (m_bDisposed)
                    return;

                // The timer is disposed first, so no new ageing tick starts while the tree is
                // being torn down.
                m_ageingTimer.Dispose();
                // Update runs with true, the value a newly published application passes, before
                // the tables are disposed.
                m_StringsLocaleIDTable.Update(true);
                m_StringsLocaleIDTable.Dispose();
                m_bDisposed = true;
            }

            // Runs after the lock is released. Because LDPoolUpdateManager is static, this stops
            // polling for the whole process, not only for this instance.
            LDPoolUpdateManager.Stop();
        }

        /// <summary>
        /// Loads the display's strings and activates its Immediate ones. A display already loaded
        /// for this locale and these parameters is kept as it is.
        /// </summary>
        public StringServiceStatusCode EMV_SubscribeImmediate(long nLocaleID, string strDisplayPath, string strParameters)
        {
            lock (m_synchronizationObject)
            {
                DisplayStringIDTable displayStringIDTable;
                // An existing table counts as loaded and the strings file is not reread, even if
                // SetDisplayInformation has replaced it since.
                if (GetDisplayStringIDTable(nLocaleID, strDisplayPath, strParameters, out displayStringIDTable))
                {
                    return StringServiceStatusCode.Success;
                }

                // The load runs under the lock, so two concurrent subscriptions for the same
                // display build only one table.
                return LoadDisplayStringIDTable(nLocaleID, strDisplayPath, strParameters);
            }
        }

        /// <summary>
        /// Activates Deferred strings of a loaded display. statusCodes always holds one code per
        /// requested id.
        /// </summary>
        public StringServiceStatusCode EMV_SubscribeDeferred(out DisplayStringIDStatusCode[] statusCodes, long nLocaleID, string strDisplayPath, string strParameters, DisplayStringID[] displayStringIDs)
        {
            lock (m_synchronizationObject)
            {
                DisplayStringIDTable displayStringIDTable;
                if (!GetDisplayStringIDTable(nLocaleID, strDisplayPath, strParameters, out displayStringIDTable))
                {
                    // Sized to the request, so every id gets its own code even when the display is
                    // missing. A null displayStringIDs throws here.
                    statusCodes = new DisplayStringIDStatusCode[displayStringIDs.Length];
                    for (int i = 0; i < statusCodes.Length; i++)
                    {
                        statusCodes[i] = DisplayStringIDStatusCode.DisplayStringIDNotFound;
                    }
                    return StringServiceStatusCode.StringInformationNotFound;
                }

                return displayStringIDTable.ActivateDeferredDisplayStringIDs(displayStringIDs, out statusCodes);
            }
        }

        /// <summary>
        /// Evaluates every activated string of a loaded display. A collection the live data pool
        /// could not define is defined again first, so the strings recover once the service
        /// answers.
        /// </summary>
        public StringServiceStatusCode EMV_Update(out DisplayStringIDResult[] values, long nLocaleID, string strDisplayPath, string strParameters, DateTime currentClientDateTime)
        {
            lock (m_synchronizationObject)
            {
                // values is left null when the display is not loaded.
                values = null;

                DisplayStringIDTable displayStringIDTable;
                if (!GetDisplayStringIDTable(nLocaleID, strDisplayPath, strParameters, out displayStringIDTable))
                {
                    return StringServiceStatusCode.StringInformationNotFound;
                }

                StringServiceStatusCode statusCode = displayStringIDTable.GetDataItemTableAccessStatus();
                // Only these two statuses trigger a retry. Any other access status goes straight
                // on to GetUpdates.
                if (statusCode == StringServiceStatusCode.LiveDataPoolDefineCollectionFailed ||
                    statusCode == StringServiceStatusCode.FailedToConnectToLiveDataPoolService)
                {
                    displayStringIDTable.NewAttemptToDefineCollection(strDisplayPath, strParameters);
                }

                return displayStringIDTable.GetUpdates(currentClientDateTime, out values);
            }
        }

        /// <summary>
        /// Passes the flag to the whole tree under the table lock, so it never overlaps a load or
        /// an EMV_ call.
        /// </summary>
        public void Update(bool bNewApplicationPublished)
        {
            lock (m_synchronizationObject)
            {
                m_StringsLocaleIDTable.Update(bNewApplicationPublished);
            }
        }

        /// <summary>
        /// Takes only the file lock, so it waits at most for a load's brief copy of the stored
        /// values, not for a download or a table build.
        /// </summary>
        public void SetDisplayInformation(string strDisplayPath, string strStringsFileContents, string strBaseURLToFTVP)
        {
            lock (m_displayInformationSynchronizationObject)
            {
                m_StringsFileContents[strDisplayPath] = strStringsFileContents;
                m_strBaseURLToFTVP = strBaseURLToFTVP;
            }
        }

        /// <summary>
        /// A static setting, set without a lock, that applies to the manager for the whole process.
        /// </summary>
        public void SetClientPollingRate(int nClientPollingRate)
        {
            LDPoolUpdateManager.ClientPollingRate = nClientPollingRate;
        }

        /// <summary>
        /// Like the polling rate, this timeout is held by the static manager for the whole process.
        /// </summary>
        public void SetWebRequestCommandTimeout(int nWebRequestCommandTimeout)
        {
            LDPoolUpdateManager.SetWebRequestCommandTimeout(nWebRequestCommandTimeout);
        }

        private bool GetDisplayStringIDTable(long nLocaleID, string strDisplayPath, string strParameters, out DisplayStringIDTable displayStringIDTable)
        {
            displayStringIDTable = null;
            DisplayPathTable displayPathTable;
            // Both levels must match. The && skips the path lookup when the locale has no table.
            return m_StringsLocaleIDTable.GetTableValue(nLocaleID, out displayPathTable) &&
                   displayPathTable.GetTableValue(strDisplayPath, strParameters, out displayStringIDTable);
        }

        /// <summary>
        /// Builds the table from the stored strings file and the parameters file, then activates
        /// its Immediate strings. Once loaded, the table is kept even when the live data pool
        /// fails, because its collection is already registered with LDPoolUpdateManager.
        /// </summary>
        private StringServiceStatusCode LoadDisplayStringIDTable(long nLocaleID, string strDisplayPath, string strParameters)
        {
            string strStringsFileContents;
            string strBaseURLToFTVP;
            // The text and URL are copied under the file lock, which is released before the
            // download, so the HTTP request does not hold up SetDisplayInformation.
            lock (m_displayInformationSynchronizationObject)
            {
                m_StringsFileContents.TryGetValue(strDisplayPath, out strStringsFileContents);
                strBaseURLToFTVP = m_strBaseURLToFTVP;
            }

            // TryGetValue leaves null when no SetDisplayInformation has named this path.
            if (strStringsFileContents == null)
            {
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_NO_STRINGS_FILE_AVAILABLE_FOR_SPECIFIED_DISPLAY_PATH, strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);
                return StringServiceStatusCode.StringsFileNotFound;
            }

            // A text of only whitespace counts as missing too. Both cases return
            // StringsFileNotFound but log different messages.
            if (strStringsFileContents.Trim().Length == 0)
            {
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_STRINGS_FILE_EMPTY_FOR_SPECIFIED_DISPLAY_PATH, strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);
                return StringServiceStatusCode.StringsFileNotFound;
            }

            string strParameterFileContents;
            // A failed download returns before any table exists, so nothing is stored and the next
            // EMV_SubscribeImmediate retries the whole load.
            StringServiceStatusCode statusCode = DownloadParametersFile(strDisplayPath, strParameters, strBaseURLToFTVP, out strParameterFileContents);
            if (statusCode != StringServiceStatusCode.Success)
            {
                return statusCode;
            }

            DisplayStringIDTable displayStringIDTable = new DisplayStringIDTable(strDisplayPath, strStringsFileContents, strParameterFileContents);
            Int64 nDefaultLocaleID;
            Int64 nLocaleIDLoaded;
            String strUpdateRate;
            statusCode = displayStringIDTable.LoadFromStringsFile(nLocaleID, strDisplayPath, strParameters, out nDefaultLocaleID, out nLocaleIDLoaded, out strUpdateRate);
            if (statusCode != StringServiceStatusCode.Success)
            {
                // The table is not in the tree yet, so it is disposed here, and nothing else would
                // release it.
                displayStringIDTable.Dispose();
                return statusCode;
            }

            // Its status becomes the return value, but the table is added below whatever that
            // status is.
            statusCode = displayStringIDTable.ActivateImmediateDisplayStringIDs(strDisplayPath, strParameters, strUpdateRate);

            DisplayPathTable displayPathTable;
            // The locale level is created the first time that locale is loaded.
            if (!m_StringsLocaleIDTable.GetTableValue(nLocaleID, out displayPathTable))
            {
                displayPathTable = new DisplayPathTable();
                m_StringsLocaleIDTable.Add(nLocaleID, displayPathTable);
            }
            // Stored under the requested locale id, even where LoadFromStringsFile reports a
            // different nLocaleIDLoaded.
            displayPathTable.Add(strDisplayPath, strParameters, displayStringIDTable);

            return statusCode;
        }

        /// <summary>
        /// Fetches {BaseURL}Raml/{area}/Parameters/{file}.par when the parameters are "/P file".
        /// Other parameters need no file and give null contents. A file the server does not have
        /// also gives null contents, so the parameters are left unsubstituted.
        /// </summary>
        private StringServiceStatusCode DownloadParametersFile(string strDisplayPath, string strParameters, string strBaseURLToFTVP, out string strParameterFileContents)
        {
            strParameterFileContents = null;
            // Null or empty parameters need no file.
            if (String.IsNullOrEmpty(strParameters))
            {
                return StringServiceStatusCode.Success;
            }

            // Tags take precedence over a file name, as in DisplayStringIDTable.ReadParameters.
            Match match = Regex.Match(strParameters.Trim(), Common.PARAMETER_PATTERN, RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);
            // A failed match gives an empty group value, so reading the group before testing
            // Success does not throw.
            string strFileName = match.Groups[Common.FILE_NAME_GROUP_NAME].Value.Trim();
            // No file is fetched when the pattern does not match, when tags are given, or when the
            // file name is blank.
            if (!match.Success || match.Groups[Common.TAGS_GROUP_NAME].Value.Trim().Length > 0 || strFileName.Length == 0)
            {
                return StringServiceStatusCode.Success;
            }

            StringBuilder builder = new StringBuilder(strBaseURLToFTVP);
            builder.Append(Common.RAML_FOLDER_NAME);
            builder.Append(Common.URL_PATH_SEPARATOR);
            // An index of 0, where the only separator leads the path, or of -1 leaves the area
            // empty. For example, display path A/B/Main with file X gives
            // {BaseURL}Raml/A/B/Parameters/X.par, and Main gives {BaseURL}Raml/Parameters/X.par.
            int nIndexOfLastSlash = strDisplayPath.LastIndexOf(Common.URL_PATH_SEPARATOR);
            // Trimming separators from both ends of the area keeps doubled separators out of the
            // URL.
            string strAreaPath = (nIndexOfLastSlash > 0) ? strDisplayPath.Substring(0, nIndexOfLastSlash).Trim(Common.URL_PATH_SEPARATOR) : String.Empty;
            if (strAreaPath.Length > 0)
            {
                builder.Append(strAreaPath);
                builder.Append(Common.URL_PATH_SEPARATOR);
            }
            builder.Append(Common.PARAMETER_FILES_FOLDER_NAME);
            builder.Append(Common.URL_PATH_SEPARATOR);
            builder.Append(strFileName);
            builder.Append(Common.PARAMETER_FILES_EXTENSION);

            try
            {
                // A malformed URL throws here and ends in the catch as ParametersFileCannotBeRead.
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(new Uri(builder.ToString()));
                // The request carries the cookies of ObraTraHelperClient.Cookies.
                request.CookieContainer = ObraTraHelperClient.Cookies;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    {
                        strParameterFileContents = reader.ReadToEnd();
                    }
                }
            }
            catch (Exception exception)
            {
                WebException webException = exception as WebException;
                HttpWebResponse httpResponse = (webException != null) ? webException.Response as HttpWebResponse : null;
                // Only an HTTP 404 is tolerated. It logs a warning and returns Success with null
                // contents.
                if (httpResponse != null && httpResponse.StatusCode == HttpStatusCode.NotFound)
                {
                    TraceAndDiagnosticsHelper.LogMessage(ResourceStrings.IDS_FAILED_TO_DOWNLOAD_PARAMETERS_FILE, RNADiagSeverity.Warning);
                    return StringServiceStatusCode.Success;
                }

                // Any other failure, including a timeout or another HTTP status, stops the load,
                // so no table is stored for this request.
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_DOWNLOAD_PARAMETER_FILE_FAILED_WITH_EXCEPTION, exception.Message);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);
                return StringServiceStatusCode.ParametersFileCannotBeRead;
            }

            return StringServiceStatusCode.Success;
        }
    }
}
