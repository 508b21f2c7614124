/*
 * Holds configuration keys with their defaults and limits for the client polling rate, the polling
 * delay and the web request timeout, along with status keys, title-bar string ids and size limits.
 */
namespace ObraTra.Common
{
    internal class Constants
    {
        public const string CLIENT_POLLING_RATE_KEY            = "ClientPollingRate";
        /// <summary>
        /// The default of 250 ms lies within the maximum of 120000 ms.
        /// </summary>
        public const int CLIENT_POLLING_RATE_DEFAULT_VALUE     = 250;    // 1/4 Seconds
        public const int CLIENT_POLLING_RATE_MAX_VALUE         = 120000; // 2 Minutes
        public const string CLIENT_POLLING_RATE_DELAY_KEY              = "ClientPollingRateDelay";
        public const int CLIENT_POLLING_RATE_DELAY_DEFAULT_VALUE       = 30;  // 30 Milliseconds
        public const int CLIENT_POLLING_RATE_DELAY_MAX_VALUE           = 500; // 500 Milliseconds
        public const int CLIENT_POLLING_RATE_DELAY_MIN_VALUE           = 0;   // 0 Milliseconds

        public const string LICENSE_ALLOCATED_STATUS_KEY = "License Allocated";
        public const string SESSION_EXPIRED_STATUS_KEY = "Session Expired";
        public const string RELOAD_CURRENT_DISPLAY_STATUS_KEY = "Reload Current Display";

        public const string LICENSE_GRACE_MODE_STATUS_KEY = "Grace Mode";

        public const string WEB_REQUEST_COMMAND_TIMEOUT = "WebRequestCommandTimeout";
        /// <summary>
        /// The initial timeout of 10 seconds lies between the minimum of 3 and the maximum of 20.
        /// </summary>
        public const int WEB_REQUEST_INITIAL_TIMEOUT = 10;        // seconds.
        public const int WEB_REQUEST_MAX_TIMEOUT = 20;            // seconds.
        public const int WEB_REQUEST_MIN_TIMEOUT = 3;            // seconds.

        public const string CURRENT_STATUS_PROPERTY_VALUE_TRUE = "true";
        public const string CURRENT_STATUS_PROPERTY_VALUE_FALSE = "false";

        public const string TITLE_BAR_DISPLAY_NAME_IN_DISPLAY_STRING_ID = "__DISPLAY__";
        public const string TITLE_BAR_PROPERTY_NAME_IN_DISPLAY_STRING_ID = "__TITLE__";

        public const int MAXIMUM_URL_LENGTH = 2048;			//2 * 1024, 2K
        /// <summary>
        /// This equals int.MaxValue.
        /// </summary>
        public const int MAXIMUM_HTTP_BUFFER_SIZE = 2147483647;

        /// <summary>
        /// The private constructor stops instances from being created; members are reached through
        /// the class name.
        /// </summary>
        private Constants()
        {
        }
    }
}
