/*
 * Declares a handler signature taking a sender and standard CancelEventArgs.
 */
namespace ObraTra.Client.Toolkit.Utilities
{
    using System.ComponentModel;
    public delegate void CancelEventHandler(object sender, CancelEventArgs e);
}
