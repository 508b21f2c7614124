/*
 * Holds the messages of one local messages file, looked up by trigger number, and records when it
 * was last used so an owner can decide to drop it.
 */
using System;
using System.Collections.Generic;

namespace ObraTra.Client.StringServer
{
    internal class TriggerTable : IDisposable
    {
        private Dictionary<int, string> m_Table;
        private DateTime m_LastAccessedTime;
        private bool m_bDisposed;

        public TriggerTable()
        {
            m_Table = new Dictionary<int, string>();
            ResetLastAccessedTime();
        }


        ~TriggerTable()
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
                return;

            if (bDisposing && m_Table != null)
                m_Table.Clear();

            m_bDisposed = true;
        }


        /// <summary>
        /// Replaces any message already stored for the trigger, so the last one added wins.
        /// </summary>
        public void Add(int nTriggerID, string strLocalMessage)
        {
            ResetLastAccessedTime();

            if (m_Table.ContainsKey(nTriggerID))
                m_Table.Remove(nTriggerID);

            m_Table.Add(nTriggerID, strLocalMessage);
        }


        public void Remove(int nTriggerID)
        {
            ResetLastAccessedTime();

            if (m_Table.ContainsKey(nTriggerID))
                m_Table.Remove(nTriggerID);
        }


        /// <summary>
        /// Every Get counts as use, even a miss, and so postpones ageing.
        /// </summary>
        public bool Get(int nTriggerID, out string strLocalMessage)
        {
            ResetLastAccessedTime();

            if (!m_Table.ContainsKey(nTriggerID))
            {
                strLocalMessage = null;
                return false;
            }

            strLocalMessage = m_Table[nTriggerID];

            return true;
        }


        public DateTime LastAccessedTime
        {
            get { return m_LastAccessedTime; }
        }


        protected void ResetLastAccessedTime()
        {
            m_LastAccessedTime = DateTime.Now;
        }


        /// <summary>
        /// Removes nothing and only reports whether the table is stale. The flag stays true unless
        /// the last access plus the keep-alive is still after now. With a five-minute keep-alive, a
        /// table accessed six minutes ago gives true and one accessed four minutes ago gives false.
        /// </summary>
        public void AgeTable(TimeSpan timeToKeepAlive, out bool bTriggerTableEmptyAfterAgeing)
        {
            bTriggerTableEmptyAfterAgeing = true;
            if (m_Table == null)
                return;

            if (m_LastAccessedTime + timeToKeepAlive > DateTime.Now)
                bTriggerTableEmptyAfterAgeing = false;
        }
    }
}
