using System.Globalization;

namespace ObraTra.Client.Framework
{
    /// <summary>
    /// Status codes of write operations as the live-data service returns them: COM HRESULTs, where
    /// a negative code is a failure and any other code a success.
    /// </summary>
    public static class HRESULT
    {
        public static bool FAILED(int hr)
        {
            return hr < 0;
        }

        public static bool SUCCEEDED(int hr)
        {
            return hr >= 0;
        }

        /// <summary>
        /// Writes the code in the usual HRESULT form, e.g. -2147467259 gives "0x80004005".
        /// </summary>
        public static string ToString(int hr)
        {
            return "0x" + hr.ToString("X8", CultureInfo.InvariantCulture);
        }
    }
}
