/*
 * Display states as in DisplayState, plus NoEVInformationDefined.
 */
namespace ObraTra.Client.Framework
{
    public enum EVDisplayState
    {
        Available,
        AwaitingUpdates,
        NoEVInformationDefined,
    }
}
