/*
 * Keeps event handlers only through weak references, so subscribing does not keep a delegate
 * alive. Invoke calls each live delegate in subscription order and drops entries whose targets
 * were collected.
 */
namespace ObraTra.Client.Toolkit.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// A generic weak event implementation.
    /// </summary>
    /// <typeparam name="T">The event handler.</typeparam>
    internal class WeakEvent<T> where T : class
    {
        private List<WeakReference> _handlers = new List<WeakReference>();

        public WeakEvent()
        {
            if (!typeof(T).IsSubclassOf(typeof(Delegate)))
            {
                throw new InvalidOperationException(typeof(T).Name + " is not a delegate type");
            }
        }

        // Adds an event handler
        public void Add(T handler)
        {
            _handlers.Add(new WeakReference(handler));
        }

        // Removes an event handler 
        public void Remove(T handler)
        {
            // Matches the stored delegate by reference; with no match, null is passed to Remove
            // and nothing changes.
            _handlers.Remove(_handlers.FirstOrDefault(w => w.Target == (object)handler));
        }

        // Invokes the event 
        public object Invoke(params object[] args)
        {
            object result = null;
            // Loops over a copy so dead entries can be removed from the list mid-loop.
            foreach (WeakReference wr in _handlers.ToList())
            {
                Delegate evt = wr.Target as Delegate;
                if (evt != null)
                {
                    // Each call overwrites result, so the last live handler's return value wins,
                    // or null if none ran.
                    result = evt.DynamicInvoke(args);
                }
                else
                {
                    _handlers.Remove(wr);
                }
            }

            return result;
        }
    }
}
