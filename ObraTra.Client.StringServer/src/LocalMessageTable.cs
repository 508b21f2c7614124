/*
 * Caches trigger tables for local messages in two levels: LocalMessagesLocaleIDTable maps a locale
 * ID to a LocalMessagesFileRelativePathTable, and that table maps a relative file path to a
 * TriggerTable. Both levels own what they hold. Dispose on the outer table disposes each inner
 * table, which in turn disposes each trigger table. Update flows the same way: the outer table
 * asks each inner table to update, then drops the locales whose inner table reports that it is
 * empty. When a new application has been published, every cached trigger table is disposed and
 * removed.
 */
using System;
using System.Collections.Generic;
using ObraTra.Client.StringServer;


namespace ObraTra.Client.StringServer
{
    internal class LocalMessagesFileRelativePathTable : IDisposable
    {
        /// <summary>
        /// Wraps the TriggerTable stored for one path. The setter is private, so a stored entry
        /// cannot be repointed; the dictionary entry has to be replaced instead.
        /// </summary>
        private struct LocalMessagesFileRelativePathData
        {
            // Private members.
            private TriggerTable m_triggerTable;

            // Constructor.
            public LocalMessagesFileRelativePathData(TriggerTable triggerTable)
            {
                m_triggerTable = triggerTable;
            } // LocalMessagesFileRelativePathData

            // Public properties

            public TriggerTable TriggerTable { get { return m_triggerTable; } private set { m_triggerTable = value; } }
        } // struct LocalMessagesFileRelativePathData

        /// <summary>
        /// Keys compare ordinally and ignore case, so "Dir/A.txt" and "dir/a.txt" address the same
        /// entry.
        /// </summary>
        private Dictionary<string, LocalMessagesFileRelativePathData> m_Table = null;
        private bool m_bDisposed = false;

        public LocalMessagesFileRelativePathTable()
        {
            m_Table = new Dictionary<string, LocalMessagesFileRelativePathData>(StringComparer.OrdinalIgnoreCase);
        } // LocalMessagesFileRelativePathTable

        /// <summary>
        /// The finalizer passes false, which skips the dictionary walk. Only an explicit Dispose
        /// call, which also suppresses finalization, disposes the held trigger tables.
        /// </summary>
        ~LocalMessagesFileRelativePathTable()
        {
            this.Dispose(false);
        } // ~LocalMessagesFileRelativePathTable()

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        } // Dispose

        /// <summary>
        /// Trigger tables are disposed only once, on the first disposing call. The flag is set even
        /// on the finalizer path, so later calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
        {
            if (!m_bDisposed)
            {
                if (bDisposing)
                {
                    if (m_Table != null)
                    {
                        foreach (KeyValuePair<string, LocalMessagesFileRelativePathData> Item in m_Table)
                        {
                            Item.Value.TriggerTable.Dispose();
                        }
                        m_Table.Clear();
                    }
                }
            }
            m_bDisposed = true;
        } // Dispose

        /// <summary>
        /// Adding a path that is already present replaces its entry rather than throwing, as
        /// Dictionary.Add would on a duplicate key.
        /// </summary>
        public void Add(string strLocalMessagesFileRelativePath, TriggerTable triggerTable)
        {
            if (m_Table.ContainsKey(strLocalMessagesFileRelativePath))
            {
                m_Table.Remove(strLocalMessagesFileRelativePath);
            }
            m_Table.Add(strLocalMessagesFileRelativePath, new LocalMessagesFileRelativePathData(triggerTable));
        } // Add

        /// <summary>
        /// A path that is absent is ignored.
        /// </summary>
        public void Remove(string strLocalMessagesFileRelativePath)
        {
            if (m_Table.ContainsKey(strLocalMessagesFileRelativePath))
            {
                m_Table.Remove(strLocalMessagesFileRelativePath);
            }
        }

        /// <summary>
        /// Returns true with the stored trigger table, or false with null when the path is not
        /// present.
        /// </summary>
        public bool Get(string strLocalMessagesFileRelativePath, out TriggerTable triggerTable)
        {
            bool bFound;
            if (m_Table.ContainsKey(strLocalMessagesFileRelativePath))
            {
                triggerTable = m_Table[strLocalMessagesFileRelativePath].TriggerTable;
                bFound = true;
            }
            else
            {
                triggerTable = null;
                bFound = false;
            }
            return bFound;
        } // Get

        /// <summary>
        /// When a new application is published, every entry is disposed and removed, and the out
        /// flag stays true. Otherwise nothing is removed, and the flag turns false if at least one
        /// entry exists. An empty table reports true in both cases, which lets the caller drop it.
        /// </summary>
        public void Update(bool bNewApplicationPublished, out bool bLocalMessagesFileRelativePathTableEmptyAfterUpdate)
        {
            bLocalMessagesFileRelativePathTableEmptyAfterUpdate = true;
            if (m_Table != null)
            {
                // Keys are collected first and removed in a second loop because removing from a
                // Dictionary while enumerating it throws InvalidOperationException.
                List<string> listLocalMessagesFileRelativePathsToDelete = new List<string>();
                foreach (KeyValuePair<string, LocalMessagesFileRelativePathData> Item in m_Table)
                {
                    if (bNewApplicationPublished)
                    {
                        listLocalMessagesFileRelativePathsToDelete.Add(Item.Key);
                    }
                    else
                    {
                        bLocalMessagesFileRelativePathTableEmptyAfterUpdate = false;
                    }
                }
                TriggerTable triggerTable;
                foreach (string strLocalMessagesFileRelativePath in listLocalMessagesFileRelativePathsToDelete)
                {
                    triggerTable = m_Table[strLocalMessagesFileRelativePath].TriggerTable;
                    triggerTable.Dispose();
                    m_Table.Remove(strLocalMessagesFileRelativePath);
                }
            }
        }
    }

    /// <summary>
    /// Outer level of the cache. Locale IDs are compared as plain numbers, and each maps to the
    /// path table for that locale.
    /// </summary>
    internal class LocalMessagesLocaleIDTable : IDisposable
    {
        private Dictionary<long, LocalMessagesFileRelativePathTable> m_Table = null;
        private bool m_bDisposed = false;

        public LocalMessagesLocaleIDTable()
        {
            m_Table = new Dictionary<long, LocalMessagesFileRelativePathTable>();
        } // LocalMessagesLocaleTable

        ~LocalMessagesLocaleIDTable()
        {
            this.Dispose(false);
        } // ~LocalMessagesLocaleTable()

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        } // Dispose

        protected virtual void Dispose(bool bDisposing)
        {
            if (!m_bDisposed)
            {
                if (bDisposing)
                {
                    if (m_Table != null)
                    {
                        foreach (KeyValuePair<long, LocalMessagesFileRelativePathTable> Item in m_Table)
                        {
                            LocalMessagesFileRelativePathTable localMessagesFileRelativePathTable = Item.Value;
                            if (localMessagesFileRelativePathTable != null)
                            {
                                localMessagesFileRelativePathTable.Dispose();
                            }
                        }
                        m_Table.Clear();
                    }
                }
            }
            m_bDisposed = true;
        } // Dispose

        public void Add(long nLocaleId, LocalMessagesFileRelativePathTable LocalMessagesFileRelativePathTable)
        {
            if (m_Table.ContainsKey(nLocaleId))
            {
                m_Table.Remove(nLocaleId);
            }
            m_Table.Add(nLocaleId, LocalMessagesFileRelativePathTable);
        } // Add

        public void Remove(long nLocaleId)
        {
            if (m_Table.ContainsKey(nLocaleId))
            {
                m_Table.Remove(nLocaleId);
            }
        }

        public bool Get(long nLocaleId, out LocalMessagesFileRelativePathTable localMessagesFileRelativePathTable)
        {
            bool bFound;
            if (m_Table.ContainsKey(nLocaleId))
            {
                localMessagesFileRelativePathTable = m_Table[nLocaleId];
                bFound = true;
            }
            else
            {
                localMessagesFileRelativePathTable = null;
                bFound = false;
            }
            return bFound;
        } // Get

        /// <summary>
        /// Each path table is updated first, then locales whose table reports empty are removed.
        /// For example, after a publish, a locale with two paths has both trigger tables disposed
        /// and is then removed. A locale whose path table was already empty is removed even without
        /// a publish.
        /// </summary>
        public void Update(bool bNewApplicationPublished)
        {
            List<long> listLocaleIdsToDelete = new List<long>();
            bool bLocalMessagesFileRelativePathTableEmptyAfterUpdate;
            foreach (KeyValuePair<long, LocalMessagesFileRelativePathTable> Item in m_Table)
            {
                Item.Value.Update(bNewApplicationPublished, out bLocalMessagesFileRelativePathTableEmptyAfterUpdate);
                if (bLocalMessagesFileRelativePathTableEmptyAfterUpdate)
                {
                    listLocaleIdsToDelete.Add(Item.Key);
                }
            }
            // Removal happens after enumeration so that the dictionary is not modified while it is
            // being iterated.
            foreach (long nLocaleId in listLocaleIdsToDelete)
            {
                m_Table.Remove(nLocaleId);
            }
        }
    }
}
