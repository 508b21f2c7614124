/*
 * Holds data item values in a case-insensitive dictionary keyed by name, along with the status of
 * the most recent update attempt, all guarded by one monitor lock. Writers call UpdateDataItem to
 * insert or overwrite an entry, and readers call GetDataItem, which reports whether the name was
 * found. Each member takes and releases the lock in a try/finally. LockTable and UnlockTable are
 * public, so a caller can hold the lock across several calls. Because Monitor is reentrant on one
 * thread, the inner calls still work, but every Enter needs a matching Exit on that same thread.
 */
using System;
using System.Collections.Generic;

namespace ObraTra.Client.StringServer
{
    /// <summary>
    /// Class to store the values of the data items in a data pool tag.
    /// All the data item values are populated by the poller that gets the
    /// tag value from the data pool.
    /// </summary>
    class DataItemTable:IDisposable
    {   
        bool m_bDisposed;
        Dictionary<string,DataItemValue> m_Table;        
        StringServiceStatusCode m_StatusOfLastUpdateAttempForThisTable;
        object m_synchronizationObject = new object();

        public DataItemTable()
        {
            // Ordinal ignore-case comparison makes "Level" and "LEVEL" the same entry.
            m_Table = new Dictionary<string, DataItemValue>(StringComparer.OrdinalIgnoreCase);
            // A table that has never been updated reports Success until a caller sets another
            // status.
            StatusOfLastUpdateAttempForThisTable = StringServiceStatusCode.Success;
        }
        
        ~DataItemTable()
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

            // Only the flag is set here, and the dictionary entries are left in place.
            m_bDisposed = true;
        }

        public void LockTable()
        {
             System.Threading.Monitor.Enter(m_synchronizationObject);            
        }

        public void UnlockTable()
        {
            System.Threading.Monitor.Exit(m_synchronizationObject);
        }

        public void UpdateDataItem(String strDataItemName,DataItemValue value)
        {
            try
            {
                LockTable();
                // The indexer overwrites an existing entry for the name, where Add would throw.
                m_Table[strDataItemName] = value;
            }
            finally
            {
                UnlockTable();
            }
        }

        public void GetDataItem(string strDataItemName, out bool bDataItemFound, out DataItemValue value)
        {
            try
            {
                LockTable();
                if (m_Table.TryGetValue(strDataItemName, out value))
                {
                    bDataItemFound = true;
                }
                else
                {
                    bDataItemFound = false;
                    value = null;
                }
            }
            finally
            {
                UnlockTable();
            }

        }

        public StringServiceStatusCode StatusOfLastUpdateAttempForThisTable
        {
            get
            {
                try
                {
                    // The status uses the same lock as the items, so a reader never sees it
                    // mid-write.
                    LockTable();
                    return m_StatusOfLastUpdateAttempForThisTable;
                }
                finally
                {
                    UnlockTable();
                }
            }
            set
            {
                try
                {
                    LockTable();
                    m_StatusOfLastUpdateAttempForThisTable = value;
                }
                finally
                {
                    UnlockTable();
                }
            }
        }
    }
}
