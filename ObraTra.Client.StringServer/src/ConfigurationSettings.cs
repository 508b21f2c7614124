/*
 * Provides clamped integer settings for the live data pool scan rate, the number of shutdown
 * retries while waiting for pending updates, and the sleep time between those retries, plus a
 * cache-ageing period. The limits are grouped in private nested classes. Each Read method formats
 * its default value as a string, parses it back, and clamps the result into that setting's minimum
 * and maximum. It falls back to the default only if parsing fails. The methods are static, hold no
 * state, and can be called in any order.
 */
using System;

namespace ObraTra.Client.StringServer
{
    internal class ConfigurationSettings
    {
        public ConfigurationSettings()
        {
        }

        /// <summary>
        /// Returns the scan rate in milliseconds. The default of 750 parses to 750, which lies
        /// inside 250..300000, so 750 is returned unchanged.
        /// </summary>
        public static int ReadLiveDataPoolScanRate()
        {
            string strLiveDataPoolScanRate = LiveDataPoolScanRate.DEFAULT_LIVE_DATA_POOL_SCAN_RATE.ToString();
            int nLiveDataPoolScanRate;

            if (Int32.TryParse(strLiveDataPoolScanRate, out nLiveDataPoolScanRate))
            {
                // The lower bound is applied first and the upper bound second. Because the minimum
                // is below the maximum, at most one of the two branches changes the value.
                if (nLiveDataPoolScanRate < LiveDataPoolScanRate.MIN_LIVE_DATA_POOL_SCAN_RATE)
                {
                    nLiveDataPoolScanRate = LiveDataPoolScanRate.MIN_LIVE_DATA_POOL_SCAN_RATE;
                }

                if (nLiveDataPoolScanRate > LiveDataPoolScanRate.MAX_LIVE_DATA_POOL_SCAN_RATE)
                {
                    nLiveDataPoolScanRate = LiveDataPoolScanRate.MAX_LIVE_DATA_POOL_SCAN_RATE;
                }
            }
            else
            {
                nLiveDataPoolScanRate = LiveDataPoolScanRate.DEFAULT_LIVE_DATA_POOL_SCAN_RATE;
            }

            return nLiveDataPoolScanRate;
        } // ReadLiveDataPoolScanRate

        /// <summary>
        /// Returns the retry count. The default of 5 lies inside 1..60 and comes back unchanged; a
        /// parsed 0 would be raised to 1, and 90 would be cut to 60.
        /// </summary>
        public static int ReadNumberOfRetriesWaitingForPendingUpdatesToComplete()
        {
            string strNumberOfRetries = ShutdownConfiguration.DEFAULT_NUMBER_OF_RETRIES.ToString();
            int nNumberOfRetries;

            if (Int32.TryParse(strNumberOfRetries, out nNumberOfRetries))
            {
                if (nNumberOfRetries < ShutdownConfiguration.MIN_NUMBER_OF_RETRIES)
                {
                    nNumberOfRetries = ShutdownConfiguration.MIN_NUMBER_OF_RETRIES;
                }

                if (nNumberOfRetries > ShutdownConfiguration.MAX_NUMBER_OF_RETRIES)
                {
                    nNumberOfRetries = ShutdownConfiguration.MAX_NUMBER_OF_RETRIES;
                }
            }
            else
            {
                nNumberOfRetries = ShutdownConfiguration.DEFAULT_NUMBER_OF_RETRIES;
            }

            return nNumberOfRetries;
        } // ReadNumberOfRetriesWaitingForPendingUpdatesToComplete

        /// <summary>
        /// Returns the sleep time in milliseconds. The default of 1000 lies inside 250..10000 and
        /// is returned as is; a parsed 100 would become 250.
        /// </summary>
        public static int ReadSleepTimeBetweenRetriesWaitingForPendingUpdatesToComplete()
        {
            string strSleepTime = ShutdownConfiguration.DEFAULT_SLEEP_TIME.ToString();
            int nSleepTime;

            if (Int32.TryParse(strSleepTime, out nSleepTime))
            {
                if (nSleepTime < ShutdownConfiguration.MIN_SLEEP_TIME)
                {
                    nSleepTime = ShutdownConfiguration.MIN_SLEEP_TIME;
                }

                if (nSleepTime > ShutdownConfiguration.MAX_SLEEP_TIME)
                {
                    nSleepTime = ShutdownConfiguration.MAX_SLEEP_TIME;
                }
            }
            else
            {
                nSleepTime = ShutdownConfiguration.DEFAULT_SLEEP_TIME;
            }

            return nSleepTime;
        } // ReadSleepTimeBetweenRetriesWaitingForPendingUpdatesToComplete

        /// <summary>
        /// Returns the ageing default of 60 seconds directly, with no parsing or clamping step.
        /// </summary>
        public static int ReadKeepUnaccessedCacheEntriesAlive()
        {
            return Ageing.DEFAULT_KEEP_UNACCESSED_CACHE_ENTRIES_ALIVE;
        } // ReadKeepUnaccessedCacheEntriesAlive

        private class Ageing
        {
            public const string KEEP_UNACCESSED_CACHE_ENTRIES_ALIVE = "Keep unaccessed cache entries alive";
            public const int DEFAULT_KEEP_UNACCESSED_CACHE_ENTRIES_ALIVE = 60;	// seconds
        } // class Ageing

        /// <summary>
        /// The bounds are in milliseconds. The maximum, 5 * 60 * 1000, is 300000.
        /// </summary>
        private class LiveDataPoolScanRate
        {
            public const string LIVE_DATA_POOL_SCAN_RATE                      = "Live Data Pool Scan Rate";
            public const int DEFAULT_LIVE_DATA_POOL_SCAN_RATE                 = 750;	// ms
            public const int MIN_LIVE_DATA_POOL_SCAN_RATE                     = 250;	// ms
            public const int MAX_LIVE_DATA_POOL_SCAN_RATE                     = 5 * 60 * 1000;	// ms = 5 minutes
        } // class LiveDataPoolScanRate

        /// <summary>
        /// Retry and sleep limits share one class because both govern the wait for pending updates
        /// to complete.
        /// </summary>
        private class ShutdownConfiguration
        {
            public const string NUMBER_OF_RETRIES   = "Maximum number of retries waiting for pending updates";
            public const int DEFAULT_NUMBER_OF_RETRIES = 5;
            public const int MIN_NUMBER_OF_RETRIES = 1;
            public const int MAX_NUMBER_OF_RETRIES = 60;    // one minute at 1 second per retry

            public const string SLEEP_TIME          = "Sleep time between retries";
            public const int DEFAULT_SLEEP_TIME = 1000; // ms
            public const int MIN_SLEEP_TIME = 250;  // ms
            public const int MAX_SLEEP_TIME = 10000;    // ms = 10 seconds
        } // class ShutdownConfiguration
    }   // class ConfigurationSettings
}
