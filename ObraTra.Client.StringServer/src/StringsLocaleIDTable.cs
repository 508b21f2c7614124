/*
 * Keeps one DisplayPathTable per locale ID in a dictionary and owns each table, so replacing or
 * removing an entry through Remove disposes the old table. Add, Remove and GetTableValue stamp a
 * last-accessed time, which outside code can read through LastAccessedTime. Update and AgeTable
 * pass their call down to every stored table, then drop the locales whose table signals that it
 * should go. Keys are collected first because a Dictionary cannot be changed while it is being
 * enumerated. IsDisplayPathInUse asks each table in turn.
 */
using System;
using System.Collections.Generic;

namespace ObraTra.Client.StringServer
{
    internal class StringsLocaleIDTable : IDisposable
    {
        /// <summary>
        /// The access time is set at construction, so a freshly built table that has never been
        /// read does not look stale to code checking LastAccessedTime.
        /// </summary>
        public StringsLocaleIDTable()
        {
            m_Table = new Dictionary<long, DisplayPathTable>();
            ResetLastAccessedTime();
        }

        //---------------------------------------------------------------------
        //---------------------------------------------------------------------
        ~StringsLocaleIDTable()
        {
            // The finalizer path passes false, so the dictionary is left alone, because other
            // managed objects may already have been finalized by then.
            Dispose(false);
        }
        public void Dispose()
        {
            Dispose(true);
            // After a full dispose there is nothing left for the finalizer to do, so it is
            // skipped.
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool bDisposing)
        {
            if (m_bDisposed)
                return;

            if (bDisposing)
            {
                if (m_Table != null)
                    m_Table.Clear();
            }

            m_bDisposed = true;
        }

        //---------------------------------------------------------------------
        // Adds a strings file record.
        //---------------------------------------------------------------------
        public void Add(long nLocaleID, DisplayPathTable displayPathTable)
        {
            ResetLastAccessedTime();

            // Removing first disposes any table already stored for this locale and avoids the
            // ArgumentException that Dictionary.Add throws on a duplicate key; for example, adding
            // locale 7 twice leaves only the second table.
            Remove(nLocaleID);

            m_Table.Add(nLocaleID, displayPathTable);
        }

        //---------------------------------------------------------------------
        // Removes a strings file record.
        //---------------------------------------------------------------------
        public void Remove(long nLocaleID)
        {
            ResetLastAccessedTime();

            DisplayPathTable displayPathTableAlreadyExists;
            if (m_Table.TryGetValue(nLocaleID, out displayPathTableAlreadyExists))
            {
                // Add accepts a null table, so the value is checked before Dispose is called.
                if (displayPathTableAlreadyExists != null)
                    displayPathTableAlreadyExists.Dispose();

                m_Table.Remove(nLocaleID);
            }
        }

        //---------------------------------------------------------------------
        // Gets a strings file record path.
        //---------------------------------------------------------------------
        public bool GetTableValue(long nLocaleID, out DisplayPathTable displayPathTable)
        {
            ResetLastAccessedTime();

            // On a miss the out value is set to null and false is returned, so callers must check
            // the result before using the table.
            if (m_Table.TryGetValue(nLocaleID, out displayPathTable) == false)
            {
                displayPathTable = null;
                return false;
            }

            return true;
        }

        //---------------------------------------------------------------------
        // Gets the object last accessed time.
        //---------------------------------------------------------------------
        public DateTime LastAccessedTime
        {
            get { return m_LastAccessedTime; }
        }
        protected void ResetLastAccessedTime()
        {
            // This is local wall-clock time. The constructor, Add, Remove and GetTableValue reset
            // it. Update, AgeTable and IsDisplayPathInUse do not, except when AgeTable drops a
            // locale through Remove.
            m_LastAccessedTime = DateTime.Now;
        }

        //---------------------------------------------------------------------
        // Update.
        //---------------------------------------------------------------------
        public void Update(bool bNewApplicationPublished)
        {
            // Keys are gathered first and removed after the loop, because changing a Dictionary
            // while enumerating it throws InvalidOperationException.
            List<long> listLocaleIDs = new List<long>();

            bool bRemove;
            foreach (KeyValuePair<long, DisplayPathTable> kvp in m_Table)
            {
                // Each table reports through bRemove whether its locale should be dropped; the
                // flag is reassigned on every call, so it needs no reset between iterations.
                kvp.Value.Update(bNewApplicationPublished, out bRemove);
                if (bRemove)
                    listLocaleIDs.Add(kvp.Key);
            }

            foreach (long LocaleID in listLocaleIDs)
            {
                // Unlike AgeTable, removal here goes straight to the dictionary and so does not
                // reset the access time.
                m_Table.Remove(LocaleID);
            }
        }

        //---------------------------------------------------------------------
        // Ages out the display tables not accessed for timeToKeepAlive; a
        // locale left with none is removed and disposed.
        //---------------------------------------------------------------------
        public void AgeTable(TimeSpan timeToKeepAlive)
        {
            // As in Update, keys are collected first; each is then dropped through Remove, which
            // disposes the table and also refreshes LastAccessedTime.
            List<long> listLocaleIDs = new List<long>();

            bool bEmpty;
            foreach (KeyValuePair<long, DisplayPathTable> kvp in m_Table)
            {
                // bEmpty comes back true when the table has nothing left after aging; for example,
                // if locale 7's table reports empty, locale 7 is removed after the loop.
                kvp.Value.AgeTable(timeToKeepAlive, out bEmpty);
                if (bEmpty)
                    listLocaleIDs.Add(kvp.Key);
            }

            foreach (long LocaleID in listLocaleIDs)
            {
                Remove(LocaleID);
            }
        }

        //---------------------------------------------------------------------
        // Checks if a display path is being used.
        //---------------------------------------------------------------------
        public bool IsDisplayPathInUse(string strDisplayPath)
        {
            // Stops at the first table that reports the path; an empty dictionary gives false.
            foreach (DisplayPathTable displayPathTable in m_Table.Values)
            {
                if (displayPathTable.IsDisplayPathInUse(strDisplayPath))
                    return true;
            }

            return false;
        }

        //---------------------------------------------------------------------
        //---------------------------------------------------------------------
        //---------------------------------------------------------------------
        private Dictionary<long, DisplayPathTable> m_Table;
        /// <summary>
        /// Set to DateTime.Now by ResetLastAccessedTime and read only through LastAccessedTime.
        /// </summary>
        private DateTime m_LastAccessedTime;
        /// <summary>
        /// Set once Dispose has run, so later Dispose calls return early.
        /// </summary>
        private bool m_bDisposed;
    }
}
