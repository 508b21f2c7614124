using System;

namespace ObraTra.Util
{
    /// <summary>
    /// Datalog time is whole seconds since 1970-01-01 UTC, with the milliseconds apart.
    /// </summary>
    public static class CommonUtilities
    {
        private static readonly DateTime DatalogEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static ulong DateTimeToDatalogTime(DateTime utcTime)
        {
            return (ulong)((utcTime.Ticks - DatalogEpoch.Ticks) / TimeSpan.TicksPerSecond);
        }

        public static DateTime DatalogTimeToDateTime(ulong datalogTime, int milliseconds)
        {
            return DatalogEpoch.AddSeconds(datalogTime).AddMilliseconds(milliseconds);
        }
    }
}
