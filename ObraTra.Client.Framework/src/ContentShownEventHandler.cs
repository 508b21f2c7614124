/*
 * Delegate for a handler that receives a sequence of Display objects.
 */
using System.Collections.Generic;

namespace ObraTra.Client.Framework
{
    public delegate void ContentShownEventHandler(IEnumerable<Display> list);
}
