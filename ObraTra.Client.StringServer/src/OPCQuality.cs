/*
 * Gives the two OPC quality values, 0xC0 for good and 0 for bad.
 */
namespace ObraTra.Client.StringServer
{
    internal enum OPCQuality
    {
        Good    = 0xC0,
        Bad     = 0x00
    }
}
