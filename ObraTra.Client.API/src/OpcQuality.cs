/*
 * OPC quality codes; only Good (192) counts as usable here.
 */
namespace ObraTra.Client.API
{
    public enum OpcQuality
    {
        Bad = 0,
        Good = 192
    }
}
