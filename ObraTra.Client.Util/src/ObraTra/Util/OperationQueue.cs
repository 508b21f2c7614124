using System.Collections.Generic;
using System.Threading;

namespace ObraTra.Util
{
    /// <summary>
    /// Queue of operations for one worker thread. GetNextOperation blocks until an operation is
    /// queued. A shutdown operation goes to the front, so the worker sees it next.
    /// </summary>
    public class OperationQueue<T>
    {
        private LinkedList<T> m_operations = new LinkedList<T>();

        public void AddOperation(T operation)
        {
            lock (m_operations)
            {
                m_operations.AddLast(operation);
                Monitor.Pulse(m_operations);
            }
        }

        public void AddShutdownOperation(T operation)
        {
            lock (m_operations)
            {
                m_operations.AddFirst(operation);
                Monitor.Pulse(m_operations);
            }
        }

        public T GetNextOperation()
        {
            lock (m_operations)
            {
                while (m_operations.Count == 0)
                {
                    Monitor.Wait(m_operations);
                }
                T operation = m_operations.First.Value;
                m_operations.RemoveFirst();
                return operation;
            }
        }
    }
}
