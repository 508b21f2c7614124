/*
 * Delegate for a handler that receives the Display that was initialized.
 */
namespace ObraTra.Client.Framework
{
    public delegate void DisplayInitializedEventHandler(Display sender);
}
