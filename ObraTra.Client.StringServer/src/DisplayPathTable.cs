using System;
using System.Collections.Generic;
using System.Globalization;

namespace ObraTra.Client.StringServer
{
    /// <summary>
    /// Class to store the display path table. Display path as the key to 
    /// store strings file information.
    /// The display path could be appended with parameters to uniquely
    /// identify strings information for every parameterized display.
    /// </summary>
    class DisplayPathTable : IDisposable
    {
        Dictionary<string, DisplayStringIDTable> m_Table;
        DateTime m_LastAccessedTime;
        bool m_bDisposed;

        public DisplayPathTable()
        {
            // Keys are already upper-cased by GetTableKey, so the case-insensitive comparer only
            // matters for direct lookups such as IsDisplayPathInUse.
            m_Table = new Dictionary<string, DisplayStringIDTable>(StringComparer.OrdinalIgnoreCase);
            ResetLastAccessedTime();
        }

        ~DisplayPathTable()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool bDisposing)
        {
            if (m_bDisposed)
            {
                return;
            }

            if (bDisposing)
            {
                if (m_Table != null)
                {
                    m_Table.Clear();
                }
            }

            m_bDisposed = true;
        }

        
        public void Add(string strDisplayPath,string strParameters, DisplayStringIDTable displayStringIDTable)
        {
            // Every access, including a miss, refreshes the last-accessed time.
            ResetLastAccessedTime();
            //first remove the old ones
            Remove(strDisplayPath,strParameters);
            //now add the new one
            string strKey = GetTableKey(strDisplayPath, strParameters);
            // Dictionary.Add throws on a duplicate key; the preceding Remove clears any existing
            // entry so re-adding a path replaces it.
            m_Table.Add(strKey,displayStringIDTable);
        }

        public void Remove(string strDisplayPath, string strParameters)
        {
            ResetLastAccessedTime();
            string strKey = GetTableKey(strDisplayPath, strParameters);
            DisplayStringIDTable discardTable;
            if (m_Table.TryGetValue(strKey, out discardTable))
            {
                IDisposable discardTableAsDisposable = discardTable as IDisposable;
                if (discardTableAsDisposable != null)
                {
                    // The replaced table is disposed before removal, so callers must not keep
                    // using a table they fetched earlier for the same key.
                    discardTableAsDisposable.Dispose();
                }
                m_Table.Remove(strKey);
            }
        }

        public bool GetTableValue(string strDisplayPath,string strParameters,
                        out DisplayStringIDTable displayStringIDTable)
        {
            ResetLastAccessedTime();
            string strKey = GetTableKey(strDisplayPath, strParameters);
            if (!m_Table.TryGetValue(strKey, out displayStringIDTable))
            {
                displayStringIDTable = null;
                return false;
            }

            return true;
        }

        public DateTime LastAccessedTime 
        {
            get{return m_LastAccessedTime;}            
        }
        
        protected void ResetLastAccessedTime()
        {
            m_LastAccessedTime = DateTime.Now;
        }

        public void Update(bool bNewApplicationPublished,
                                  out bool bDisplayPathTableEmptyAfterUpdate)
        {
            List<string> matchingKeys;
            DisplayStringIDTable discardTable;

            // Starts true so an empty or null table reports empty.
            bDisplayPathTableEmptyAfterUpdate = true;

            if (m_Table == null)
            {
                return;
            }
            //find all the keys in the dictionary that are to be updated.
            //we cannot update the dictionary while iterating over it.
            matchingKeys = new List<string>();
            foreach (KeyValuePair<string, DisplayStringIDTable> pair in m_Table)
            {
                // Only a new application publication discards entries; otherwise every entry is
                // kept and the table is reported non-empty.
                if (bNewApplicationPublished)
                {
                    matchingKeys.Add(pair.Key);
                }
                else
                {
                    bDisplayPathTableEmptyAfterUpdate = false;
                }
            }

            //refresh the display path table by removing the key so that next time
            //the data will be fetched and cached again.
            foreach (string key in matchingKeys)
            {                
                // Keys were collected first because removing from a Dictionary during enumeration
                // throws.
                discardTable = m_Table[key];
                discardTable.Dispose();
                m_Table.Remove(key);               
            }                        
        }

        /// <summary>
        /// Removes and disposes (stopping their collections) the display tables whose last access
        /// is at least timeToKeepAlive old. The out flag is true when no table is left.
        /// </summary>
        public void AgeTable(TimeSpan timeToKeepAlive, out bool bDisplayPathTableEmptyAfterAgeing)
        {
            List<string> agedKeys = new List<string>();
            foreach (KeyValuePair<string, DisplayStringIDTable> pair in m_Table)
            {
                if (pair.Value.LastAccessedTime + timeToKeepAlive <= DateTime.Now)
                    agedKeys.Add(pair.Key);
            }

            foreach (string key in agedKeys)
            {
                m_Table[key].Dispose();
                m_Table.Remove(key);
            }
            bDisplayPathTableEmptyAfterAgeing = 0 == m_Table.Count;
        }

        /// <summary>
        /// Used to check if there is valid cached strings file information for
        /// the specified display path
        /// </summary>
        /// <param name="strDisplayPath"></param>
        /// <returns></returns>
        public bool IsDisplayPathInUse(string strDisplayPath)
        {
            // The argument is matched against combined keys, so a path with parameters appended is
            // found only when passed with those parameters; no ToUpper is applied here, but the
            // comparer ignores case.
            if (m_Table.ContainsKey(strDisplayPath))
            {
                return true;
            }

            return false;
        }

        private string GetTableKey(string strDisplayPath, string strParameters)
        {
            // Null or empty parameters give the bare upper-cased path, so both share one entry.
            // Example: path "main" with parameters "p1" gives key "MAINP1".
            if (string.IsNullOrEmpty(strParameters))
            {
                return strDisplayPath.ToUpper(CultureInfo.InvariantCulture);
            }

            // Path and parameters are joined without a separator, so "AB"+"C" and "A"+"BC" map to
            // the same key. A null display path throws here.
            return strDisplayPath.ToUpper(CultureInfo.InvariantCulture) +
                 strParameters.ToUpper(CultureInfo.InvariantCulture);
        }
    }
}
