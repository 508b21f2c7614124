/*
 * Names and describes the string service and sets its diagnostics category and default verbosity.
 */
using System;

namespace ObraTra.Server.StringServer
{
    internal class GlobalConstants
    {
        public const string STRING_SERVICE_NAME = "FactoryTalk ObraTra String Service";
        public const string STRING_SERVICE_DESCRIPTION = "Manages FactoryTalk ObraTra parametrized and localized text.";
        /// <summary>
        /// The diagnostics category reuses the service name, so the two stay equal.
        /// </summary>
        public const string FACTORYTALK_DIAGNOSTICS_CATEGORY_NAME = STRING_SERVICE_NAME;
        public const int DEFAULT_DIAGNOSTICS_VERBOSITY = 100;

        private GlobalConstants()
        {
        }
    }
}
