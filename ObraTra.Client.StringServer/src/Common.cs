/*
 * Shared constants: folder names, file extensions, a diagnostics provider name, and a regular
 * expression that pulls either a tag list or a parameter file name out of a parameter string.
 */
using System;

using ObraTra.Client.StringServer;

namespace ObraTra.Client.StringServer
{
    internal class Common
    {
        public Common()
        {
        }
        public const string ROCKET_WEB_SITE_FOLDER_NAME = "ObraTraWebDir";
        public const string RAML_FOLDER_NAME = "Raml";
        public const string FTDIAG_PROVIDER_NAME = "FactoryTalk ObraTra String Server";
        public const string STRINGS_FILE_EXTENSION = ".strn";
        public const string PARAMETER_FILES_FOLDER_NAME = "Parameters";
        public const string PARAMETER_FILES_EXTENSION = ".par";
        public const string CONNECTION_FILE_EXTENSION = ".conn";
        public const string CONNECTION_MAP_FILE_EXTENSION = ".map";
        public const string TAGS_GROUP_NAME = "Tags";
        public const string FILE_NAME_GROUP_NAME = "FileName";
        public const char URL_PATH_SEPARATOR = '/';
        /// <summary>
        /// Matches a /T switch that captures the rest of the line as Tags, or a /P switch that
        /// captures FileName either from a quoted name or up to the next whitespace. For example, `
        /// /P "a b.par"` gives FileName `a b.par`.
        /// </summary>
        public const string PARAMETER_PATTERN =
            @"([ ]+|^)/[ ]*T[ ]*(?<" + Common.TAGS_GROUP_NAME + @">.*$)|" +
            @"(([ ]+|^)/[ ]*P[ ]*""(?<" + Common.FILE_NAME_GROUP_NAME + @">[^""]+)""|" +
            @"([ ]+|^)/[ ]*P[ ]*(?<" + Common.FILE_NAME_GROUP_NAME + @">[^""][^\s]*))";


        public const string LOCAL_MESSAGES_FOLDER_NAME = "Local Messages";
    }
}
