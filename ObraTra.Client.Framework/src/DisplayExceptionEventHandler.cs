/*
 * Delegate for a handler that receives a Display and an Exception.
 */
using System;

namespace ObraTra.Client.Framework
{
    public delegate void DisplayExceptionEventHandler(Display sender, Exception ex);
}
