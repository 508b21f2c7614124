/*
 * The two states a display can be in: Available or AwaitingUpdates.
 */
namespace ObraTra.Client.Framework
{
    public enum DisplayState
    {
        Available,
        AwaitingUpdates,
    }
}
