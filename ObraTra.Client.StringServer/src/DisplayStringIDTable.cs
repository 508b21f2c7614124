using System;
using System.Xml.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.IO;
using System.Text.RegularExpressions;
using System.Linq;
using System.IO.IsolatedStorage;
using ObraTra.Util;

namespace ObraTra.Client.StringServer
{
    /// <summary>
    /// Class that implements the display string id lookup table.  Each 
    /// String ID is uniquely defined by the object name, property name and
    /// state number (if it applies).
    /// 
    /// This implementation assumes that there aren't thousands of display
    /// string ids that will be looked up.  The implementation is isolated
    /// in this class, so it can be easily upgraded to use a speedy lookup
    /// implementation if it turns out that thousands of string ids may
    /// actually be needed.
    /// </summary>
    internal class DisplayStringIDTable : IDisposable
    {
        /// <summary>
        /// Names and fixed values used to build the connection document that is handed to the pool
        /// update manager.
        /// </summary>
        private class ConnectionFileStrings
        {
            /// <summary>
            /// Element and attribute names here are combined with the XMLNS_ATTRIBUTE_VALUE
            /// namespace in CreateConnectionFile, so every element built from them is in that
            /// namespace.
            /// </summary>
            public const string CONNECTIONS_ELEMENT_NAME               = "connections";
            public const string XMLNS_ATTRIBUTE_NAME                   = "xmlns";
            public const string XMLNS_ATTRIBUTE_VALUE                  = "http://schemas.factorytalk.net/livedata/2007/pool";
            public const string VERSION_ATTRIBUTE_NAME                 = "version";
            public const string VERSION_ATTRIBUTE_VALUE                = "1.0";
            public const string READ_ELEMENT_NAME                      = "read";
            public const string CONTEXT_ATTRIBUTE_NAME                 = "context";   // Use area.
            public const string RATE_ATTRIBUTE_NAME                    = "rate";
            /// <summary>
            /// CreateConnectionFile always writes this rate on the read element. The strUpdateRate
            /// it receives does not change it.
            /// </summary>
            public const string RATE_VALUE                             = "PT1.0S";
            public const string OBJECT_ELEMENT_NAME                    = "object";
            public const string CONNECTION_ELEMENT_NAME                = "connection";
            public const string ID_ATTRIBUTE_NAME                      = "id";
        }

        /// <summary>
        /// Indicates the types of evaluation modes a display string id can have.
        /// </summary>
        public enum EvaluationMode
        {
            /// <summary>
            /// Immediate entries are active from Add onward. Deferred entries stay inactive until
            /// ActivateDeferredDisplayStringIDs marks them.
            /// </summary>
            Immediate = 0,
            Deferred
        }

        /// <summary>
        /// This class manages information about a display string id.
        /// </summary>
        class DisplayStringIDInformation
        {
            /// <summary>
            /// Per-entry state kept in m_Table. bActivated decides whether GetUpdates includes the
            /// entry.
            /// </summary>
            public EvaluationMode        evaluationMode;
            public Boolean               bActivated;
            public DisplayStringID       displayStringID;
            /// <summary>
            /// Can be null when every EVToken element produced no token; see GetEVTokenList.
            /// </summary>
            public List<EVToken>         evTokenList;
        }

        /// <summary>
        /// Stored but not read anywhere in this class. Methods take the display path as a parameter
        /// instead.
        /// </summary>
        private String m_strDisplayPath;
        /// <summary>
        /// Parsed by LoadStringsFileIntoXMLDocument each time LoadFromStringsFile runs.
        /// </summary>
        private String m_strStringsFileContents;
        /// <summary>
        /// Empty or null means no .par file was found. ReadTagParameterFile then adds no parameters
        /// and still succeeds.
        /// </summary>
        private String m_strParameterFileContents;
        /// <summary>
        /// Set from a hash of the connection document. It is the key used with LDPoolUpdateManager
        /// and is released in Dispose.
        /// </summary>
        private String m_strCollectionName;
        /// <summary>
        /// Null until the first parameterized token needs it. It is built once and reused for every
        /// token until Clear.
        /// </summary>
        private Dictionary<int, String> m_ParameterTable;
        /// <summary>
        /// Keys come from FormatTableKey and compare case-insensitively, so "Pump|Text" and
        /// "PUMP|text" are the same entry.
        /// </summary>
        private Dictionary<String, DisplayStringIDInformation> m_Table;
        private DataItemTable m_DataItemTable;
        private String m_strADsPathToArea;
        private XDocument m_connectionFileDocument;
        /// <summary>
        /// Not read anywhere in this class.
        /// </summary>
        private const String STRING_SERVICE_TEMPORARY_CONNECTION_FOLDER_NAME = "FTVP_STRN";
        private DateTime m_LastAccessedTime;
        private bool m_bDisposed;
        /// <summary>
        /// Passed by ref to AddDataItemsToCollection, which may update it.
        /// </summary>
        private bool m_bCollectionDefined;

        /// <summary>
        /// Initializes an instance of the string id table.
        /// </summary>
        /// <param name="strDisplayPath">
        /// The path to the display.  The path is assumed to be relative 
        /// to the Ramls directory (which is the parent directory of the
        /// directory containing the XAP file).
        /// </param>
        /// <param name="strStringsFileContents">
        /// the contents of the display's strings file.
        /// </param>
        /// <param name="strParameterFileContents">
        /// The contents of the display's param file.  
        /// </param>
        public DisplayStringIDTable(String strDisplayPath, String strStringsFileContents, String strParameterFileContents)
        {
            m_strDisplayPath = strDisplayPath;
            m_strStringsFileContents = strStringsFileContents;
            m_strParameterFileContents = strParameterFileContents;
            // OrdinalIgnoreCase keeps lookups in Add, Remove and ActivateDeferredDisplayStringIDs
            // insensitive to case and independent of culture.
            m_Table = new Dictionary<String, DisplayStringIDInformation>(StringComparer.OrdinalIgnoreCase);
            m_DataItemTable = new DataItemTable();
            // Starts the idle clock at creation, so a table that is never used still has a valid
            // LastAccessedTime.
            ResetLastAccessedTime();
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~DisplayStringIDTable()
        {
            // The finalizer path touches no managed members. The collection is released only
            // through Dispose().
            Dispose(false);
        }

        /// <summary>
        /// Implements the Dispose pattern.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // The finalizer would only repeat work that Dispose(true) already did.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Implements the Dispose pattern.
        /// </summary>
        /// <param name="bDisposing">
        /// true if this method is called by Dispose or false if called by the destructor.
        /// </param>
        protected virtual void Dispose(bool bDisposing)
        {
            // The flag makes a second Dispose call do nothing.
            if (!m_bDisposed)
            {
                if (bDisposing)
                {
                    // Managed objects.

                    // Tell the Update Manager to stop updating the collection.
                    if (!String.IsNullOrEmpty(m_strCollectionName))
                    {
                        LDPoolUpdateManager.RemoveCollection(m_strCollectionName);
                        m_strCollectionName = null;
                    }

                    // Handle any EVToken's that are IDisposable.  Most are not.
                    foreach (KeyValuePair<String, DisplayStringIDInformation> kvp in m_Table)
                    {
                        // Every EVToken is cast to IDisposable without a check. Any EVToken type
                        // stored here must implement IDisposable, or the cast throws
                        // InvalidCastException.
                        foreach (EVToken evToken in kvp.Value.evTokenList)
                        {
                            ((IDisposable)evToken).Dispose();
                        }
                    }

                    if (m_Table != null)
                    {
                        m_Table.Clear();
                    }

                    // Dropping the document prevents a later activation from reusing a stale
                    // connection description.
                    m_connectionFileDocument = null;

                    if (m_DataItemTable != null)
                    {
                        m_DataItemTable.Dispose();
                    }
                }
    
                // Set even when bDisposing is false, so a later explicit Dispose does nothing.
                m_bDisposed = true;
            }
        }

        /// <summary>
        /// Adds a display string id to the table along with the value for the
        /// display string id.
        /// </summary>
        /// <param name="displayStringID">
        /// The display string id to be added.
        /// </param>
        /// <param name="evaluationMode">
        /// Indicates if the embedded variable string should be evaluated immediately
        /// or deferred.
        /// </param>
        /// <param name="listOfEVTokens">
        /// The embedded variable string's evalution information.  The info
        /// is an array of EVToken objects which contain all the information
        /// needed to evaluate the embedded variable string for this display 
        /// string id.
        /// </param>
        public void Add(DisplayStringID displayStringID, EvaluationMode evaluationMode, List<EVToken> listOfEVTokens)
        {
            ResetLastAccessedTime();

            // Make sure it wasn't already in the table.  If it was, the old entry is removed.
            Remove(displayStringID);

            DisplayStringIDInformation displayStringIDInformation = new DisplayStringIDInformation();
            displayStringIDInformation.displayStringID = displayStringID;
            displayStringIDInformation.evaluationMode = evaluationMode;
            displayStringIDInformation.evTokenList = listOfEVTokens;

            // If this display string id should be evaluated immediately, then we set 
            // its activation flag.  Otherwise the activation flag isn't set until 
            // someone sends a LOADSTRING for the display string id.
            if (evaluationMode == EvaluationMode.Immediate)
            {
                displayStringIDInformation.bActivated = true;
            }
            else
            {
                displayStringIDInformation.bActivated = false;
            }

            // This cannot collide, because the Remove call above cleared any existing entry with
            // the same key.
            m_Table.Add(FormatTableKey(displayStringID), displayStringIDInformation);
        }

        /// <summary>
        /// Removes a display string id from the table if it is found in the
        /// table.  Otherwise, it ignores the request to remove the id.
        /// </summary>
        /// <param name="displayStringID">
        /// The object and property strings that defined the id into the table.
        /// </param>
        public void Remove(DisplayStringID displayStringID)
        {
            ResetLastAccessedTime();

            String strKey = FormatTableKey(displayStringID);
            // A missing key is ignored, so Remove is safe to call for any id.
            if (m_Table.ContainsKey(strKey))
            {
                m_Table.Remove(strKey);
            }
        }

        /// <summary>
        /// Gets the EVToken list (the information needed to evaluate the embedded 
        /// variable string) for the specified DisplayStringID.
        /// </summary>
        /// <param name="displayStringID">
        /// The string id for which to get the corresponding EVToken list (the
        /// embedded variable string evaluation information).
        /// </param>
        /// <param name="evaluationMode">
        /// Indicates if the embedded variable string should be evaluated immediately
        /// or deferred.
        /// </param>
        /// <param name="listOfEVTokens">
        /// The embedded variable string's evalution information.  The info
        /// is an array of EVToken objects which contain all the information
        /// needed to evaluate the embedded variable string for the specified string id.
        /// </param>
        /// <returns>
        /// True if the value is found; otherwise, false.
        /// </returns>
        public bool GetTableValue(DisplayStringID displayStringID, out EvaluationMode? evaluationMode, out List<EVToken> listOfEVTokens)
        {
            ResetLastAccessedTime();

            DisplayStringIDInformation displayStringIDInformation;
            // On a miss, both outputs are null and the result is false. Callers must check the
            // result before using the list.
            if (!m_Table.TryGetValue(FormatTableKey(displayStringID), out displayStringIDInformation))
            {
                evaluationMode = null;
                listOfEVTokens = null;
                return false;
            }

            evaluationMode = displayStringIDInformation.evaluationMode;
            listOfEVTokens = displayStringIDInformation.evTokenList;
            return true;
        }

        /// <summary>
        /// Gets the date/time this table last accessed the string id table.
        /// </summary>
        public DateTime LastAccessedTime
        {
            get {  return m_LastAccessedTime;  }
        }

        /// <summary>
        /// Resets the date/time indicating the last time this table was
        /// accessed.  This time is only updated when this instance of this
        /// table was accessed by a request.
        /// </summary>
        protected void ResetLastAccessedTime()
        {
            // Local time is used. Comparisons against this value must also use local time.
            m_LastAccessedTime = DateTime.Now;
        }

        /// <summary>
        /// Finds all the display string ids and their evaluation mode and initializes
        /// this instance of a string id table with all the display string id information.
        /// </summary>
        /// <param name="nLocaleID">
        /// The id of the locale whose strings are to be loaded.
        /// </param>
        /// <param name="strDisplayPath">
        /// The path of the display (for error reporting).
        /// </param>
        /// <param name="strParameters">
        /// The parameters (for error reporting and in conjunction with the .par file).
        /// </param>
        /// <param name="nDefaultLocaleID">
        /// Outputs the default locale id for this display's embedded variable strings
        /// </param>
        /// <param name="nLocaleIDLoaded">
        /// Outputs the id of the locale that was loaded.
        /// </param>
        /// <param name="strUpdateRate">
        /// Outputs the update rate for this display's embedded variable string's
        /// tag names.
        /// </param>
        /// <returns>
        /// Returns Success if everything is ok or a status code representing why
        /// the string id table could not be loaded.
        /// </returns>
        public StringServiceStatusCode LoadFromStringsFile(Int64 nLocaleID, String strDisplayPath, String strParameters, out Int64 nDefaultLocaleID, out Int64 nLocaleIDLoaded, out String strUpdateRate)
        {
            // Initialize outputs in case of failure.
            nDefaultLocaleID = 0;
            // These defaults are what the caller gets back when any step fails.
            nLocaleIDLoaded = 0;
            // Same default as in GetADsPathToAreaAndDefaultLocaleID. It is replaced only when the
            // strings file has a rate attribute.
            strUpdateRate = "PT1.0S";

            ResetLastAccessedTime();

            // Load the display path's strings file and parse it into an XML Document.
            XDocument stringsFileDocument;
            // Parse first and clear afterwards, so a strings file that cannot be parsed leaves the
            // previous table untouched.
            StringServiceStatusCode statusCode = LoadStringsFileIntoXMLDocument(strDisplayPath, out stringsFileDocument);
            if (statusCode != StringServiceStatusCode.Success)
            {
  	            return statusCode;
            }

            // Initialize table.  NOTE: Our implementation assumes there aren't thousands of
            // these IDs.  But if that needs to change, we can use a fast lookup implementation.
            // So, our methods that use this list can be encapsulated so we can replace this
            // implementation with a fast lookup implementation, if needed.
            Clear();

            // Get the strings and locale information from the XML Document strings file.
            statusCode = GetADsPathToAreaAndDefaultLocaleID(stringsFileDocument, strDisplayPath, out m_strADsPathToArea, out nDefaultLocaleID, out strUpdateRate);
            if (statusCode != StringServiceStatusCode.Success)
            {
                return statusCode;
            }

            // Find the requested locale in the strings file.
            nLocaleIDLoaded = nLocaleID;
            // The cast requires every Locale element to have an integer id attribute. A missing id
            // makes the cast fail.
            IEnumerable<XElement> localeElements = stringsFileDocument.Descendants("Locale").Where(element => (int)element.Attribute("id") == nLocaleID);
            // When no Locale has the requested id, the default locale is loaded instead. If that
            // is also missing, the locale is reported as not found.
            XElement localeElement = localeElements.FirstOrDefault<XElement>();
            if (localeElement == null)
            {
                Int64 nDefaultLocaleIDToLoad = nDefaultLocaleID;
                localeElement = stringsFileDocument.Descendants("Locale").Where(element => (int)element.Attribute("id") == nDefaultLocaleIDToLoad).FirstOrDefault<XElement>();
                if (localeElement == null)
                {
                    nLocaleIDLoaded = 0;
                    return StringServiceStatusCode.LocaleIDNotFoundInStringsFile;
                }
                nLocaleIDLoaded = nDefaultLocaleIDToLoad;
            }

            // Iterate thru locale's children processing all children that are Strings elements.
            foreach (XNode child in localeElement.Nodes())
            {
                // Each child node is cast to XElement. For a text or comment node this gives null,
                // and the null is passed on as stringElement.
                XElement stringElement = child as XElement;
                // The first entry that fails stops the loop. Entries added before it stay in the
                // table.
                statusCode = AddStringElementToDisplayStringIDTable(stringElement, strDisplayPath, strParameters);
                if (statusCode != StringServiceStatusCode.Success)
                {
                    return statusCode;
                }
            }
            return StringServiceStatusCode.Success;
        }

        /// <summary>
        /// As needed, computes, formats and returns the current display string id values
        /// embedded variable strings values based on any development server updates. 
        /// </summary>
        /// <param name="currentClientDateTime">
        /// The current client date and time.
        /// </param>
        /// <param name="values">
        /// Outputs the display string results.
        /// </param>
        /// <returns>
        /// Returns Success if everything is ok or a status code representing why
        /// the method failed.
        /// </returns>
        public StringServiceStatusCode GetUpdates(DateTime currentClientDateTime, out DisplayStringIDResult[] values)
        {
            ResetLastAccessedTime();

            // Was there an error reading the list of constant data item values we are using?
            StringServiceStatusCode statusCode = m_DataItemTable.StatusOfLastUpdateAttempForThisTable;
            if (statusCode != StringServiceStatusCode.Success)
            {
                values = null;
                return statusCode;
            }

            // Get the activation count.  If zero, just return.
            int nCount = GetCurrentActivationCount();
            if (nCount == 0)
            {
                values = null;
                return StringServiceStatusCode.Success;
            }

            // Get storage.
            values = new DisplayStringIDResult[nCount];

            // Iterate thru the table (assuming we won't have thousands of display string ids.
            // Note: if this assumption needs to be changed, we can use a fast lookup
            // implementation).
            int nCurrentlyActivatedIndex = 0;
            // Results come out in dictionary enumeration order, not in strings-file order. Callers
            // match results by displayStringID.
            foreach (KeyValuePair<String, DisplayStringIDInformation> kvp in m_Table)
            {
                // If an id is currently activated, then we will evaluate the display 
                // string id's embedded variable string and add it to the return array.
                if (kvp.Value.bActivated)
                {
                    values[nCurrentlyActivatedIndex].displayStringID = kvp.Value.displayStringID;

                    // An activated entry whose evTokenList is null throws here.
                    int nTokenCount = kvp.Value.evTokenList.Count;
                    values[nCurrentlyActivatedIndex].strEmbeddedVariableStringValues = new String[nTokenCount];
                    values[nCurrentlyActivatedIndex].statusCodes = new DisplayStringIDStatusCode[nTokenCount];
                    values[nCurrentlyActivatedIndex].opcQualityValues = new Int16[nTokenCount];

                    int nTokenIndex = 0;
                    Int16? nOpcQualityValue;
                    foreach (EVToken embeddedVariableStringToken in kvp.Value.evTokenList)
                    {
                        // Evaluate fills the value and the quality output directly in the result
                        // arrays. The status returned by each token is kept per token.
                        values[nCurrentlyActivatedIndex].statusCodes[nTokenIndex] = embeddedVariableStringToken.Evaluate(currentClientDateTime, out values[nCurrentlyActivatedIndex].strEmbeddedVariableStringValues[nTokenIndex], out nOpcQualityValue);
                        if (nOpcQualityValue.HasValue)
                        {
                            values[nCurrentlyActivatedIndex].opcQualityValues[nTokenIndex] = nOpcQualityValue.Value;
                        }
                        else
                        {
                            // Good OPC quality when the token provides no quality.
                            values[nCurrentlyActivatedIndex].opcQualityValues[nTokenIndex] = (short)OPCQuality.Good;
                        }

                        // nTokenIndex moves in step with the token list, so index k in the three
                        // arrays always refers to token k.
                        nTokenIndex++;
                    }

                    nCurrentlyActivatedIndex++;
                }
            }
            return StringServiceStatusCode.Success;
        }

        /// <summary>
        /// Gets the status code indicating if there is a problem accessing the data
        /// items needed to as part of evaluating the embedded variable string
        /// of one of this table's current activated display string ids.
        /// </summary>
        /// <returns>
        /// Returns the status code for accessing the embedded variable string values.
        /// </returns>
        public StringServiceStatusCode GetDataItemTableAccessStatus()
        {
            // Same status that GetUpdates checks first. It can be read without producing values.
            return m_DataItemTable.StatusOfLastUpdateAttempForThisTable;
        }

        /// <summary>
        /// Activates all display string ids in this table where the client call
        /// provided the immediate keyword.
        /// </summary>
        /// <param name="strDisplayPath">
        /// The path to the display whose embedded variable strings are to be
        /// activated. NOTE: this method gets called after a display path
        /// is initialized and the embedded variable strings for that display path 
        /// are to be automatically provided to the client (who may listen for 
        /// those updates).
        /// </param>
        /// <param name="strParameters">
        /// If needed, provides information about parameter substitutions for the
        /// tag names used to evaluate the embedded variable strings.
        /// </param>
        /// <param name="strUpdateRate">
        /// The update rate to use for the data items being updated.
        /// </param>
        /// <returns>
        /// Returns a status code indicating if everything was ok or why the
        /// activation failed.
        /// </returns>
        public StringServiceStatusCode ActivateImmediateDisplayStringIDs(String strDisplayPath, String strParameters, String strUpdateRate)
        {
            ResetLastAccessedTime();

            // Create the connection file.
            StringServiceStatusCode statusCode = CreateConnectionFile(strDisplayPath, strParameters, strUpdateRate, out m_connectionFileDocument);
            if (statusCode != StringServiceStatusCode.Success)
            {
                return statusCode;
            }

            // Use the connection file's contents to get a unique
            // update collection name.
            SetCollectionNameFromContent(m_connectionFileDocument.ToString());

            // Tell the pool update manager that this instance of a DisplayStringIDTable
            // provided a connection file that can be used to get update collection.  Also,
            // any method used to get updates for in this instance of a DisplayStringIDTable 
            // will use the same collection of data items. 
            // NOTE: we also preload the data item table with computed values for each
            // data item.  Normally by preloading with constant values for each data item, 
            // we won't spike the server with a read request for each data item being used in 
            // this display.
            statusCode = LDPoolUpdateManager.AddCollection(strDisplayPath, m_strCollectionName, m_connectionFileDocument, m_DataItemTable);
            if (statusCode != StringServiceStatusCode.Success)
            {
                return statusCode;
            }

            return StringServiceStatusCode.Success;
        }

        /// <summary>
        /// Uses the collection name and document stored by ActivateImmediateDisplayStringIDs, which
        /// must have run first.
        /// </summary>
        public StringServiceStatusCode NewAttemptToDefineCollection(String strDisplayPath, String strParameters)
        {
            // This passes the stored values again and leaves m_strCollectionName unchanged.
            return LDPoolUpdateManager.DefineCollection(strDisplayPath, strParameters, m_strCollectionName, m_connectionFileDocument, m_DataItemTable);
        }

        /// <summary>
        /// Activates the specified deferred display string ids in this table.
        /// </summary>
        /// <param name="displayStringIDs">
        /// List of loadstring ids to be added to the table's active
        /// display string id values.
        /// </param>
        /// <param name="statusCodes">
        /// Gets an array of statusCodes where each entry corresponds to the display
        /// string in the displayStringIDs array.  The entries indicate if the display
        /// string ids were loaded successfully.
        /// </param>
        /// <returns>
        /// Returns a general failure if something unexpected happens (and no
        /// display string id was updated).  Otherwise the method returns success
        /// and the statusCodes indicates which display string ids were actually
        /// loaded.
        /// </returns>
        public StringServiceStatusCode ActivateDeferredDisplayStringIDs(DisplayStringID[] displayStringIDs, out DisplayStringIDStatusCode[] statusCodes)
        {
            ResetLastAccessedTime();
              
            // One status per requested id, in request order, even when ids repeat.
            statusCodes = new DisplayStringIDStatusCode[displayStringIDs.Length];

            // Iterate thru all the requested DisplayStringIDs and mark them as being activated
            // (if they exist in the table).
            int i = 0;
            foreach (DisplayStringID displayStringID in displayStringIDs)
            {
                DisplayStringIDInformation displayStringIDInformation;
                if (!m_Table.TryGetValue(FormatTableKey(displayStringID), out displayStringIDInformation))
                {
                    statusCodes[i] = DisplayStringIDStatusCode.DisplayStringIDNotFound;
                }
                else if (displayStringIDInformation.evaluationMode == EvaluationMode.Immediate)
                {
                    statusCodes[i] = DisplayStringIDStatusCode.Success;
                }
                else if (displayStringIDInformation.bActivated)
                {
                    statusCodes[i] = DisplayStringIDStatusCode.Success;
                }
                else
                {
                    // Mark the display string id as being activated.
                    displayStringIDInformation.bActivated = true;

                    // Get the tags that need to be added now.
                    Dictionary<String, Boolean> htTags = new Dictionary<String, Boolean>();
                    foreach (EVToken embeddedVariableStringtoken in displayStringIDInformation.evTokenList)
                    {
                        if (embeddedVariableStringtoken.ContainsTag)
                        {
                            htTags[embeddedVariableStringtoken.TagName] = true;
                        }
                    }

                    // If there are any tags to add, then get the names of the tags and send them 
                    // along with the connection file to add the tags to the collection being 
                    // updated by the pool update manager.
                    if (htTags.Count > 0)
                    {
                        String[] tagNames = new String[htTags.Count];
                        int nTagNameIndex = 0;
                        foreach (String strTagName in htTags.Keys)
                        {
                            tagNames[nTagNameIndex++] = strTagName;
                        }

                        // The name is recomputed from the current document each time.
                        // m_connectionFileDocument must not be null, so
                        // ActivateImmediateDisplayStringIDs must already have run.
                        SetCollectionNameFromContent(m_connectionFileDocument.ToString());
                        if (LDPoolUpdateManager.AddDataItemsToCollection(m_strCollectionName, m_connectionFileDocument, tagNames, ref m_bCollectionDefined) == StringServiceStatusCode.Success)
                        {
                            statusCodes[i] = DisplayStringIDStatusCode.Success;
                        }
                        else
                        {
                            statusCodes[i] = DisplayStringIDStatusCode.FailedToAddTagsToCollection;
                        }
                    }
                }

                ++i;
            }

            return StringServiceStatusCode.Success;
        }

        /// <summary>
        /// Examines the display string id components (object name, property name, state value if
        /// the property is multi-state) to compute the unique string needed as the key for the hashtable.
        /// </summary>
        /// <param name="displayStringID">
        /// The display string id used to create the string key for the multi-value hashtable.
        /// </param>
        /// <returns>
        /// String that is used as the key into the hashtable.
        /// </returns>
        private String FormatTableKey(DisplayStringID displayStringID)
        {
            // Examples: a multi-state id "Pump1", "Text", state 3 gives "Pump1|Text|3". A
            // single-state id gives "Pump1|Text".
            StringBuilder stb = new StringBuilder(displayStringID.strObjectName);
            stb.Append('|');
            stb.Append(displayStringID.strPropertyName);
            // Without the state suffix, all states of one property would share a single key.
            if (displayStringID.bIsMultiState)
            {
                stb.Append('|');
                stb.Append(displayStringID.nState);
            }
            return stb.ToString();
        }

        /// <summary>
        /// Get the number currently activated display string ids in this display information instance.
        /// </summary>
        /// <returns>
        /// Returns the number of currently activated display string ids.
        /// </returns>
        private int GetCurrentActivationCount()
        {
            // Counts the entries that GetUpdates will output. It must use the same bActivated
            // test.
            int nActivatedCount = 0;
            foreach (KeyValuePair<String, DisplayStringIDInformation> kvp in m_Table)
            {
                if (kvp.Value.bActivated)
                {
                    nActivatedCount++;
                }
            }
            return nActivatedCount;
        }

        private void SetCollectionNameFromGuid()
        {
            // Dashes are replaced with underscores, so the name has the same separator style as
            // the content-hash form.
            m_strCollectionName = System.Guid.NewGuid().ToString().Replace('-', '_');
        }

        /// <summary>
        /// Builds a name from several hashes of the content. Identical content always maps to the
        /// same collection in the same process.
        /// </summary>
        private void SetCollectionNameFromContent(String content)
        {
            if (String.IsNullOrEmpty(content))
            {
                SetCollectionNameFromGuid();
                return;
            }

            int [] content_hashingParts = new int [6];
            // Part 0 is the full hash, printed as 8 hex digits. A negative hash prints as its
            // two's-complement form, for example -1 becomes ffffffff.
            int hashOfSubstring = content.GetHashCode();
            content_hashingParts[0] = hashOfSubstring;

            // For a one-character string, parts 1 to 4 reuse the full hash because no shorter
            // substring is taken.
            if (content.Length > 1)
            {
                hashOfSubstring = content.Substring(1).GetHashCode();
            }
            // Parts 1 and 2 split one 32-bit hash into its high and low 16 bits. For hash
            // 0x12345678 they are 1234 and 5678.
            content_hashingParts[1] = (hashOfSubstring >> 16) & 0xFFFF;
            content_hashingParts[2] = hashOfSubstring & 0xFFFF;

            if (content.Length > 1)
            {
                hashOfSubstring = content.Substring(0, content.Length-1).GetHashCode();
            }
            content_hashingParts[3] = (hashOfSubstring >> 16) & 0xFFFF;
            content_hashingParts[4] = hashOfSubstring & 0xFFFF;

            // For content of two characters or fewer, part 5 reuses the previous hash.
            if (content.Length > 2)
            {
                hashOfSubstring = content.Substring(2).GetHashCode();
            }
            content_hashingParts[5] = hashOfSubstring;

            // The result is 8-4-4-4 hex digits, then 4 and 8 hex digits joined without a
            // separator: 36 characters using only hex digits and underscores.
            m_strCollectionName = String.Format("{0:x8}_{1:x4}_{2:x4}_{3:x4}_{4:x4}{5:x8}",
                                                 content_hashingParts[0],
                                                 content_hashingParts[1],
                                                 content_hashingParts[2],
                                                 content_hashingParts[3],
                                                 content_hashingParts[4],
                                                 content_hashingParts[5]);
        }


        /// <summary>
        /// Given a String element, extracts the embedded variable string's eval tokens
        /// from its corresponding StringTokens element.
        /// </summary>
        /// <param name="stringElement">
        /// The string element whose list of embedded variable string evaluation tokens are to
        /// be returned to the caller.
        /// </param>
        /// <returns>
        /// Returns the list of embedded variable string evaluation tokens if there are any.  NULL 
        /// if there are none.
        /// </returns>
        private IEnumerable<XElement> GetEVTokenElementsInStringsToken(XElement stringElement)
        {
            // Searches all descendants, so a StringTokens element at any depth counts. Only the
            // first one is used.
            IEnumerable<XElement> stringTokenElements = stringElement.Descendants("StringTokens");
            if (stringTokenElements.Count<XElement>() == 0)
            {
                return null;
            }

            XElement stringTokenElement = stringTokenElements.First<XElement>();
            // First() never returns null here, because the empty case has already returned.
            if (stringTokenElement == null)
            {
                return null;
            }

            // EVToken elements are collected from any depth under StringTokens, in document order.
            return stringTokenElement.Descendants("EVToken");
        }

        /// <summary>
        /// Given an XML element containing the <Strings> XML tag, adds the 
        /// display string id and the evalutation mode to the display
        /// string id table.  NOTE: For any embedded variable strings that have
        /// "immediate" evaluation, the entry will be automatically activated
        /// so the system will constantly do automatic posting for that variable
        /// string.
        /// </summary>
        /// <param name="stringElement">
        /// The XML element that contains the definition of the display string id
        /// and the eval tokens for evaluating the corresponding embedded variable 
        /// string value.
        /// </param>
        /// <param name="strDisplayPath">
        /// The path to the display (for error reporting).
        /// </param>
        /// <param name="strParameters">
        /// Parameters from the display (for error reporting and in conjunction with
        /// the .par file).
        /// </param>
        /// <returns>
        /// Returns the success status code if everything was loaded okay.  Otherwise,
        /// the method returns a status code indicating what went wrong.
        /// </returns>
        private StringServiceStatusCode AddStringElementToDisplayStringIDTable(XElement stringElement,
                                                                               String strDisplayPath,
                                                                               String strParameters)
        {
            // If there are no EV tokens for the display string id, then we don't need to add it
            // to this display string id table because there will never be any embedded
            // variable string values to returned.

            IEnumerable<XElement> evTokenElements = GetEVTokenElementsInStringsToken(stringElement);
            // Strings with no tokens are skipped and count as a success. They never get a table
            // entry.
            if (evTokenElements == null || evTokenElements.Count<XElement>() == 0)
            {
                return StringServiceStatusCode.Success;
            }

            // Get the display string id of the display string being added to this table.
            DisplayStringID? displayStringID;
            // Order matters: id, then mode, then tokens. An error in any of them stops the whole
            // strings-file load.
            StringServiceStatusCode statusCode = GetDisplayStringIDFromStringElement(stringElement, strDisplayPath, out displayStringID);
            if (statusCode != StringServiceStatusCode.Success)
            {
                return statusCode;
            }

            // Get the evaluation mode to initialize the entry.
            EvaluationMode? evaluationMode;
            statusCode = GetEvaluationMode(stringElement, strDisplayPath, out evaluationMode);
            if (statusCode != StringServiceStatusCode.Success)
            {
                return statusCode;
            }

            // Create the list of eval tokens that will be evaluated when someone request
            // the displaystringid's embedded variable string to be evaluated.
            List<EVToken> evTokenList;
            statusCode = GetEVTokenList(evTokenElements, strDisplayPath, strParameters, out evTokenList);
            if (statusCode != StringServiceStatusCode.Success)
            {
                return statusCode;
            } 

            // Add the display string id with its embedded variable string eval information
            // to this display string id table.
            Add(displayStringID.Value, evaluationMode.Value, evTokenList);

            return StringServiceStatusCode.Success;
        }

        /// <summary>
        /// Given an XML element containing the <Strings> XML tag, gets
        /// the evaluation mode in the element and returns it to the caller.
        /// </summary>
        /// <param name="stringElement">
        /// The XML element that has the evaluation attribute.
        /// </param>
        /// <param name="strDisplayPath">
        /// The path to the display (for error reporting).
        /// </param>       
        /// <returns>
        /// The evaluation mode will be set to Immediate or Deferred.  Otherwise,
        /// the evaluationMode will be set to null.
        /// </returns>
        private StringServiceStatusCode GetEvaluationMode(XElement       stringElement,
                                                          String         strDisplayPath,
                                                          out EvaluationMode? evaluationMode)
        {
            evaluationMode = null;
            // The attribute is required. An empty value is rejected the same way as a missing one.
            String strEvaluationMode = GetAttribute(stringElement, "evaluate");
            if (String.IsNullOrEmpty(strEvaluationMode))
            {
                // No value for evaluation attribute.
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_EVALUATION_MODE_IN_STRINGS_FILE, stringElement.Value, strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);
                return StringServiceStatusCode.StringsFileInvalidContent;
            }

            // Matching ignores case. Any value other than the two names is rejected.
            if (String.Compare(strEvaluationMode, "Immediate", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                evaluationMode = EvaluationMode.Immediate;
            }
            else if (String.Compare(strEvaluationMode, "Deferred", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                evaluationMode = EvaluationMode.Deferred;
            }
            else
            {
                // Invalid.
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_EVALUATION_MODE_IN_STRINGS_FILE, stringElement.Value, strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);
                return StringServiceStatusCode.StringsFileInvalidContent;
            }

            return StringServiceStatusCode.Success;
        }

        /// <summary>
        /// Given the <EVToken> XML elements of a <Strings> XML tag, creates the
        /// list of embedded variable string evaluation tokens.
        /// </summary>
        /// <param name="evTokenElements">
        /// The XML elements that define the eval tokens.
        /// </param>
        /// <param name="strDisplayPath">
        /// The path to the display (for error reporting).
        /// </param>
        /// <param name="strParameters">
        /// The parameters being passed from the client, in case they are need
        /// when creating embedded variable string evaluation tokens.
        /// </param>
        /// <param name="listOfEVTokens">
        /// Returns the list of eval tokens.
        /// </param>
        /// <returns>
        /// Returns the success status code if everything was loaded okay.  Otherwise,
        /// the method returns a status code indicating what went wrong.
        /// </returns>
        private StringServiceStatusCode GetEVTokenList(IEnumerable<XElement> evTokenElements,
                                               String          strDisplayPath,
                                               String          strParameters,
                                               out List<EVToken> listOfEVTokens)
        {
            // The capacity is only a hint, so it does not matter that tokens which produce null
            // are left out.
            listOfEVTokens = new List<EVToken>(evTokenElements.Count<XElement>());

            // Iterate thru the list of <EVToken> XML elements.
            foreach (XElement evTokenElement in evTokenElements)
            {
                EVToken evToken;
                StringServiceStatusCode statusCode = CreateEVTokenObject(evTokenElement, strDisplayPath, strParameters, out evToken);
                if (statusCode != StringServiceStatusCode.Success)
                {
                    // The first failing token stops the whole list. Tokens already built are
                    // dropped without being disposed.
                    return statusCode;
                }

                if (evToken != null)
                {
                    listOfEVTokens.Add(evToken);
                }
            }

            // An all-empty list is returned as null, not as an empty list. GetUpdates, Dispose,
            // Clear and ActivateDeferredDisplayStringIDs all enumerate this list.
            if (listOfEVTokens.Count == 0)
            {
                listOfEVTokens = null;
            }

            return StringServiceStatusCode.Success;
        }

        /// <summary>
        /// Creates a NumericEVToken, a StringEVToken or a TimeDateEVToken object based on the value
        /// of the specified EVToken XML element in the strings file.
        /// </summary>
        /// <param name="evTokenElement">
        /// Specifies an EVTOKEN element from the strings file.  The
        /// value of the "type" attribute is used to determine which EV token
        /// object is usd.
        /// </param>
        /// <param name="strDisplayPath">
        /// The path to the display (for error reporting).
        /// </param>
        /// <param name="strParameters">
        /// Parameters from the display (for error reporting and in conjunction with
        /// the .par file).
        /// </param>
        /// <param name="evToken">
        /// The return value of the new embedded variable string evaluation token.
        /// </param>
        /// <returns>
        /// Returns the success status code if everything was loaded okay.  Otherwise,
        /// the method returns a status code indicating what went wrong.
        /// </returns>
        private StringServiceStatusCode CreateEVTokenObject(XElement    evTokenElement,
                                                            String      strDisplayPath,
                                                            String      strParameters,
                                                            out EVToken evToken)

        {
            evToken = null;
            // Get the "type" value from the element.
            String strType = GetAttribute(evTokenElement, "type");
            if (String.IsNullOrEmpty(strType))
            {
                // Report the error.
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_TYPE_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);                
                return StringServiceStatusCode.StringsFileInvalidContent;
            }

            StringServiceStatusCode statusCode;
            // The type names are matched ignoring case. Time-Date tokens do not take strParameters
            // because they have no parameter substitution.
            if (String.Compare(strType, "Numeric", StringComparison.OrdinalIgnoreCase) == 0)
            {
                statusCode = CreateNumericEVToken(evTokenElement,
                                                  strDisplayPath,
                                                  strParameters,
                                                  out evToken);
            }
            else if (String.Compare(strType, "String", StringComparison.OrdinalIgnoreCase) == 0)
            {
                statusCode = CreateStringEVToken(evTokenElement,
                                                 strDisplayPath,
                                                 strParameters,
                                                 out evToken);
            }
            else if (String.Compare(strType, "Time-Date", StringComparison.OrdinalIgnoreCase) == 0)
            {
                statusCode = CreateTimeDateEVToken(evTokenElement,
                                                   strDisplayPath,
                                                   out evToken);
            }
            else
            {
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_TYPE_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);
                return StringServiceStatusCode.StringsFileInvalidContent;
            }

            // On failure the output is forced to null, so the caller never keeps a partly built
            // token.
            if (statusCode != StringServiceStatusCode.Success)
            {
                evToken = null;
                return statusCode;
            }

            return StringServiceStatusCode.Success;
        }

        /// <summary>
        /// Creates a NumericEVToken object based on the value of 
        /// the specified EVToken XML element in the strings file.
        /// </summary>
        /// <param name="evTokenElement">
        /// Specifies an EVTOKEN element from the strings file.  
        /// </param>
        /// <param name="strDisplayPath">
        /// The path to the display (for error reporting).
        /// </param>
        /// <param name="strParameters">
        /// Parameters from the display (for error reporting and in conjunction with
        /// the .par file).
        /// </param>
        /// <param name="evToken">
        /// The return value of the new EVNumericToken object.
        /// </param>
        /// <returns>
        /// Returns the success status code if everything was loaded okay.  Otherwise,
        /// the method returns a status code indicating what went wrong.
        /// </returns>
        private StringServiceStatusCode CreateNumericEVToken(XElement evTokenElement, 
                                                             String strDisplayPath,
                                                             String strParameters,
                                                             out EVToken evToken)
        {
            evToken = null;

            // The first child must be either a <Tag>, <Literal>, <ParameterizedTag> or <ParameterizedLiteral> element.
            if (!evTokenElement.HasElements)
            {
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_EVTOKEN_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);           
                return StringServiceStatusCode.StringsFileInvalidContent;
            }

            // Only the first child node decides the kind. Whitespace is not kept as nodes by the
            // default XDocument.Parse, but a leading comment gives null here, and reading
            // childElement.Name would then throw.
            XElement childElement = evTokenElement.FirstNode as XElement;
            StringServiceStatusCode statusCode;
            if (String.Compare(childElement.Name.LocalName, "Tag", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                statusCode = CreateNumericTagEVToken(evTokenElement, childElement, strDisplayPath, out evToken);
            }
            else if (String.Compare(childElement.Name.LocalName, "Literal", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                statusCode = CreateNumericLiteralEVToken(evTokenElement, childElement, strDisplayPath, out evToken);
            }
            else if (String.Compare(childElement.Name.LocalName, "ParameterizedTag", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                statusCode = CreateNumericParameterizedTagEVToken(evTokenElement, childElement, strDisplayPath, strParameters, out evToken);
            }
            else if (String.Compare(childElement.Name.LocalName, "ParameterizedLiteral", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                statusCode = CreateNumericParameterizedLiteralEVToken(evTokenElement, childElement, strDisplayPath, strParameters, out evToken);
            }
            else
            {
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_EVTOKEN_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);           
                return StringServiceStatusCode.StringsFileInvalidContent;                
            }
            return statusCode;
        }

        /// <summary>
        /// As a substitute for an EVNumericToken (when an error is encountered),
        /// this method creates an EVNumericToken that has an error status
        /// (all its methods only return embedded variable string values to becomes
        /// stars).
        /// </summary>
        /// <param name="nNumberOfDigits">
        /// Indicates the number of "star" characters to display.
        /// </param>
        /// <param name="evToken">
        /// The object that was created.
        /// </param>
        /// <returns>
        /// Always returns the success status code.
        /// </returns>
        private StringServiceStatusCode CreateEVNumericTokenInError(int nNumberOfDigits, out EVToken evToken)
        {
            // This returns Success so that a bad tag or literal shows a starred field instead of
            // failing the whole strings file.
            evToken = new EVNumericTokenInError(nNumberOfDigits);
            return StringServiceStatusCode.Success;
        }

        /// <summary>
        /// Does the real work of creating a embeddeded variable string evaluation token
        /// object specified by the tag type of the embedded variable string evaluation
        /// token element in the strings file.
        /// </summary>
        /// <param name="evTokenElement">
        /// Specifies an EVTOKEN element from the strings file.  
        /// </param>
        /// <param name="childElement">
        /// The child element being used to update the embedded variable string's value.
        /// </param>
        /// <param name="evTokenChildType"></param>
        /// <param name="strDisplayPath">
        /// The path to the display (for error reporting).
        /// </param>
        /// <param name="strParameters">
        /// Parameters from the display (for error reporting and in conjunction with
        /// the .par file).
        /// </param>
        /// <param name="evToken">
        /// The return value of the new EVNumericToken object.
        /// </param>
        /// <returns>
        /// Returns the success status code if everything was loaded okay.  Otherwise,
        /// the method returns a status code indicating what went wrong.
        /// </returns>
        private StringServiceStatusCode CreateNumericEVTokenImpl(XElement evTokenElement,
                                                             XElement childElement,
                                                           NumericAndStringEVTokenChildType evTokenChildType,
                                                           String strDisplayPath,
                                                           String strParameters,
                                                           out EVToken evToken)
        {
            evToken = null;

            // Get the length attribute's value and returns to the caller if there 
            // was an error.
            Int32? nNumberOfDigits;
            // Length, decimals and fill are all required and are checked before the child. A bad
            // value here fails the load instead of producing an error token.
            StringServiceStatusCode statusCode = GetValueOfNumericLengthAttribute(evTokenElement, strDisplayPath, out nNumberOfDigits);
            if (statusCode != StringServiceStatusCode.Success)
            {
                return statusCode;
            }

            // Get the decimals attribute's value and returns to the caller if there 
            // was an error.
            Int32? nDecimalPlaces;
            statusCode = GetValueOfDecimalsAttribute(evTokenElement, strDisplayPath, out nDecimalPlaces);
            if (statusCode != StringServiceStatusCode.Success)
            {
                return statusCode;
            }

            // Get the fill attribute's value and returns to the caller if there 
            // was an error.
            FillType? fillType;
            statusCode = GetValueOfFillAttribute(evTokenElement, strDisplayPath, out fillType);
            if (statusCode != StringServiceStatusCode.Success)
            {
                return statusCode;
            }

           // The Value calls below are safe because each helper above set its output when it
           // returned Success.
           switch (evTokenChildType)
            {
                case NumericAndStringEVTokenChildType.Tag:
                        {
                        String strTagName;
                        statusCode = GetValueOfNameAttribute(evTokenElement, childElement, strDisplayPath, out strTagName);
                        if (statusCode != StringServiceStatusCode.Success)
                        {
                            // If getting the value of the name attirbute is a problem, then
                            // we will return an EVNumericTokenInError object.
                            String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_MISSING_OR_INVALID_TAG_NAME_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath);
                            TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);           
                            // A missing name gives a starred token of nNumberOfDigits characters,
                            // and the load continues.
                            return CreateEVNumericTokenInError(nNumberOfDigits.Value, out evToken);
                        }
                        evToken = new EVNumericToken(nNumberOfDigits.Value, nDecimalPlaces.Value, fillType.Value, strTagName, m_DataItemTable);
                        }
                    break;

                case NumericAndStringEVTokenChildType.Literal:
                        {
                        double dfValue;
                        statusCode = GetValueOfNumericValueAttribute(evTokenElement, childElement, strDisplayPath, out dfValue);
                        if (statusCode != StringServiceStatusCode.Success)
                        {
                            // If getting the value of the value attirbute is a problem, then
                            // we will return an EVNumericTokenInError object.
                            String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_MISSING_OR_INVALID_LITERAL_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath);
                            TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);           
                            return CreateEVNumericTokenInError(nNumberOfDigits.Value, out evToken);
                        }
                        evToken = new EVNumericLiteralToken(nNumberOfDigits.Value, nDecimalPlaces.Value, fillType.Value, dfValue);
                        }
                    break;

                case NumericAndStringEVTokenChildType.ParameterizedTag:
                        {
                        String strTagName;
                        statusCode = GetStringAfterParameterSubstitution(childElement, strDisplayPath, strParameters, false, out strTagName);
                        // An empty substituted name is treated as an error. When no parameter
                        // matches, the substitution yields an empty string, because tag lookups do
                        // not fall back to "#n".
                        if (statusCode != StringServiceStatusCode.Success || String.IsNullOrEmpty(strTagName))
                        {
                            // If getting the value of the value attirbute is a problem, then
                            // we will return an EVNumericTokenInError object.
                            String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_MISSING_OR_INVALID_PARAMETER_VALUE_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath, strParameters);
                            TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);           
                            return CreateEVNumericTokenInError(nNumberOfDigits.Value, out evToken);
                        }
                        evToken = new EVNumericToken(nNumberOfDigits.Value, nDecimalPlaces.Value, fillType.Value, strTagName, m_DataItemTable);
                        }
                    break;

                case NumericAndStringEVTokenChildType.ParameterizedLiteral:
                        {
                        String strValue;
                        // A missing parameter falls back to its literal "#n" text. That text then
                        // fails the number parse below and produces a starred token.
                        statusCode = GetStringAfterParameterSubstitution(childElement, strDisplayPath, strParameters, true, out strValue);
                        if (statusCode != StringServiceStatusCode.Success)
                        {
                            // If getting the value of the value attirbute is a problem, then
                            // we will return an EVNumericTokenInError object.
                            String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_MISSING_OR_INVALID_PARAMETER_VALUE_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath, strParameters);
                            TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);           
                            return CreateEVNumericTokenInError(nNumberOfDigits.Value, out evToken);
                        }

                        // The substituted value may be wrapped in curly braces (they are added
                        // during parameter substitution), so any matching curly brace wrappings
                        // are removed before the value is parsed as a number.
                        double dfValue = 0;
                        // The invariant culture means the decimal separator is always '.'. For
                        // example "{12.5}" becomes "12.5" and parses to 12.5.
                        if (double.TryParse(RemoveMatchingCurlyBraces(strValue), System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out dfValue))
                        {
                            evToken = new EVNumericLiteralToken(nNumberOfDigits.Value, nDecimalPlaces.Value, fillType.Value, dfValue);
                        }
                        else
                        {
                            // Something wrong.
                            String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_NUMERIC_LITERAL_IN_STRINGS_FILE, strValue, evTokenElement.ToString(), strDisplayPath);
                            TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);           
                            return CreateEVNumericTokenInError(nNumberOfDigits.Value, out evToken);

                        }
                        }
                    break;

                default:
                        {
                        String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_EVTOKEN_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath);
                        TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);           
                        // Unreachable through the four callers, which each pass a fixed child
                        // type.
                        return StringServiceStatusCode.StringsFileInvalidContent;                
                        }
            }

            return StringServiceStatusCode.Success;    
        }

        /// <summary>
        /// Does the real work of creating a NumericEVToken object based on the value of 
        /// the specified EVToken's child Tag XML element in the strings file.
        /// </summary>
        /// <param name="evTokenElement">
        /// Specifies an EVTOKEN element from the strings file.  
        /// </param>
        /// <param name="tagChildElement">
        /// Specifies the EVToken's child <Tag> element.
        /// </param>
        /// <param name="strDisplayPath">
        /// The path to the display (for error reporting).
        /// </param>
        /// <param name="evToken">
        /// The return value of the new EVNumericToken object.
        /// </param>
        /// <returns>
        /// Returns the success status code if everything was loaded okay.  Otherwise,
        /// the method returns a status code indicating what went wrong.
        /// </returns>
        private StringServiceStatusCode CreateNumericTagEVToken(XElement evTokenElement, 
                                                                XElement tagChildElement,
                                                                String strDisplayPath,
                                                                out EVToken evToken)
        {
            // A plain tag needs no parameters, so null is passed for them.
            return CreateNumericEVTokenImpl(evTokenElement, tagChildElement, NumericAndStringEVTokenChildType.Tag, strDisplayPath, null, out evToken);
        }

        /// <summary>
        /// Does the real work of creating a NumericEVToken object based on the value of 
        /// the specified EVToken's child Literal XML element in the strings file.
        /// </summary>
        /// <param name="evTokenElement">
        /// Specifies an EVTOKEN element from the strings file.  
        /// </param>
        /// <param name="literalChildElement">
        /// Specifies the EVToken's child <Literal> element.
        /// </param>
        /// <param name="strDisplayPath">
        /// The path to the display (for error reporting).
        /// </param>
        /// <param name="evToken">
        /// The return value of the new EVNumericToken object.
        /// </param>
        /// <returns>
        /// Returns the success status code if everything was loaded okay.  Otherwise,
        /// the method returns a status code indicating what went wrong.
        /// </returns>
        private StringServiceStatusCode CreateNumericLiteralEVToken(XElement evTokenElement, 
                                                                XElement literalChildElement,
                                                                String strDisplayPath,
                                                                out EVToken evToken)
        {
            return CreateNumericEVTokenImpl(evTokenElement, literalChildElement, NumericAndStringEVTokenChildType.Literal, strDisplayPath, null, out evToken); ;
        }

        /// <summary>
        /// Does the real work of creating a NumericEVToken object based on the value of 
        /// the specified EVToken's child ParameterizedTag XML element in the strings file.
        /// </summary>
        /// <param name="evTokenElement">
        /// Specifies an EVTOKEN element from the strings file.  
        /// </param>
        /// <param name="parameterizedTagChildElement">
        /// Specifies the EVToken's child <ParameterizedTag> element.
        /// </param>
        /// <param name="strDisplayPath">
        /// The path to the display (for error reporting).
        /// </param>
        /// <param name="strParameters">
        /// The parameters to be used when evaluting any ramlparameter string references 
        /// (for error reporting and in conjunction with the .par file).
        /// </param>
        /// <param name="evToken">
        /// The return value of the new EVNumericToken object.
        /// </param>
        /// <returns>
        /// Returns the success status code if everything was loaded okay.  Otherwise,
        /// the method returns a status code indicating what went wrong.
        /// </returns>
        private StringServiceStatusCode CreateNumericParameterizedTagEVToken(XElement evTokenElement, 
                                                                XElement parameterizedTagChildElement,
                                                                String strDisplayPath,
                                                                String strParameters,
                                                                out EVToken evToken)
        {
            return CreateNumericEVTokenImpl(evTokenElement, parameterizedTagChildElement, NumericAndStringEVTokenChildType.ParameterizedTag, strDisplayPath, strParameters, out evToken);
        }

        /// <summary>
        /// Does the real work of creating a NumericEVToken object based on the value of 
        /// the specified EVToken's child ParameterizedLiteral XML element in the strings file.
        /// </summary>
        /// <param name="evTokenElement">
        /// Specifies an EVTOKEN element from the strings file.  
        /// </param>
        /// <param name="parameterizedLiteralChildElement">
        /// Specifies the EVToken's child <ParameterizedLiteral> element.
        /// </param>
        /// <param name="strDisplayPath">
        /// The path to the display (for error reporting).
        /// </param>
        /// <param name="strParameters">
        /// The parameters to be used when evaluting any ramlparameter string references 
        /// (for error reporting and in conjunction with the .par file).
        /// </param>
        /// <param name="evToken">
        /// The return value of the new EVNumericToken object.
        /// </param>
        /// <returns>
        /// Returns the success status code if everything was loaded okay.  Otherwise,
        /// the method returns a status code indicating what went wrong.
        /// </returns>
        private StringServiceStatusCode CreateNumericParameterizedLiteralEVToken(XElement evTokenElement, 
                                                                XElement parameterizedLiteralChildElement,
                                                                String strDisplayPath,
                                                                String strParameters,
                                                                out EVToken evToken)
        {
            return CreateNumericEVTokenImpl(evTokenElement, parameterizedLiteralChildElement, NumericAndStringEVTokenChildType.ParameterizedLiteral, strDisplayPath, strParameters, out evToken);
        }

        /// <summary>
        /// Given a element that is child of an EvToken, does text substitution for
        /// any embedded Parameter elements.
        /// </summary>
        /// <param name="parameterizedTagChildElement">
        /// The child element that will be checked for any embed parameter
        /// elements to be given substitute text (from the .par file).
        /// </param>
        /// <param name="strDisplayPath">
        /// The path to the display (for error reporting).
        /// </param>
        /// <param name="strParameters">
        /// Parameters from the display (for error reporting and in conjunction with
        /// the .par file).
        /// </param>
        /// <param name="bUseParameterNameIfValueIsNotFound">
        /// Specify if the name of the parameter reference should be used (as is) if 
        /// a replacement string can't be found for a referenced parameter is found.
        /// If True is specified, and a replacement is not found, the method will
        /// use the original string reference (which is a #n string).
        /// </param>
        /// <param name="strValue">
        /// The returns the replacement string.
        /// </param>
        /// <returns>
        /// Return the success status code if everything was loaded okay.  Otherwise,
        /// the method returns a status code indicating what went wrong.
        /// </returns>
        private StringServiceStatusCode GetStringAfterParameterSubstitution(XElement parameterizedTagChildElement, 
                                                                            String strDisplayPath,
                                                                            String strParameters,
                                                                            bool bUseParameterNameIfValueIsNotFound,
                                                                            out String strValue)
        {
            strValue = null;

            // Read the parameters from the .par file if we haven't read them yet.
            StringServiceStatusCode statusCode = InitializeParameterTable(strDisplayPath, strParameters);
            if (statusCode != StringServiceStatusCode.Success)
            {
                return statusCode;
            }

             // Get the name and perform the substitution.
             Boolean bUsedName = false;
             StringBuilder sb = new StringBuilder();
             // Decides whether braces are stripped from each substitution, so it must be computed
             // before the loop appends anything.
             bool bConcatinationDetected = IsConcatinationNeeded(parameterizedTagChildElement.Nodes());

             foreach (XNode childNode in parameterizedTagChildElement.Nodes())
             {
                 // Every child node is treated as an element. A non-element child gives null, and
                 // reading its Name would throw.
                 XElement element = childNode as XElement;
                 if (String.Compare(element.Name.LocalName, "Literal", StringComparison.InvariantCultureIgnoreCase) == 0)
                 {
                     // A missing value attribute appends nothing, because GetAttribute returns an
                     // empty string.
                     sb.Append(GetAttribute(element, "value"));
                 }
                 else if (String.Compare(element.Name.LocalName, "Parameter", StringComparison.InvariantCultureIgnoreCase) == 0)
                 {
                     String strNumber = GetAttribute(element, "number");
                     if (!String.IsNullOrEmpty(strNumber))
                     {
                         Int32 nNumber = 0;
                         // A Parameter with a missing or non-numeric number is skipped without an
                         // error.
                         if (Int32.TryParse(strNumber, System.Globalization.NumberStyles.Integer, CultureInfo.InvariantCulture, out nNumber))
                         {
                            String strParameterSubstitution;
                            // m_ParameterTable is not null here, because InitializeParameterTable
                            // succeeded above.
                            if (m_ParameterTable.TryGetValue(nNumber, out strParameterSubstitution))
                            {
                                 // When the element is concatenated from more than one piece, a substitution
                                 // that is itself wrapped in curly braces loses those braces, so the combined
                                 // result is wrapped only once (below).
                                 if (bConcatinationDetected)
                                 {
                                     // Only one outer pair is stripped. For example "{T}" becomes
                                     // "T", so Literal "x" plus Parameter "{T}" builds "xT", which
                                     // is later wrapped as "{xT}".
                                     if (strParameterSubstitution.IndexOf('{') == 0 && strParameterSubstitution.LastIndexOf('}') == strParameterSubstitution.Length-1)
                                     {
                                         strParameterSubstitution = strParameterSubstitution.Substring(1, strParameterSubstitution.Length-2);
                                     }
                                 }

                                 sb.Append(strParameterSubstitution);
                             }
                             else if (bUseParameterNameIfValueIsNotFound)
                             {
                                 sb.Append("#" + nNumber.ToString(CultureInfo.InvariantCulture));
                                 // Once one "#n" fallback is used, the whole result is left
                                 // without braces, even if other parts were substituted.
                                 bUsedName = true;
                             }
                         }
                     }
                 }
             }

            // Note: We surround our string with curly braces so that a tag taken from the
            // parameters is found as a tag reference even when the parameters don't wrap
            // it in curly braces themselves.  When we use the name as a substitute for the
            // parameter value (because we can't find the substitution parameter definition),
            // we don't add curly braces because the original string (such as #1) isn't the
            // name of a tag.
            strValue = sb.ToString();
            // Wrapping applies to literals too. Callers that need a number or plain text remove
            // the braces again.
            if (!bUsedName)
            {
                strValue = WrapTagNameInCurlyBraces(strValue);
            }
            return StringServiceStatusCode.Success;
        }

        /// <summary>
        /// Checks if the child nodes of an element contain more than one Literal or
        /// Parameter element, which means the value is concatenated from several pieces.
        /// </summary>
        /// <param name="childNodes">
        /// The child nodes to be checked.
        /// </param>
        /// <returns>
        /// Returns true if there are at least two Literal or Parameter elements.
        /// </returns>
        private bool IsConcatinationNeeded(IEnumerable<XNode> childNodes)
        {
            // Only Literal and Parameter elements count. Other element names are ignored.
            int nCount = 0;
            foreach (XNode childNode in childNodes)
            {
                XElement element = childNode as XElement;
                if (String.Compare(element.Name.LocalName, "Literal", StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    ++nCount;
                }
                else if (String.Compare(element.Name.LocalName, "Parameter", StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    ++nCount;
                }

                // The loop stops early, because two pieces are enough to decide.
                if (nCount > 1)
                {
                    break;
                }
            }

            return nCount >= 2;
        }
        
        /// <summary>
        /// Initializes the parameter table with the parameters (if there are any).
        /// </summary>
        /// <param name="strDisplayPath">
        /// The display path for this display (being used in the error text).
        /// </param>
        /// <param name="strParameters">
        /// The parameters (used in conjunction with the .par file)
        /// </param>
        /// <returns>
        /// Returns the success status code if everything was initialized okay.  Otherwise,
        /// the method returns a status code indicating what went wrong.
        /// </returns>
        private StringServiceStatusCode InitializeParameterTable(String strDisplayPath, String strParameters)
        {
            // If the table was already initialized, just return.
            if (m_ParameterTable != null)
            {
                return StringServiceStatusCode.Success;
            }

            // Allocate the parameter table.
            m_ParameterTable = new Dictionary<int, string>();

            // Load the parameters in the parameter table.
            StringServiceStatusCode statusCode = ReadParameters(strDisplayPath, strParameters);
            if (statusCode != StringServiceStatusCode.Success)
            {
                // After a failure the table goes back to null, so the next parameterized token
                // tries to read it again.
                m_ParameterTable = null;
                return statusCode;
            }

            return StringServiceStatusCode.Success;            
        }

        /// <summary>
        /// Reads the parameters from the parameter string.
        /// </summary>
        /// <param name="strDisplayPath">
        /// The display path for this display (being used in the error text).
        /// </param>
        /// <param name="strParameters">
        /// The parameters from the display call.
        /// </param>
        /// <returns>
        /// Returns the success status code if everything was read okay.  Otherwise,
        /// the method returns a status code indicating what went wrong.
        /// </returns>
        private StringServiceStatusCode ReadParameters(String strDisplayPath, String strParameters)
        {
            // Trim them.
            strParameters = strParameters.Trim();

            // If the parameters string is empty, return.
            if (String.IsNullOrEmpty(strParameters))
            {
                return StringServiceStatusCode.Success;
            }

            // Validate the parameter string.
            
            Regex r = new Regex("([ ]+|^)/[ ]*T[ ]*(?<Tags>.*$)|(([ ]+|^)/[ ]*P[ ]*\"(?<FileName>[^\"]+)\"|([ ]+|^)/[ ]*P[ ]*(?<FileName>[^\"][^\\s]*))", RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);
            Match m = r.Match(strParameters);
            if (!m.Success)
            {
                // Parameters that contain neither switch are ignored without an error, and no
                // substitutions are made.
                return StringServiceStatusCode.Success;
            }
            
            String strTags     = m.Groups["Tags"].Value.Trim();
            String strFileName = m.Groups["FileName"].Value.Trim();

            // Note: we check the Tags before the FileName because the above expression 
            // has a bug where if parameters is /T{XXXXX} where XXXXX is a string that 
            // contains whitespace, then the above expression will incorrectly also think 
            // we are doing a file parameter replacement as well
            // e.g.  for "/T{   X  X    XXXXXX  X   }", it would also see "X  X ..." as # "/P filename".
            // So, we check Tags first and then the File name so the bug is handled properly.

            StringServiceStatusCode statusCode;
            if (!String.IsNullOrEmpty(strTags))
            {
                // For example "/T {Tank1},Valve2" stores #1 = "{Tank1}" and #2 = "Valve2".
                statusCode = ReadTagParameterList(strTags);
                if (statusCode != StringServiceStatusCode.Success)
                {
                    return statusCode;
                }
            }                
            else if (!String.IsNullOrEmpty(strFileName))
            {
                // Only the presence of a name is used here. The parameters come from
                // m_strParameterFileContents, which the constructor received, not from a file
                // named by strFileName.
                statusCode = ReadTagParameterFile(strDisplayPath, strParameters, strFileName);
                if (statusCode != StringServiceStatusCode.Success)
                {
                    return statusCode;
                }
            }
            else
            {
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_PARAMETERS, strParameters, strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);                
                return StringServiceStatusCode.InvalidParametersList;
            }

            return StringServiceStatusCode.Success;
        }

        /// <summary>
        /// Curly braces are needed around tags that are used as substitutions
        /// for sub-expressions in embedded variable strings.  However, equipment
        /// vendors didn't consistently use curly braces in the Tag name in the
        /// .par files.  So, this method always wraps the specified tag name with
        /// curly braces if the tag name never has curly braces on either end of 
        /// the string.
        /// </summary>
        /// <param name="strTagName">
        /// The tag name from a .par file.
        /// </param>
        /// <returns>
        /// Returns a new string containing the specified tag name wrapped in 
        /// matching curly braces.
        /// </returns>
        private String WrapTagNameInCurlyBraces(String strTagName)
        {
            // V5.0 .par files didn't consiently include curly braces around tags
            // defined within the .par file.  However, they are used by RAML rules
            // in V6 and when they are missing, making things not work as designed.
            // So, we will always add curly braces wrapping parameter tags when
            // then are missing.
            if (String.IsNullOrEmpty(strTagName))
            {
                return strTagName;
            }

            // Surrounding whitespace is trimmed before the brace check. For example " A1 " becomes
            // "{A1}".
            if (Char.IsWhiteSpace(strTagName[0]) || Char.IsWhiteSpace(strTagName[strTagName.Length-1]))
            {
                strTagName = strTagName.Trim();
                if (String.IsNullOrEmpty(strTagName))
                {
                    return strTagName;
                }

            }

            // Braces are added unless both ends already have them. For example "{A1" becomes
            // "{{A1}", and "{A1}" is left as it is.
            if (strTagName[0] != '{' || strTagName[strTagName.Length-1] != '}')
            {
                strTagName = '{' + strTagName + '}';
            }

            return strTagName;
        }

        /// <summary>
        /// Read the parameter file (*.par) contents and gets the strTag name to use
        /// as substitutions like #1, #2, etc.  Stores its findings in the parameter
        /// table and assumes the parameter table has already been initialized.
        /// </summary>
        /// <param name="strDisplayPath">
        /// The path to the display (for error reporting).
        /// </param>
        /// <param name="strParameters">
        /// The parameters (for error reporting).
        /// </param>
        /// <param name="strFileName">
        /// The name of the file whose contents are being read.  
        /// </param>
        /// <returns>
        /// Returns Success if everything was read okay.  Otherwise, the method
        /// returns a status code indicating what went wrong.
        /// </returns>
        private StringServiceStatusCode ReadTagParameterFile(String strDisplayPath, String strParameters, String strFileName)
        {
            // NOTE: too see if a .par file exists for each display string elements
            // can be costly.  As a result we already got the contents of the file
            // (and stored it in the string) if the file existed:

            // If the string is empty (because no string file existed, so we will
            // end up using the environment defined tag names), return okay.
            if (String.IsNullOrEmpty(m_strParameterFileContents))
            {
                return StringServiceStatusCode.Success;
            }

            StringReader strReader = null;
            try
            { 
                strReader = new StringReader(m_strParameterFileContents);

                String strLine;
                // Lines that do not match the pattern, such as comments or blank lines, are
                // skipped without an error.
                while ((strLine = strReader.ReadLine()) != null)
                {
                    // Get the parameter number and its replacement strTag name.
                    Regex r = new Regex(@"^[ \t]*#(?<lhs>[1-9]+[0-9]*)[ \t]*=[ \t]*(?<rhs>[^\r\n]+)$", RegexOptions.IgnoreCase);
                    Match m = r.Match(strLine);
                    if (m.Success)
                    {
                        String strParameterNumber = m.Groups["lhs"].Value;
                        String strStringReplacement = m.Groups["rhs"].Value.Trim();

                        // Add the parameter number and its replacement value.
                        Int32 nParameterNumber = 0;
                        // A number too large for Int32 fails to parse, and that line is skipped.
                        if (Int32.TryParse(strParameterNumber, System.Globalization.NumberStyles.Integer, CultureInfo.InvariantCulture, out nParameterNumber))
                        {
                            // Dictionary.Add throws when the same parameter number appears twice
                            // in the file.
                            m_ParameterTable.Add(nParameterNumber, strStringReplacement);
                        }
                    }
                }
            }
            finally
            {
                if (strReader != null)
                {
                    strReader.Close();
                }
            }

            return StringServiceStatusCode.Success;
        }

        /// <summary>
        /// Gets the directory where the .par file is expected to be.
        /// </summary>
        /// <param name="strDisplayPath">
        /// The display path to help build the .par path from.
        /// </param>
        /// <param name="strParameters">
        /// The complete parameters if we need to output trace.
        /// </param>
        /// <param name="strFileName">
        /// The filename taken from the parameters.
        /// </param>
        /// <param name="strPathToParametersFile">
        /// The output of the path to the .par file.
        /// </param>
        /// <returns>
        /// Returns a success status code if everything was built okay.  Otherwise,
        /// a status code is returned indicating what went wrong.
        /// </returns>
        private StringServiceStatusCode GetPathToParametersFile(String  strDisplayPath, 
                                                                String  strParameters, 
                                                                String  strFileName,
                                                                out String strPathToParametersFile)
        {
            strPathToParametersFile = null;

            // The path is built from the executing assembly's folder, then "..", ObraTraWebDir,
            // Raml, the display's folders, and Parameters.
            StringBuilder stb = new StringBuilder(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location));
            if (stb[stb.Length-1] != Path.DirectorySeparatorChar)
            {
                stb.Append(Path.DirectorySeparatorChar);
            }

            stb.Append("..");
            stb.Append(Path.DirectorySeparatorChar);
            stb.Append("ObraTraWebDir");
            stb.Append(Path.DirectorySeparatorChar);

            stb.Append("Raml");
            if (!String.IsNullOrEmpty(strDisplayPath))
            {
                // For example the display "Area/Sub/Disp" adds "Area" and "Sub" as folders. A path
                // with no slash, or only a leading one, adds no folders.
                int nIndexOfLastSlash = strDisplayPath.LastIndexOf('/');
                if (nIndexOfLastSlash > 0)
                {
                    String strDirectoriesOfDisplayPath = strDisplayPath.Substring(0, nIndexOfLastSlash).Replace('/', Path.DirectorySeparatorChar);
                    // A single-character folder part is left out of the path.
                    if (strDirectoriesOfDisplayPath.Length > 1)
                    {
                        if (strDirectoriesOfDisplayPath[0] != Path.DirectorySeparatorChar)
                        {
                            stb.Append(Path.DirectorySeparatorChar);
                        }
                        stb.Append(strDirectoriesOfDisplayPath);
                    }
                }
            }

            AppendDirectorySeparatorCharacter(ref stb);

            stb.Append("Parameters");
            stb.Append(Path.DirectorySeparatorChar);

            // See if the file name is surrounded by double quotes.
            if (strFileName[0] == '"' && strFileName[strFileName.Length-1] == '"' && strFileName.Length > 1)
            {
                // The quotes are removed and then trimmed. For example "\" Pump \"" gives "Pump".
                strFileName = strFileName.Substring(1, strFileName.Length-2).Trim();

                // After removing the quotes and trimming we could have an empty file name.
                if (String.IsNullOrEmpty(strFileName))
                {
                    String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_PARAMETERS, strParameters, strDisplayPath);
                    TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);                
                    return StringServiceStatusCode.InvalidParametersList;
                }
            }
            stb.Append(strFileName);
            stb.Append(".par");

            strPathToParametersFile = stb.ToString();
            return StringServiceStatusCode.Success;
        }

        private StringServiceStatusCode ReadTagParameterList(String strCommaSeparatedListOfTags) 
        {
            // If the string is empty (because no string file existed, so we will
            // end up using the environment defined tag names), return okay.
            if (String.IsNullOrEmpty(strCommaSeparatedListOfTags))
            {
                return StringServiceStatusCode.Success;
            }

            // Trim out any beginning and ending spaces.
            if (strCommaSeparatedListOfTags[0] == ' ' || strCommaSeparatedListOfTags[strCommaSeparatedListOfTags.Length-1] == ' ')
            {
                strCommaSeparatedListOfTags = strCommaSeparatedListOfTags.Trim();
                if (String.IsNullOrEmpty(strCommaSeparatedListOfTags))
                {
                    return StringServiceStatusCode.Success;
                }
             }
            
            // Iterate thru the comma separated list of tags while adding each one to the
            // parameter table.
            String strTag;
            String strRemainingCommaSeparatedListOfTags = strCommaSeparatedListOfTags;
            bool bTagFound;
            // Parameters are numbered from 1 in list order, so the nth tag is "#n".
            Int32 nParameterNumber = 1;
            bool bFirstTag = true;
            do
            {
                // The loop ends at the first position where no tag can be read. Text after a
                // missing comma is ignored.
                ExtractNextTag(bFirstTag, ref strRemainingCommaSeparatedListOfTags, out strTag, out bTagFound);
                if (bTagFound)
                {
                    // The table is empty before this method runs, so the running numbers cannot
                    // collide.
                    m_ParameterTable.Add(nParameterNumber, strTag);
                    ++nParameterNumber;
                    bFirstTag = false;
                }
            }
            while (bTagFound);

            return StringServiceStatusCode.Success;
        }
 
       /// <summary>
        /// This method does the real work of extracting the next tag from the specified string
        /// list of tags.  It assumes the string list is a comma separated list and the tags
        /// may each be surrounded with curly braces.
        /// 
        /// If any of our code assumptions about spaces and commas are wrong,
        /// we can always change them.  For example, is a space always the separator
        /// between tags where there's a space before the open curly brackets
        /// or do we only allow spaces at the end of a comma separated tag.
        /// e.g. "#1={A1,{ai } },#3={A1[3]}"
        ///
        /// The method returns the next tag in the string and removes that tag
        /// from the beginning of the specified string.
        /// </summary>
        /// <param name="bFirstTag">
        /// Indicates if this is the first tag of the list (which isn't preceded by a comma).
        /// </param>
        /// <param name="strRemainingCommaSeparatedListOfTags">
        /// The remaining list of tags.
        /// </param>
        /// <param name="strTag">
        /// The next tag in the string.
        /// </param>
        /// <param name="bTagFound">
        /// Indicates if a tag was found.  There may not be a next tag because we are at 
        /// the end of the string.
        /// </param>
        private void ExtractNextTag(bool bFirstTag, ref String strRemainingCommaSeparatedListOfTags, out String strTag, out bool bTagFound)
        {
            strTag = null;
            bTagFound = false;

            // Is the string empty?
            if (String.IsNullOrEmpty(strRemainingCommaSeparatedListOfTags)) 
            {
                return;
            }

            // Remove any beginning spaces
            if (strRemainingCommaSeparatedListOfTags[0] == ' ')
            {
                // Only a leading ASCII space triggers the trim, but TrimStart then removes all
                // kinds of leading whitespace.
                strRemainingCommaSeparatedListOfTags = strRemainingCommaSeparatedListOfTags.TrimStart();
                if (String.IsNullOrEmpty(strRemainingCommaSeparatedListOfTags))
                {
                    return;
                }
            }

            if (!bFirstTag)
            {
                // The first character at this point in the string must be a comma.
                if (strRemainingCommaSeparatedListOfTags[0] != ',')
                {
                    return;
                }
                else
                {
                       // Remove the comma.
                    strRemainingCommaSeparatedListOfTags = strRemainingCommaSeparatedListOfTags.Substring(1);
                    if (String.IsNullOrEmpty(strRemainingCommaSeparatedListOfTags))
                    {
                        return;
                    }

                    // Remove any beginning spaces
                    if (strRemainingCommaSeparatedListOfTags[0] == ' ')
                    {
                        strRemainingCommaSeparatedListOfTags = strRemainingCommaSeparatedListOfTags.TrimStart();
                    }
                    if (String.IsNullOrEmpty(strRemainingCommaSeparatedListOfTags))
                    {
                        return;
                    }
                }
            }

            // Is the tag surrounded by curly braces?
            if (strRemainingCommaSeparatedListOfTags[0] == '{')
            {
                // A bracketed tag.
                ExtractNextBracketedTag(ref strRemainingCommaSeparatedListOfTags, out strTag);
            }
            else 
            {
                // Not a bracketed tag.
                ExtractNextNonBracketedTag(ref strRemainingCommaSeparatedListOfTags, out strTag);
            }

            // A tag is always reported as found here, even an empty one. For example ",," gives an
            // empty tag between the commas.
            bTagFound = true;

            return;
        }

        /// <summary>
        /// A non bracketed tags must end with a ',' comma, a ' ' space or the end of the string.
        /// </summary>
        /// <param name="strRemainingCommaSeparatedListOfTags">
        /// The remaining list of tags; the extracted tag is removed from it.
        /// </param>
        /// <param name="strTag">
        /// The extracted tag.
        /// </param>
        private void ExtractNextNonBracketedTag(ref String strRemainingCommaSeparatedListOfTags, out String strTag)
        {
            strTag = null;

            // The tag ends at the earlier of the first comma and the first space. For example "A1
            // ,B" gives "A1" and leaves " ,B", which the next call trims and splits at the comma.
            int nFirstIndexOfComma = strRemainingCommaSeparatedListOfTags.IndexOf(',');
            int nFirstIndexOfSpace = strRemainingCommaSeparatedListOfTags.IndexOf(' ');

            int nIndexOfEndOfTag = -1;
            if (nFirstIndexOfComma >= 0 && nFirstIndexOfSpace >= 0)
            {      
                nIndexOfEndOfTag = Math.Min(nFirstIndexOfComma, nFirstIndexOfSpace);
            }      
            else if (nFirstIndexOfComma >= 0)
            {
                nIndexOfEndOfTag = nFirstIndexOfComma;
            }
            else
            {
                nIndexOfEndOfTag = nFirstIndexOfSpace;
            }

            // Was it found?    
            if (nIndexOfEndOfTag == -1)
            {
                // The rest of the string is the tag.
                strTag = strRemainingCommaSeparatedListOfTags;

                // Null, not an empty string, so the next ExtractNextTag call stops.
                strRemainingCommaSeparatedListOfTags = null;
            }
            else
            {

                // Get the portion of the string sub string.
                strTag = strRemainingCommaSeparatedListOfTags.Substring(0, nIndexOfEndOfTag);

                // Get rid of the tag in the input string.
                strRemainingCommaSeparatedListOfTags = strRemainingCommaSeparatedListOfTags.Substring(nIndexOfEndOfTag);
            }

            return;
        }

        /// <summary>
        /// Extracts a tag that starts with an open curly brace.
        /// 
        /// Nested curly braces are counted, so the tag ends at the closing curly
        /// brace that matches the first open curly brace, e.g. {A1[{B},2]}.
        /// If no matching closing curly brace is found, the rest of the string
        /// is the tag.
        /// </summary>
        /// <param name="strRemainingCommaSeparatedListOfTags">
        /// The remaining list of tags; the extracted tag is removed from it.
        /// </param>
        /// <param name="strTag">
        /// The extracted tag ('{' and '}' are preserved).
        /// </param>
        private void ExtractNextBracketedTag(ref String strRemainingCommaSeparatedListOfTags, out String strTag)
        {
            strTag = null;

            // Initialized to the first open '{' bracket, so we have a count
            // of exactly one.
            int nOpenBracketCount = 1;    

            // Scanning starts after the opening brace. This also works for a tag that is only "{".
            int nLengthNameFoundIndex = 1;
            while (true)
            {
                // With no matching '}', the index moves back to the last character, so the rest of
                // the string becomes the tag.
                if (nLengthNameFoundIndex == strRemainingCommaSeparatedListOfTags.Length)
                {
                    // Back the index up to the last character of the string. 
                    --nLengthNameFoundIndex;
                    break;
                }

                char c = strRemainingCommaSeparatedListOfTags[nLengthNameFoundIndex];
                if (c == '{')
                {
                    ++nOpenBracketCount;                   
                }
                else if (c == '}')
                {
                    // Found the matching non-nested closing '}'.
                    if (nOpenBracketCount == 1)
                    {
                        break;
                    }
                    --nOpenBracketCount;
                }
                ++nLengthNameFoundIndex;
            }

            // Get the substring.
            strTag = strRemainingCommaSeparatedListOfTags.Substring(0, nLengthNameFoundIndex+1);

            // The tag was the last one in the list.
            if (nLengthNameFoundIndex == strRemainingCommaSeparatedListOfTags.Length-1)
            {
                strRemainingCommaSeparatedListOfTags = null;
            }
            else
            {
                // Get rid of the tag in the input string.
                strRemainingCommaSeparatedListOfTags = strRemainingCommaSeparatedListOfTags.Substring(nLengthNameFoundIndex+1);
            }

            return;   
        }

        /// <summary>
        /// Gets the displayed length of the displayed value in an embedded variable string.
        /// </summary>
        /// <param name="evTokenElement">
        /// The XML element that has the length attribute.
        /// </param>
        /// <param name="strDisplayPath">
        /// The path to the display (for error reporting).
        /// </param>
        /// <param name="nNumberOfDigits">
        /// Gets the number of characters the displayed embedded variable
        /// string will have.
        /// </param>
        /// <param name="nLowerBound">
        /// The smallest valid length.
        /// </param>
        /// <param name="nUpperBound">
        /// The largest valid length.
        /// </param>
        /// <returns>
        /// Returns the success status code if nNumberOfDigits was set.  Otherwise,
        /// the method returns a status code indicating what went wrong.
        /// </returns>
        private StringServiceStatusCode GetValueOfLengthAttributeImpl(XElement evTokenElement,
                                                                       String strDisplayPath,
                                                                       out int? nNumberOfDigits,
                                                                       int nLowerBound,
                                                                       int nUpperBound)
        {
            // The output starts as 0, not null. On failure callers return at once and do not read
            // it.
            nNumberOfDigits = 0;
            String strLength = GetAttribute(evTokenElement, "length");
            if (String.IsNullOrEmpty(strLength))
            {
                // No value for length attribute.
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_LENGTH_ATTRIBUTE_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);
                return StringServiceStatusCode.StringsFileInvalidContent;
            }

            int nLength;
            if (!int.TryParse(strLength, System.Globalization.NumberStyles.Integer, CultureInfo.InvariantCulture, out nLength))
            {
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_LENGTH_ATTRIBUTE_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);
                return StringServiceStatusCode.StringsFileInvalidContent;
            }

            // The bounds are inclusive: 1 to 17 for numeric tokens and 1 to 255 for string tokens.
            if (nLength < nLowerBound || nLength > nUpperBound)
            {
                // Length must be in this range.
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_LENGTH_ATTRIBUTE_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);
                return StringServiceStatusCode.StringsFileInvalidContent;
            }

            nNumberOfDigits = nLength;

            return StringServiceStatusCode.Success;
            }

        private StringServiceStatusCode GetValueOfNumericLengthAttribute(XElement evTokenElement,
                                                                       String strDisplayPath,
                                                                       out int? nNumberOfDigits)
            {
            return GetValueOfLengthAttributeImpl(evTokenElement, strDisplayPath, out nNumberOfDigits, 1, 17);
            }

        private StringServiceStatusCode GetValueOfStringLengthAttribute(XElement evTokenElement,
                                                                       String strDisplayPath,
                                                                       out int? nNumberOfDigits)
            {
            return GetValueOfLengthAttributeImpl(evTokenElement, strDisplayPath, out nNumberOfDigits, 1, 255);
            }

        /// <summary>
        /// Gets the number of decimal places in a number for the embedded variable
        /// string, numerec evaluation token.
        /// </summary>
        /// <param name="evTokenElement">
        /// The XML element that has the decimals attribute.
        /// </param>
        /// <param name="strDisplayPath">
        /// The path to the display (for error reporting).
        /// </param>
        /// <param name="nDecimalPlaces">
        /// Gets the number of decimal places the displayed numeric embedded variable
        /// string will have.
        /// </param>
        /// <returns>
        /// Returns the success status code if nDecimalPlaces was set.  Otherwise,
        /// the method returns a status code indicating what went wrong.
        /// </returns>
        private StringServiceStatusCode GetValueOfDecimalsAttribute(XElement evTokenElement,
                                                                     String strDisplayPath,
                                                                     out int? nDecimalPlaces)
        {
            nDecimalPlaces = null;
            String strDecimals = GetAttribute(evTokenElement, "decimals");
            if (String.IsNullOrEmpty(strDecimals))
            {
                // No value for decimals attribute.
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_DECIMALS_ATTRIBUTE_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);                
                return StringServiceStatusCode.StringsFileInvalidContent;
            }

            int nDecimals;
            if (!int.TryParse(strDecimals, System.Globalization.NumberStyles.Integer, CultureInfo.InvariantCulture, out nDecimals))
            {
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_DECIMALS_ATTRIBUTE_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);                
                return StringServiceStatusCode.StringsFileInvalidContent;
            }

            // Between 0 and 16 decimal places are allowed, inclusive. It is not checked against
            // the length.
            if (nDecimals < 0 || nDecimals > 16)
            {
                // Number of decimal places must be in this range.
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_DECIMALS_ATTRIBUTE_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);                
                return StringServiceStatusCode.StringsFileInvalidContent;
            }

            nDecimalPlaces = nDecimals;

            return StringServiceStatusCode.Success;
        }

        /// <summary>
        /// Gets the value of a fill attribute for a number in an embedded variable string token
        /// numeric element.
        /// </summary>
        /// <param name="evTokenElement">
        /// The XML element that has the fill attribute.
        /// </param>
        /// <param name="strDisplayPath">
        /// The path to the display (for error reporting).
        /// </param>
        /// <param name="fillType">
        /// The type of filling method to be used for a numeric embedded variable string.
        /// </param>
        /// <returns>
        /// Returns the success status code if fillType was set.  Otherwise,
        /// the method returns a status code indicating what went wrong.
        /// </returns>
        private StringServiceStatusCode GetValueOfFillAttribute(XElement evTokenElement,
                                                                 String strDisplayPath,
                                                                 out FillType? fillType)
        {
            fillType = null;
            String strFill = GetAttribute(evTokenElement, "fill");
            if (String.IsNullOrEmpty(strFill))
            {
                // No value for fill attribute.
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_FILL_ATTRIBUTE_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);
                return StringServiceStatusCode.StringsFileInvalidContent;
            }

            // These keywords are matched ignoring case. There is no default, so a fill attribute
            // is required.
            if (String.Compare(strFill, "ZEROFILL", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                fillType = FillType.Zeros;
            }
            else if (String.Compare(strFill, "SPACEFILL", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                fillType = FillType.Spaces;
            }
            else  if (String.Compare(strFill, "NOFILL", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                fillType = FillType.None;
            }
            else
            {
                // Invalid fill value.
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_FILL_ATTRIBUTE_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);
                return StringServiceStatusCode.StringsFileInvalidContent;
            }

            return StringServiceStatusCode.Success;
        }

               /// <summary>
        /// Gets the value of a name attribute for a embedded variable string token
        /// tag child  element.
        /// </summary>
        /// <param name="evTokenElement">
        /// The XML grandparent element with child with the name property XML element.
        /// </param>
        /// <param name="tagChildElement">
        /// The XML name property element to get the name attribute from.
        /// </param>
        /// <param name="strDisplayPath">
        /// The path to the display (for error reporting).
        /// </param>
        /// <param name="strTagName">
        /// Returns the name of the attribute.
        /// </param>
        /// <returns>
        /// Returns the success status code if strTagName was set.  Otherwise,
        /// the method returns a status code indicating what went wrong.
        /// </returns>
        private StringServiceStatusCode GetValueOfNameAttribute(XElement evTokenElement,
                                                                 XElement tagChildElement,
                                                                 String strDisplayPath,
                                                                 out String strTagName)
        {
            strTagName = GetAttribute(tagChildElement, "name");
            if (String.IsNullOrEmpty(strTagName))
            {
                // No value for name attribute.
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_TAG_NAME_ATTRIBUTE_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);                
                return StringServiceStatusCode.StringsFileInvalidContent;
            }

            // This repeats the check above and can never be true once the first check has passed.
            if (String.IsNullOrEmpty(strTagName))
            {
                // Value of name attribute is empty .
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_TAG_NAME_ATTRIBUTE_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);                
                return StringServiceStatusCode.StringsFileInvalidContent;
            }

            return StringServiceStatusCode.Success;
        }

        /// <summary>
        /// Gets the value of a value attribute for an embedded variable string token
        /// Literal child element.
        /// </summary>
        /// <param name="evTokenElement">
        /// The XML grandparent element with child with the value property XML element.
        /// </param>
        /// <param name="literalChildElement">
        /// The XML value property element to get the value attribute from.
        /// </param>
        /// <param name="strDisplayPath">
        /// The path to the display (for error reporting).
        /// </param>
        /// <param name="dValue">
        /// Returns the number value of the attribute.
        /// </param>
        /// <returns>
        /// Returns the success status code if dValue was set.  Otherwise,
        /// the method returns a status code indicating what went wrong.
        /// </returns>
        private StringServiceStatusCode GetValueOfNumericValueAttribute(XElement evTokenElement,
                                                                 XElement literalChildElement,
                                                                 String strDisplayPath,
                                                                 out double dValue)
        {
            dValue = 0;
            String strValue = GetAttribute(literalChildElement, "value");
            if (String.IsNullOrEmpty(strValue))
            {
                // No value for value attribute.
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_VALUE_ATTRIBUTE_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);                
                return StringServiceStatusCode.StringsFileInvalidContent;
            }
            
            // Braces are removed before parsing. For example "{3.5}" gives 3.5, and the invariant
            // culture means '.' is the decimal separator.
            if (!double.TryParse(RemoveMatchingCurlyBraces(strValue), System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out dValue))
            {
                // Value of value attribute is not a number.
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_VALUE_ATTRIBUTE_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);                
                return StringServiceStatusCode.StringsFileInvalidContent;
            }

            return StringServiceStatusCode.Success;
        }

        /// <summary>
        /// Gets the value of a value attribute for an embedded variable string token
        /// Literal child element.
        /// </summary>
        /// <param name="evTokenElement">
        /// The XML grandparent element with child with the value property XML element.
        /// </param>
        /// <param name="literalChildElement">
        /// The XML value property element to get the value attribute from.
        /// </param>
        /// <param name="strDisplayPath">
        /// The path to the display (for error reporting).
        /// </param>
        /// <param name="strValue">
        /// Returns the string value of the attribute.
        /// </param>
        /// <returns>
        /// Returns the success status code if strValue was set.  Otherwise,
        /// the method returns a status code indicating what went wrong.
        /// </returns>
        private StringServiceStatusCode GetValueOfStringValueAttribute(XElement evTokenElement,
                                                                 XElement literalChildElement,
                                                                 String strDisplayPath,
                                                                 out String strValue)
        {
            strValue = GetAttribute(literalChildElement, "value");
            if (String.IsNullOrEmpty(strValue))
            {
                // No value for value attribute.
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_VALUE_ATTRIBUTE_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);                
                return StringServiceStatusCode.StringsFileInvalidContent;
            }

            // The emptiness check runs again after the braces are removed, so "{}" and "{{}}" are
            // rejected.
            strValue = RemoveMatchingCurlyBraces(strValue);

            if (String.IsNullOrEmpty(strValue))
            {
                // Value of value attribute is empty .
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_VALUE_ATTRIBUTE_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);                
                return StringServiceStatusCode.StringsFileInvalidContent;
            }

            return StringServiceStatusCode.Success;
        }

        /// <summary>
        /// Gets the strValue of a right attribute for a string in an embedded variable string token.
        /// </summary>
        /// <param name="evTokenElement">
        /// The XML element that has the right attribute.
        /// </param>
        /// <param name="strDisplayPath">
        /// The path to the display (for error reporting).
        /// </param>
        /// <param name="bRightMostCharactersInStringAreDisplayed">
        /// Gets a true or false strValue indicating whether the right most
        /// characters in a string are displayed.
        /// </param>
        /// <returns>
        /// Returns the success status code if bRightMostCharactersInStringAreDisplayed was set.  Otherwise,
        /// the method returns a status code indicating what went wrong.
        /// </returns>
        private StringServiceStatusCode GetValueOfRightAttribute(XElement evTokenElement,
                                                                 String strDisplayPath,
                                                                 out bool? bRightMostCharactersInStringAreDisplayed)
        {
            bRightMostCharactersInStringAreDisplayed = null;
            String strRight = GetAttribute(evTokenElement, "right");
            if (String.IsNullOrEmpty(strRight))
            {
                // No value for right attribute.
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_RIGHT_ATTRIBUTE_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);
                return StringServiceStatusCode.StringsFileInvalidContent;
            }

            bool bRight;
            // bool.TryParse accepts only "True" or "False" in any case, with optional surrounding
            // whitespace. Values like "1" or "yes" are rejected.
            if (!bool.TryParse(strRight, out bRight))
            {
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_RIGHT_ATTRIBUTE_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);
                return StringServiceStatusCode.StringsFileInvalidContent;
            }

            bRightMostCharactersInStringAreDisplayed = bRight;
            return StringServiceStatusCode.Success;
        }

        /// <summary>
        /// Gets the strValue of a star attribute for a string in an embedded variable string token.
        /// </summary>
        /// <param name="evTokenElement">
        /// The XML element that has the star attribute.
        /// </param>
        /// <param name="strDisplayPath">
        /// The path to the display (for error reporting).
        /// </param>
        /// <param name="bShowStarCharacterIfStringIsLongerThanFieldWidth">
        /// Gets a true or false strValue indicating whether "*" characters
        /// should be displayed (if the string embedded variable takes more characters to
        /// display than it has to be displayed with).
        /// </param>
        /// <returns>
        /// Returns the success status code if bShowStarCharacterIfStringIsLongerThanFieldWidth was set.  Otherwise,
        /// the method returns a status code indicating what went wrong.
        /// </returns>
        private StringServiceStatusCode GetValueOfStarAttribute(XElement evTokenElement,
                                                                 String strDisplayPath,
                                                                 out bool? bShowStarCharacterIfStringIsLongerThanFieldWidth)
        {
            bShowStarCharacterIfStringIsLongerThanFieldWidth = null;
            String strShowStar = GetAttribute(evTokenElement, "star");
            if (String.IsNullOrEmpty(strShowStar))
            {
                // No value for star attribute.
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_STAR_ATTRIBUTE_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);
                return StringServiceStatusCode.StringsFileInvalidContent;
            }

            bool bShowStar;
            if (!bool.TryParse(strShowStar, out bShowStar))
            {
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_STAR_ATTRIBUTE_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);
                return StringServiceStatusCode.StringsFileInvalidContent;
            }

            bShowStarCharacterIfStringIsLongerThanFieldWidth = bShowStar;
            return StringServiceStatusCode.Success;
        }

        /// <summary>
        /// Creates a StringEVToken object based on the value of 
        /// the specified EVToken XML element in the strings file.
        /// </summary>
        /// <param name="evTokenElement">
        /// Specifies an EVTOKEN element from the strings file.  
        /// </param>
        /// <param name="strDisplayPath">
        /// The path to the display (for error reporting).
        /// </param>
        /// <param name="strParameters">
        /// The parameters being passed from the caller used when creating
        /// an embedded variable string evaluation token.
        /// </param>
        /// <param name="evToken">
        /// The return value of the new EVStringToken object.
        /// </param>
        /// <returns>
        /// Returns the success status code if everything was loaded okay.  Otherwise,
        /// the method returns a status code indicating what went wrong.
        /// </returns>
        private StringServiceStatusCode CreateStringEVToken(XElement evTokenElement, String strDisplayPath, String strParameters, out EVToken evToken)

        {
            evToken = null;

            // The first child must be either a <Tag>, <Literal>, <ParameterizedTag> or <ParameterizedLiteral> element.
            if (!evTokenElement.HasElements)
            {
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_EVTOKEN_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);           
                return StringServiceStatusCode.StringsFileInvalidContent;
            }

            // Same rule as for numeric tokens: only the first child node decides the kind, and a
            // non-element first node gives null.
            XElement childElement = evTokenElement.FirstNode as XElement;
            StringServiceStatusCode statusCode;
            if (String.Compare(childElement.Name.LocalName, "Tag", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                statusCode = CreateStringTagEVToken(evTokenElement, childElement, strDisplayPath, out evToken);
            }
            else if (String.Compare(childElement.Name.LocalName, "Literal", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                statusCode = CreateStringLiteralEVToken(evTokenElement, childElement, strDisplayPath, out evToken);
            }
            else if (String.Compare(childElement.Name.LocalName, "ParameterizedTag", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                statusCode = CreateStringParameterizedTagEVToken(evTokenElement, childElement, strDisplayPath, strParameters, out evToken);
            }
            else if (String.Compare(childElement.Name.LocalName, "ParameterizedLiteral", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                statusCode = CreateStringParameterizedLiteralEVToken(evTokenElement, childElement, strDisplayPath, strParameters, out evToken);
            }
            else
            {
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_EVTOKEN_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);           
                return StringServiceStatusCode.StringsFileInvalidContent;                
            }
            return statusCode;
        }

        /// <summary>
        /// Creates a TimeDateEVToken object based on the value of 
        /// the specified EVToken XML element in the strings file.
        /// </summary>
        /// <param name="evTokenElement">
        /// Specifies an EVTOKEN element from the strings file.  
        /// </param>
        /// <param name="strDisplayPath">
        /// The path to the display (for error reporting).
        /// </param>
        /// <param name="evToken">
        /// The return value of the new TimeDateEVToken object.
        /// </param>
        /// <returns>
        /// Returns the success status code if everything was loaded okay.  Otherwise,
        /// the method returns a status code indicating what went wrong.
        /// </returns>
        private StringServiceStatusCode CreateTimeDateEVToken(XElement evTokenElement, String strDisplayPath, out EVToken evToken)
        {
            evToken = null;
   
            // Get the value attribute's value (the time/date format).
            String strTimeDateFormat = GetAttribute(evTokenElement, "value");
            // A missing format here is reported with the tag-name error message.
            if (String.IsNullOrEmpty(strTimeDateFormat))
            {
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_TAG_NAME_ATTRIBUTE_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);           
                return StringServiceStatusCode.StringsFileInvalidContent;
            }

            // Validate the strTimeDateFormat as one of the supported strings for the format.
            TimeDateFormat? timeDateFormat;
            StringServiceStatusCode statusCode = ConvertStringToTimeDateFormat(evTokenElement, strTimeDateFormat, strDisplayPath, out timeDateFormat);
            if (statusCode != StringServiceStatusCode.Success)
            {
                return statusCode;
            }

            evToken = new EVTimeDateToken(timeDateFormat.Value);
            return StringServiceStatusCode.Success;
            }

        private StringServiceStatusCode ConvertStringToTimeDateFormat(XElement evTokenElement, 
                                                                      String strTimeDateFormat, 
                                                                      String strDisplayPath,
                                                                      out TimeDateFormat? timeDateFormat)
        {
            timeDateFormat = null;
            // The short codes map to formats, ignoring case. Any other code is an error, and no
            // error token is made.
            if (String.Compare(strTimeDateFormat, "SD", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                timeDateFormat = TimeDateFormat.ShortDate;
            }
            else if (String.Compare(strTimeDateFormat, "LD", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                timeDateFormat = TimeDateFormat.LongDate;
            }
            else if (String.Compare(strTimeDateFormat, "SDT", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                timeDateFormat = TimeDateFormat.ShortDateAndTime;
            }
            else if (String.Compare(strTimeDateFormat, "LDT", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                timeDateFormat = TimeDateFormat.LongDateAndTime;
            }
            else if (String.Compare(strTimeDateFormat, "T", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                timeDateFormat = TimeDateFormat.Time;
            }
            else if (String.Compare(strTimeDateFormat, "TSD", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                timeDateFormat = TimeDateFormat.TimeAndShortDate;
            }
            else if (String.Compare(strTimeDateFormat, "TLD", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                timeDateFormat = TimeDateFormat.TimeAndLongDate;
            }
            else
            {
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_EVTOKEN_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);
                return StringServiceStatusCode.StringsFileInvalidContent;
            }

            return StringServiceStatusCode.Success;
        }

        /// <summary>
        /// As a substitute for a StringEVToken (when an error is encountered),
        /// this method creates a StringEVToken that has an error status
        /// (all its methods only return embedded variable string values to becomes
        /// stars).
        /// </summary>
        /// <param name="evTokenElement">
        /// Specifies an EVTOKEN element from the strings file.
        /// </param>
        /// <param name="strDisplayPath">
        /// The path to the display (for error reporting).
        /// </param>
        /// <param name="evToken">
        /// The object that was created.
        /// </param>
        /// <returns>
        /// Returns the success status code unless the fixed length attributes are invalid.
        /// </returns>
        private StringServiceStatusCode CreateEVStringTokenInError(XElement evTokenElement,
                                                                   String strDisplayPath,
                                                                   out EVToken evToken)
        {
            // The error token is created before the attributes are checked. If a check fails, it
            // is still returned, but with a failure status that makes the caller drop it.
            evToken = new EVStringTokenInError();

            // Just double check to make sure our error made sense.
            Boolean? bFixedLengthString;
            StringServiceStatusCode statusCode = IsThisAFixedLengthString(evTokenElement, strDisplayPath, out bFixedLengthString);
            if (statusCode != StringServiceStatusCode.Success)
            {
                return statusCode;
            }

            // Without a fixed width, FixedNumberOfCharacters keeps its default.
            if (bFixedLengthString == true)
            {
                int? nNumberOfDigits;
                statusCode = GetValueOfStringLengthAttribute(evTokenElement, strDisplayPath, out nNumberOfDigits);
                if (statusCode != StringServiceStatusCode.Success)
                {
                    return statusCode;
                }

                ((EVStringTokenInError)evToken).FixedNumberOfCharacters = nNumberOfDigits.Value;
            }

            return StringServiceStatusCode.Success;
        }

        /// <summary>
        /// Does the real work of creating a StringEVToken object based on the value of 
        /// the specified EVToken's child Tag XML element in the strings file.
        /// </summary>
        /// <param name="evTokenElement">
        /// Specifies an EVTOKEN element from the strings file.  
        /// </param>
        /// <param name="tagChildElement">
        /// Specifies the EVToken's child <Tag> element.
        /// </param>
        /// <param name="strDisplayPath">
        /// The path to the display (for error reporting).
        /// </param>
        /// <param name="evToken">
        /// The return value of the new StringEVToken object.
        /// </param>
        /// <returns>
        /// Returns the success status code if everything was loaded okay.  Otherwise,
        /// the method returns a status code indicating what went wrong.
        /// </returns>
        private StringServiceStatusCode CreateStringTagEVToken(XElement evTokenElement, 
                                                                XElement tagChildElement,
                                                                String strDisplayPath,
                                                                out EVToken evToken)
        {
            // A plain tag needs no parameters, so null is passed for them.
            return CreateStringEVTokenImpl(evTokenElement, tagChildElement, NumericAndStringEVTokenChildType.Tag, strDisplayPath, null, out evToken);
        }

        /// <summary>
        /// Does the real work of creating a StringEVToken object based on the value of 
        /// the specified EVToken's child Literal XML element in the strings file.
        /// </summary>
        /// <param name="evTokenElement">
        /// Specifies an EVTOKEN element from the strings file.  
        /// </param>
        /// <param name="literalChildElement">
        /// Specifies the EVToken's child <Literal> element.
        /// </param>
        /// <param name="strDisplayPath">
        /// The path to the display (for error reporting).
        /// </param>
        /// <param name="evToken">
        /// The return value of the new StringEVToken object.
        /// </param>
        /// <returns>
        /// Returns the success status code if everything was loaded okay.  Otherwise,
        /// the method returns a status code indicating what went wrong.
        /// </returns>
        private StringServiceStatusCode CreateStringLiteralEVToken(XElement evTokenElement, 
                                                                XElement literalChildElement,
                                                                String strDisplayPath,
                                                                out EVToken evToken)
        {
            return CreateStringEVTokenImpl(evTokenElement, literalChildElement, NumericAndStringEVTokenChildType.Literal, strDisplayPath, null, out evToken);
        }

        /// <summary>
        /// Does the real work of creating a StringEVToken object based on the value of 
        /// the specified EVToken's child ParameterizedTag XML element in the strings file.
        /// </summary>
        /// <param name="evTokenElement">
        /// Specifies an EVTOKEN element from the strings file.  
        /// </param>
        /// <param name="parameterizedTagChildElement">
        /// Specifies the EVToken's child <ParameterizedTag> element.
        /// </param>
        /// <param name="strDisplayPath">
        /// The path to the display (for error reporting).
        /// </param>
        /// <param name="strParameters">
        /// The parameters being used when evaluating the display element.
        /// </param>
        /// <param name="evToken">
        /// The return value of the new StringEVToken object.
        /// </param>
        /// <returns>
        /// Returns the success status code if everything was loaded okay.  Otherwise,
        /// the method returns a status code indicating what went wrong.
        /// </returns>
        private StringServiceStatusCode CreateStringParameterizedTagEVToken(XElement evTokenElement, 
                                                                XElement parameterizedTagChildElement,
                                                                String strDisplayPath,
                                                                String strParameters,
                                                                out EVToken evToken)
        {
            return CreateStringEVTokenImpl(evTokenElement, parameterizedTagChildElement, NumericAndStringEVTokenChildType.ParameterizedTag, strDisplayPath, strParameters, out evToken);
        }

        /// <summary>
        /// Does the real work of creating a StringEVToken object based on the value of 
        /// the specified EVToken's child ParameterizedLiteral XML element in the strings file.
        /// </summary>
        /// <param name="evTokenElement">
        /// Specifies an EVTOKEN element from the strings file.  
        /// </param>
        /// <param name="parameterizedLiteralChildElement">
        /// Specifies the EVToken's child <ParameterizedLiteral> element.
        /// </param>
        /// <param name="strDisplayPath">
        /// The path to the display (for error reporting).
        /// </param>
        /// <param name="strParameters">
        /// The parameters being used when evaluating the display element.
        /// </param>
        /// <param name="evToken">
        /// The return value of the new StringEVToken object.
        /// </param>
        /// <returns>
        /// Returns the success status code if everything was loaded okay.  Otherwise,
        /// the method returns a status code indicating what went wrong.
        /// </returns>
        private StringServiceStatusCode CreateStringParameterizedLiteralEVToken(XElement evTokenElement, 
                                                                XElement parameterizedLiteralChildElement,
                                                                String strDisplayPath,
                                                                String strParameters,
                                                                out EVToken evToken)
        {
            return CreateStringEVTokenImpl(evTokenElement, parameterizedLiteralChildElement, NumericAndStringEVTokenChildType.ParameterizedLiteral, strDisplayPath, strParameters, out evToken);
        }

        private StringServiceStatusCode IsThisAFixedLengthString(XElement evTokenElement, String strDisplayPath, out bool? bFixedLengthString)
        {
            bFixedLengthString = null;

            // Get the attributes that indicate the embedded variable is a fixed length string.
            String strLenth = GetAttribute(evTokenElement, "length");
            String strRight = GetAttribute(evTokenElement, "right");
            String strStar  = GetAttribute(evTokenElement, "star");

            bool bAttributesAreEmpty = String.IsNullOrEmpty(strLenth);
            bool bRightAttributeIsEmpty = String.IsNullOrEmpty(strRight);
            bool bStarAttributeIsEmpty = String.IsNullOrEmpty(strStar);

            // The none or all rule.  Either none of these attributes are specified in which case 
            // we don't have a fixed length string and the length of the string takes as many 
            // characters as it needs, or and all these attributes are specified in which
            // we do have a fixed length string and the values
            // determine the alignment and parameters.
            if (bAttributesAreEmpty != bRightAttributeIsEmpty || bRightAttributeIsEmpty != bStarAttributeIsEmpty)
            {
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_FIXED_LENGTH_STRING_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);                
                return StringServiceStatusCode.StringsFileInvalidContent;
            }

            // At this point, either all the attributes are specified, or none are specified.
            // So, bAttributesAreEmpty can be used for all of the attributes.
            bFixedLengthString = !bAttributesAreEmpty;
            return StringServiceStatusCode.Success;
        }

        /// <summary>
        /// Does the real work of creating a embeddeded variable string evaluation token
        /// object specified by the tag type of the embedded variable string evaluation
        /// token element in the strings file.
        /// </summary>
        /// <param name="evTokenElement">
        /// Specifies an EVTOKEN element from the strings file.  
        /// </param>
        /// <param name="childElement">
        /// The EVToken's child element.
        /// </param>
        /// <param name="evTokenChildType"></param>
        /// <param name="strDisplayPath">
        /// The path to the display (for error reporting).
        /// </param>
        /// <param name="strParameters">
        /// The parameters (for error reporting and in conjunction with the .par file).
        /// </param>
        /// <param name="evToken">
        /// The return value of the new StringEVToken object.
        /// </param>
        /// <returns>
        /// Returns the success status code if everything was loaded okay.  Otherwise,
        /// the method returns a status code indicating what went wrong.
        /// </returns>
        private StringServiceStatusCode CreateStringEVTokenImpl(XElement evTokenElement,
                                                                XElement childElement,
                                                                NumericAndStringEVTokenChildType evTokenChildType,
                                                                String strDisplayPath,
                                                                String strParameters,
                                                                out EVToken evToken)

        {
            evToken = null;

            // Get the tag name or the value, depending on the child element's type.
            String strTagName = null;
            String strValue   = null;
            StringServiceStatusCode statusCode;
            switch (evTokenChildType)
            {
                case NumericAndStringEVTokenChildType.Literal:
                    {
                        statusCode = GetValueOfStringValueAttribute(evTokenElement, childElement, strDisplayPath, out strValue);
                        if (statusCode != StringServiceStatusCode.Success)
                        {
                            // If getting the value of the value attirbute is a problem, then
                            // we will return an EVStringTokenInError object.
                            String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_MISSING_OR_INVALID_LITERAL_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath);
                            TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);           
                            // An invalid literal gives a starred token that still respects the
                            // fixed-width attributes. Invalid width attributes fail the load
                            // instead.
                            return CreateEVStringTokenInError(evTokenElement, strDisplayPath, out evToken);
                        }
                    }
                    break;

                case NumericAndStringEVTokenChildType.Tag:
                    {
                        statusCode = GetValueOfNameAttribute(evTokenElement, childElement, strDisplayPath, out strTagName);
                        if (statusCode != StringServiceStatusCode.Success)
                        {
                            // If getting the value of the name attirbute is a problem, then
                            // we will return an EVStringTokenInError object.
                            String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_MISSING_OR_INVALID_TAG_NAME_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath);
                            TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);           
                            return CreateEVStringTokenInError(evTokenElement, strDisplayPath, out evToken);
                        }
                    }
                    break;

                case NumericAndStringEVTokenChildType.ParameterizedTag:
                    {
                        // When a parameter is missing, strTagName may be empty here. That empty
                        // name is then passed to EVStringToken.
                        statusCode = GetStringAfterParameterSubstitution(childElement, strDisplayPath, strParameters, false, out strTagName);
                        if (statusCode != StringServiceStatusCode.Success)
                        {
                            // If getting the value of the parameter substitution attribute
                            // is a problem, then we will return an EVStringTokenInError
                            // object.
                            String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_MISSING_OR_INVALID_PARAMETER_VALUE_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath, strParameters);
                            TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);           
                            return CreateEVStringTokenInError(evTokenElement, strDisplayPath, out evToken);
                        }
                    }
                    break;
    
                case NumericAndStringEVTokenChildType.ParameterizedLiteral:
                    {
                        statusCode = GetStringAfterParameterSubstitution(childElement, strDisplayPath, strParameters, true, out strValue);
                        if (statusCode != StringServiceStatusCode.Success)
                        {
                            // If getting the value of the parameter substitution attribute
                            // is a problem, then we will return an EVStringTokenInError
                            // object.
                            String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_MISSING_OR_INVALID_PARAMETER_VALUE_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath, strParameters);
                            TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);           
                            return CreateEVStringTokenInError(evTokenElement, strDisplayPath, out evToken);
                        }

                        // The substituted value may be wrapped in curly braces (they are added
                        // during parameter substitution), but a literal isn't a tag reference,
                        // so any matching curly brace wrappings are removed.
                        strValue = RemoveMatchingCurlyBraces(strValue);
                    }
                    break;

                default:
                    {
                        String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_EVTOKEN_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath);
                        TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);           
                        return StringServiceStatusCode.StringsFileInvalidContent;                
                    }
            }

            // Are we creating a EVStringToken or an EVStringLiteralToken?
            // First, figure out if we are/aren't supposed to have a fixed length string.
            Boolean? bFixedLengthString;
            // This is checked after the child value is read, so a bad fixed-length set fails the
            // load even when the value itself was valid.
            statusCode = IsThisAFixedLengthString(evTokenElement, strDisplayPath, out bFixedLengthString);
            if (statusCode != StringServiceStatusCode.Success)
            {
                return statusCode;
            }

            if (bFixedLengthString.Value)
            {
                int? nNumberOfDigits;
                statusCode = GetValueOfStringLengthAttribute(evTokenElement, strDisplayPath, out nNumberOfDigits);
                if (statusCode != StringServiceStatusCode.Success)
                {
                    return statusCode;
                }

                bool? bRightMostCharactersInStringAreDisplayed;
                statusCode = GetValueOfRightAttribute(evTokenElement, strDisplayPath, out bRightMostCharactersInStringAreDisplayed);
                if (statusCode != StringServiceStatusCode.Success)
                {
                    return statusCode;
                }

                bool? bShowStarCharacterIfStringIsLongerThanFieldWidth;
                statusCode = GetValueOfStarAttribute(evTokenElement, strDisplayPath, out bShowStarCharacterIfStringIsLongerThanFieldWidth);
                if (statusCode != StringServiceStatusCode.Success)
                {
                    return statusCode;
                }

                // Create the appropriate EVToken based on the child element's type.
                switch (evTokenChildType)
                {
                    case NumericAndStringEVTokenChildType.Literal:
                    case NumericAndStringEVTokenChildType.ParameterizedLiteral:
                        evToken = new EVStringLiteralToken(nNumberOfDigits.Value, bRightMostCharactersInStringAreDisplayed.Value, bShowStarCharacterIfStringIsLongerThanFieldWidth.Value, strValue);
                    break;

                    case NumericAndStringEVTokenChildType.Tag:
                    case NumericAndStringEVTokenChildType.ParameterizedTag:
                        evToken = new EVStringToken(nNumberOfDigits.Value, bRightMostCharactersInStringAreDisplayed.Value, bShowStarCharacterIfStringIsLongerThanFieldWidth.Value, strTagName, m_DataItemTable);
                    break;

                    default:
                    {
                        String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_EVTOKEN_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath);
                        TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);           
                        return StringServiceStatusCode.StringsFileInvalidContent;                
                    }
                }
            }
            else 
            {
                // Create the appropriate EVToken based on the child element's type.
                switch (evTokenChildType)
                {
                    case NumericAndStringEVTokenChildType.Literal:
                    case NumericAndStringEVTokenChildType.ParameterizedLiteral:
                        evToken = new EVStringLiteralToken(strValue);
                    break;

                    case NumericAndStringEVTokenChildType.Tag:
                    case NumericAndStringEVTokenChildType.ParameterizedTag:
                        evToken = new EVStringToken(strTagName, m_DataItemTable);
                    break;

                    default:
                    {
                        String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_EVTOKEN_IN_STRINGS_FILE, evTokenElement.ToString(), strDisplayPath);
                        TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);           
                        return StringServiceStatusCode.StringsFileInvalidContent;                
                    }
                }
            }

            return StringServiceStatusCode.Success;            
        }

        /// <summary>
        /// Gets the display string id (object, property and optional state) defined
        /// by a String element in the strings file.
        /// </summary>
        /// <param name="stringElement">
        /// The XML element that defines the display string id.
        /// </param>
        /// <param name="strDisplayPath">
        /// The path to the display (for error reporting).
        /// </param>
        /// <param name="displayStringID">
        /// The display string id that was read.
        /// </param>
        /// <returns>
        /// Returns the success status code if displayStringID was set.  Otherwise,
        /// the method returns a status code indicating what went wrong.
        /// </returns>
        private StringServiceStatusCode GetDisplayStringIDFromStringElement(XElement stringElement, String strDisplayPath, out DisplayStringID? displayStringID)
            {
            displayStringID = null;

            String strObject = GetAttribute(stringElement, "object");
            String strProperty = GetAttribute(stringElement, "property");
            String strState = GetAttribute(stringElement, "state");

            // The object and property atttributes are required.
            if (String.IsNullOrEmpty(strObject) || String.IsNullOrEmpty(strProperty))
            {
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_DISPLAY_STRING_ID_IN_STRINGS_FILE, stringElement.Value, strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);
                return StringServiceStatusCode.StringsFileInvalidContent;
            }

            bool bIsMultistate = false;
            Int32 nStateValue = 0;
            // Having a state attribute makes the id multi-state, even when the state is 0. This
            // changes the table key; see FormatTableKey.
            if (!String.IsNullOrEmpty(strState))
            {
                // State attribute provided.
                if (!Int32.TryParse(strState, NumberStyles.Integer, CultureInfo.InvariantCulture, out nStateValue))
                {
                    String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_DISPLAY_STRING_ID_IN_STRINGS_FILE, stringElement.Value, strDisplayPath);
                    TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);
                    return StringServiceStatusCode.StringsFileInvalidContent;
                }

                bIsMultistate = true;
            }

            displayStringID = new DisplayStringID(bIsMultistate, strObject, strProperty, nStateValue);
            return StringServiceStatusCode.Success;
        }

        /// <summary>
        /// Loads the strings file into an XML document tree.
        /// </summary>
        /// <param name="strDisplayPath">
        /// The path to the display (for error reporting).
        /// </param>
        /// <param name="document">
        /// Gets the strings file loaded as an XML document.
        /// </param>
        /// <returns>
        /// Returns a success status code if an XML document is returned.  Otherwise,
        /// the method returns a status code indicating what went wrong.
        /// </returns>
        private StringServiceStatusCode LoadStringsFileIntoXMLDocument(String strDisplayPath, out XDocument document)
        {
            try
            {
                // Load the XML.
                document = XDocument.Parse(m_strStringsFileContents);
            }
            catch (Exception e)
            {
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_ERROR_READING_CONTENTS_OF_STRINGS_FILE_WITH_EXCEPTION, strDisplayPath, e.Message);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);                
                document = null;
                return StringServiceStatusCode.StringsFileInvalidContent;
            }

            return StringServiceStatusCode.Success;
        }

        /// <summary>
        /// If the specified string doesn't already end with a DirectorySeparatorChar
        /// character as the last character, the method appends the directory separator
        /// character.
        /// </summary>
        /// <param name="strPathToAppendDirectorySeparatorCharacter">
        /// The string to append a directory separator character to.
        /// </param>
        private void AppendDirectorySeparatorCharacter(ref StringBuilder strPathToAppendDirectorySeparatorCharacter)
        {
            // The builder must not be empty, because the last character is read.
            if (strPathToAppendDirectorySeparatorCharacter[strPathToAppendDirectorySeparatorCharacter.Length-1] != Path.DirectorySeparatorChar)
            {
                strPathToAppendDirectorySeparatorCharacter.Append(Path.DirectorySeparatorChar);
            }
        }

        /// <summary>
        /// Resets the members of this object.
        /// </summary>
        private void Clear()
        {
            if (m_Table != null && m_Table.Count > 0)
            {
                // Handle any EVToken's that are IDisposable.  Most are not.
                foreach (KeyValuePair<String, DisplayStringIDInformation> kvp in m_Table)
                {
                    // Same casting rule as in Dispose: every EVToken in the table must implement
                    // IDisposable.
                    foreach (EVToken evToken in kvp.Value.evTokenList)
                    {
                        ((IDisposable)evToken).Dispose();
                    }
                }

                m_Table.Clear();
            }
            m_strADsPathToArea = null;

            if (m_ParameterTable != null)
            {
                m_ParameterTable.Clear();
                // Reset to null, not just emptied, so that InitializeParameterTable reads the
                // parameters again for the next load.
                m_ParameterTable = null;
            }

            // The connection document belongs to the previous load and must be rebuilt by
            // ActivateImmediateDisplayStringIDs.
            m_connectionFileDocument = null;
        }

        /// <summary>
        /// Gets the ADs path to the area, the default locale id and the update rate.  The document
        /// must be loaded before we started asking for values.
        /// </summary>
        /// <param name="stringsFileDocument">
        /// XML document for looking up the area/locale information.
        /// </param>
        /// <param name="strDisplayPath">
        /// The path to the display (for error reporting).
        /// </param>
        /// <param name="strADsPathToArea">
        /// Outputs the ADs path to the area that contains this display.
        /// </param>
        /// <param name="nDefaultLocaleID">
        /// Outputs the default locale id for this request.
        /// </param>
        /// <param name="strUpdateRate">
        /// Outputs the update rate.
        /// </param>
        /// <returns>
        /// Returns Success if everything is ok or a status code representing why
        /// the string id table could not be loaded.
        /// </returns>
        private StringServiceStatusCode GetADsPathToAreaAndDefaultLocaleID(XDocument stringsFileDocument, String strDisplayPath, out String strADsPathToArea, out Int64 nDefaultLocaleID, out String strUpdateRate)
        {
            // Intiailize outputs.
            strADsPathToArea = null;
            nDefaultLocaleID = 0;
            strUpdateRate = "PT1.0S";

            // Find the Strings object whose has the context attribute and the default attribute values.
            XElement stringObject = null;
            var stringsElements = stringsFileDocument.Descendants("Strings");
            if (stringsElements.Count<XElement>() > 0)
            {
                // Only the first Strings element supplies context, default locale and rate.
                stringObject = stringsElements.First<XElement>();
            }

            if (stringObject == null)
            {
                // No context attribute found.
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_REQUESTED_CONTEXT_NOT_FOUND_IN_STRINGS_FILE, "Strings", strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);                
                return StringServiceStatusCode.AreaPathNotFoundInStringsFile;
            }

            // Get the context (the resolved path to the area)
            strADsPathToArea = GetAttribute(stringObject, "context");
            if (String.IsNullOrEmpty(strADsPathToArea))
            {
                // No context attribute found.
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_CONTEXT_ATTRIBUTE_IN_STRINGS_FILE, "Strings", strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);                
                return StringServiceStatusCode.AreaPathNotFoundInStringsFile;
            }

            // Get the default locale value.
            String strDefaultLocaleID = GetAttribute(stringObject, "default");
            if (String.IsNullOrEmpty(strDefaultLocaleID))
            {
                // No default attribute found.
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_DEFAULT_ATTRIBUTE_IN_STRINGS_FILE, "Strings", strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);                
                return StringServiceStatusCode.DefaultLocaleIDNotFoundInStringsFile;
            }

            // The default locale must be an integer. It is loaded when the requested locale is not
            // in the strings file.
            if (!Int64.TryParse(strDefaultLocaleID, NumberStyles.Integer, CultureInfo.InvariantCulture, out nDefaultLocaleID))
            {
                // Invalid default attribute.
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_DEFAULT_ATTRIBUTE_IN_STRINGS_FILE, "Strings", strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);                
                return StringServiceStatusCode.DefaultLocaleIDNotFoundInStringsFile;
            }

            String strRate = GetAttribute(stringObject, "rate");
            // A missing rate is logged but is not an error, and the load continues with the
            // default.
            if (String.IsNullOrEmpty(strRate))
            { 
                // If there wasn't a rate attribute, we will just keep the
                // default update rate, but we will log the problem:
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_INVALID_RATE_ATTRIBUTE_IN_STRINGS_FILE, "Strings", strDisplayPath);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);
            }
            else
            {
                strUpdateRate = strRate;
            }

            return StringServiceStatusCode.Success;
        }

        /// <summary>
        /// Create a property (a.k.a sample) connection file needed to provide insight into the property table manager component. 
        /// The file contains both a list of properties and a rate at which property updates are desired.
        /// </summary>
        /// <param name="strDisplayPath">
        /// The display path being processed.
        /// </param>
        /// <param name="strParameters">
        /// The parameters that will be used to detect when a parameterized connection
        /// file needs to be exported instead of a connection file that does not
        /// require parameterization.
        /// </param>
        /// <param name="strUpdateRate">
        /// Gets the initial update rat of the connection file's update rate.
        /// </param>
        /// <param name="connectionsFileDocument">
        /// The property (a.k.a sample) connection file needed to provide insight into the property table manager component.
        /// </param>
        private StringServiceStatusCode CreateConnectionFile(String strDisplayPath, String strParameters, String strUpdateRate, out XDocument connectionsFileDocument)
            {
            // Named, non-deafult, namespace.
            // Note: by using the namespace, element names can easily change over time without
            // causing comaptibility problems because they are defined in the namespace.
            XNamespace xmlNameSpace = ConnectionFileStrings.XMLNS_ATTRIBUTE_VALUE;

            // Intiialize the connection file as a new XML document with utf-8 encoding.
            connectionsFileDocument = new XDocument();
            connectionsFileDocument.Declaration = new XDeclaration("1.0", "utf-8", "yes");

            // <namespace:connections version="1.0" context="XXXXX">
            XElement connectionsElement = new XElement(xmlNameSpace + ConnectionFileStrings.CONNECTIONS_ELEMENT_NAME,
                                                                      new XAttribute(ConnectionFileStrings.VERSION_ATTRIBUTE_NAME, ConnectionFileStrings.VERSION_ATTRIBUTE_VALUE),
                                                                      new XAttribute(ConnectionFileStrings.CONTEXT_ATTRIBUTE_NAME, m_strADsPathToArea));
            connectionsFileDocument.Add(connectionsElement); 

            //     <namespace:read rate="#.#S">
            XElement readElement = new XElement(xmlNameSpace + ConnectionFileStrings.READ_ELEMENT_NAME, new XAttribute(ConnectionFileStrings.RATE_ATTRIBUTE_NAME, ConnectionFileStrings.RATE_VALUE));
            connectionsElement.Add(readElement);

            // Information needed to see if the tag that was already added. 
            Dictionary<String, Boolean> dictionaryOfTagsUsed = new Dictionary<String, Boolean>();

            // Only the tags of display string ids using the immediate evaluation keyword
            // are put in the connection file, and the list of tags we return doesn't
            // have any duplicates.
            foreach (KeyValuePair<String, DisplayStringIDInformation> kvp in m_Table)
            {
                // Only specify immediate embedded variable strings in the sample file.
                if (kvp.Value.evaluationMode == EvaluationMode.Immediate)
                {
                    // Iterate thru all the embedded variable string's eval tokens.
                    List<EVToken> evTokenList = kvp.Value.evTokenList;
                    // An immediate entry with a null evTokenList throws here.
                    foreach (EVToken embeddedVariableStringtoken in evTokenList)
                    {
                        // If this eval token contains a tag name, we need to add it
                        // to the sample list.  Otherwise the token just contains a hard 
                        // coded value, so there is nothing to actually evaluate.
                        if (embeddedVariableStringtoken != null && embeddedVariableStringtoken.ContainsTag && !String.IsNullOrEmpty(embeddedVariableStringtoken.TagName))
                        {
                            // Make sure we don't double up any tags.
                            if (!dictionaryOfTagsUsed.ContainsKey(embeddedVariableStringtoken.TagName))
                            {
                                //         <namespace:object id="tag name">
                                XElement objectElement = new XElement(xmlNameSpace + ConnectionFileStrings.OBJECT_ELEMENT_NAME, new XAttribute(ConnectionFileStrings.ID_ATTRIBUTE_NAME, embeddedVariableStringtoken.TagName));
                                readElement.Add(objectElement);

                                //             <namespace:connection>tag name</namespace:connection>
                                XElement connectionElement = new XElement(xmlNameSpace + ConnectionFileStrings.CONNECTION_ELEMENT_NAME, embeddedVariableStringtoken.TagName);
                                objectElement.Add(connectionElement);
                            
                                // Mark the tag as having been used.
                                dictionaryOfTagsUsed[embeddedVariableStringtoken.TagName] = true;

                                // Create an entry that gets used in the caller to initialize the data item table
                                // for immediate updating with constant value data items.  This way we won't
                                // pound the dev server on startup because we know we are going to need
                                // this immediate tagname in the DataItemTable.
                                m_DataItemTable.UpdateDataItem(embeddedVariableStringtoken.TagName, new DataItemValue());
                            }
                        }
                    }
                }
            }

            return StringServiceStatusCode.Success;      
        }

               /// <summary>
        /// Gets the value of a named attribute from the specified element.
        /// </summary>
        /// <param name="element">
        /// The element whose attribute is read.
        /// </param>
        /// <param name="strAttributeName">
        /// The name of the attribute.
        /// </param>
        /// <returns>
        /// Returns the attribute's value or an empty string if there is none.
        /// </returns>
        private String GetAttribute(XElement element, String strAttributeName)
        {
            String strValue = String.Empty;

            // A null element or name gives String.Empty, never null, so callers only need an
            // IsNullOrEmpty check.
            if (element != null && !String.IsNullOrEmpty(strAttributeName))
            {
                XAttribute attribute = element.Attribute(strAttributeName);
                if (attribute != null)
                {
                    strValue = attribute.Value;
                }
            }

            return strValue;
        }

        /// <summary>
        /// Checks if the specified file exists in isolated storage.
        /// </summary>
        /// <param name="strRelativePathToFile">
        /// The relative path to the file in isolated storage.
        /// </param>
        /// <returns>
        /// Returns true if the file exists; otherwise, false.
        /// </returns>
        private bool FileExistsInIsolatedStorage(String strRelativePathToFile)
        {
            IsolatedStorageFile userStore;
            try
            {
                // Open application's isolated storage area.
                userStore = IsolatedStorageFile.GetUserStoreForApplication();

                // Check if the file exists
                return userStore.FileExists(strRelativePathToFile);
            }
            catch (Exception e)
            {
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_ERROR_ACCESSING_ISOLATED_STORAGE_WITH_EXCEPTION, e.Message);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);                
                // Storage errors are logged and reported as the file not existing.
                return false;
            }
        }

        /// <summary>
        /// Deletes a property connection  file (a.k.a. sample file) from isolated storage.
        /// </summary>
        /// <param name="strRelativePathToFile">
        /// The path to the sample file to be deleted from isolated storage.
        /// </param>
        private void DeleteFileInIsolatedStorage(String strRelativePathToFile)
        {
            try
            {
                IsolatedStorageFile userStore = IsolatedStorageFile.GetUserStoreForApplication();
                // Errors, including a missing file, are logged and not rethrown.
                userStore.DeleteFile(strRelativePathToFile);
            }
            catch (Exception e)
            {
                String strErrorMessage = String.Format(CultureInfo.CurrentCulture, ResourceStrings.IDS_ERROR_ACCESSING_ISOLATED_STORAGE_WITH_EXCEPTION, e.Message);
                TraceAndDiagnosticsHelper.LogMessage(strErrorMessage, RNADiagSeverity.Error);                
            }
        }

        /// <summary>
        /// Helper method that tests if the beginning and ending characters of the 
        /// string are a matching set of curly braces.  If they are, the curly
        /// braces are removed.
        /// </summary>
        /// <param name="strValue">
        /// The string you want to have matching curly braces removed from.
        /// </param>
        /// <returns>
        /// Returns the string with matching curly braces removed surrounding the
        /// string value of the string.
        /// </returns>
        private String RemoveMatchingCurlyBraces(String strValue)
        {
            // Make sure there aren't any extra leading or trailing spaces in the strValue.
            strValue = strValue.Trim();

            // Simple case of a value that can't have matching curly braces.
            if (String.IsNullOrEmpty(strValue) || strValue.Length == 1)
            {
                return strValue;
            }

            // Search from the front and end of the string to see if the first and last characters match and are curly braces.
            int nStartingIndex = 0;
            int nEndingIndex = strValue.Length - 1;
            bool bMatchFound = false;
            // Pairs are removed only while both ends are braces at the same time. For example
            // "{{5}}" becomes "5", and "{5" is left unchanged.
            while (nStartingIndex < nEndingIndex && strValue[nStartingIndex] == '{' && strValue[nEndingIndex] == '}')
            {
                ++nStartingIndex;
                --nEndingIndex;
                bMatchFound = true;
            }

            if (bMatchFound)
            {
                // The value consisted only of curly braces.
                if (nStartingIndex > nEndingIndex)
                {
                    return String.Empty;
                }

                return strValue.Substring(nStartingIndex, nEndingIndex-nStartingIndex+1);
            }

            return strValue;
        }    }
}
