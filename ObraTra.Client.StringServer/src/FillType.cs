/*
 * Names three fill modes, each commented with its matching strings-file fill text.
 */
namespace ObraTra.Client.StringServer
{
    internal enum FillType
    {
        None    = 0,        // NOFILL
        Zeros   = 1,        // ZEROFILL
        Spaces  = 2,        // SPACEFILL
    }
}
