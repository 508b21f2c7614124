/*
 * Holds client-side keys and limits for the polling rate, the polling delay and the web request
 * timeout, the status property keys and their "true"/"false" values, markers for title-bar display
 * string IDs, and size limits for URLs and HTTP buffers.
 */
using System;

namespace ObraTra.Common
{
    internal class Constants
    {
        public const string CLIENT_POLLING_RATE_KEY = "ClientPollingRate";
        /// <summary>
        /// Polling rate values are in milliseconds: 250 by default, up to 120000.
        /// </summary>
        public const int CLIENT_POLLING_RATE_DEFAULT_VALUE = 250;         // 250 ms
        public const int CLIENT_POLLING_RATE_MAX_VALUE = 120 * 1000;         // 2 minutes

        public const string CLIENT_POLLING_RATE_DELAY_KEY = "ClientPollingRateDelay";
        /// <summary>
        /// The delay's default of 30 lies inside its 0..500 range.
        /// </summary>
        public const int CLIENT_POLLING_RATE_DELAY_DEFAULT_VALUE = 30;   // 30 ms
        public const int CLIENT_POLLING_RATE_DELAY_MAX_VALUE = 500;
        public const int CLIENT_POLLING_RATE_DELAY_MIN_VALUE = 0;

        public const string LICENSE_ALLOCATED_STATUS_KEY = "License Allocated";
        public const string SESSION_EXPIRED_STATUS_KEY = "Session Expired";
        public const string RELOAD_CURRENT_DISPLAY_STATUS_KEY = "Reload Current Display";
        public const string LICENSE_GRACE_MODE_STATUS_KEY = "Grace Mode";

        public const string WEB_REQUEST_COMMAND_TIMEOUT = "WebRequestCommandTimeout";
        /// <summary>
        /// The initial timeout of 10 lies between the minimum of 3 and the maximum of 20.
        /// </summary>
        public const int WEB_REQUEST_INITIAL_TIMEOUT = 10;
        public const int WEB_REQUEST_MAX_TIMEOUT = 20;
        public const int WEB_REQUEST_MIN_TIMEOUT = 3;

        public const string CURRENT_STATUS_PROPERTY_VALUE_TRUE = "true";
        public const string CURRENT_STATUS_PROPERTY_VALUE_FALSE = "false";

        public const string TITLE_BAR_DISPLAY_NAME_IN_DISPLAY_STRING_ID = "__DISPLAY__";
        public const string TITLE_BAR_PROPERTY_NAME_IN_DISPLAY_STRING_ID = "__TITLE__";

        public const int MAXIMUM_URL_LENGTH = 2048;
        /// <summary>
        /// The buffer limit is the largest value an Int32 can hold.
        /// </summary>
        public const int MAXIMUM_HTTP_BUFFER_SIZE = Int32.MaxValue;	// 2,147,483,647

        /// <summary>
        /// A private constructor stops the class from being instantiated outside itself, so only
        /// the constants are used.
        /// </summary>
        private Constants()
        {
        }
    }
}
