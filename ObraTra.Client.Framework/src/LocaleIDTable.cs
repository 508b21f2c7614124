using System;
using System.Collections.Generic;

namespace ObraTra.Client.Framework
{
    /// <remarks>
    /// This is not thread safe and it is the record's responsibility to implement performing the calls on the thread in a safe manner
    /// </remarks>
    internal class LocaleIDTable : IDisposable
    {
        // key: LocaleID; value: DisplayInstanceIDTable
        private Dictionary<long, DisplayInstanceIDTable> m_Table;

        #region Constructors and Destructors

        /// <summary>
        /// Maps each locale to its display instance table, one per locale.
        /// </summary>
        public LocaleIDTable()
        {
            m_Table = new Dictionary<long, DisplayInstanceIDTable>();
        }

        ~LocaleIDTable()
        {
            Dispose(false);
        }
        #endregion

        #region IDisposable Members

        // Track whether Dispose has been called.
        private bool m_bDisposed = false;

        /// <summary>
        /// Implements the Dispose method on IDisposable
        /// </summary>
        public void Dispose() 
        {
            // Dispose of unmanaged resources.
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }
    
        /// <summary>
        /// Disposes every stored per-locale table, so this object owns them.
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.m_bDisposed)
            {
                // If disposing equals true, dispose all managed 
                // and unmanaged resources.
                if (bDisposing)
                {
                    if (m_Table != null)
                    {
                        foreach (KeyValuePair<long, DisplayInstanceIDTable> keyValuePair in m_Table)
                        {
                            if (keyValuePair.Value != null)
                            {
                                keyValuePair.Value.Dispose();
                            }
                        }
                        m_Table.Clear();
                    }
                }
            }
            m_bDisposed = true;
        }
        #endregion

        /// <summary>
        /// Replacing a locale drops the old table without disposing it.
        /// </summary>
        public void Add(long nLocaleId, DisplayInstanceIDTable displayInstanceIDTable)
        {
            if (m_Table.ContainsKey(nLocaleId))
            {
                m_Table.Remove(nLocaleId);
            }
            m_Table.Add(nLocaleId, displayInstanceIDTable);
        }

        /// <summary>
        /// The removed table is not disposed here; the caller keeps it.
        /// </summary>
        public void Remove(long nLocaleId)
        {
            if (m_Table.ContainsKey(nLocaleId))
            {
                m_Table.Remove(nLocaleId);
            }
        }

        /// <summary>
        /// Returns false with a null result when the locale is absent.
        /// </summary>
        public bool GetTableValue(long nLocaleId, out DisplayInstanceIDTable displayInstanceIDTable)
        {
            if (m_Table.ContainsKey(nLocaleId) == false)
            {
                displayInstanceIDTable = null;
                return false;
            }
            else
            {
                displayInstanceIDTable = m_Table[nLocaleId];
                return true;
            }
        }
    }
}
