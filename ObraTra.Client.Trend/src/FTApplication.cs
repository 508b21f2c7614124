/*
 * Static hub for application-wide settings: registered Properties collections, browser query
 * string parameters, entries in Application.Current.Properties, and machine settings stored as
 * JSON in isolated storage. The static constructor hooks Application.Exit so that Closing turns
 * true once the application shuts down. Machine settings go through a lazily opened stream and a
 * lazily loaded MachineConfig, both cached in static fields. Each SetMachineSetting changes the
 * cached config and writes the whole config back through that same stream.
 */
using System;
using System.Windows;

using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.IO.IsolatedStorage;
using System.Windows.Browser;
using System.Collections.Generic;
using System.Windows.Interop;
using ObraTra.Util;
using System.IO;

namespace ObraTra.Client.Trend {
    public static class FTApplication {
        static bool _appClosing = false;
        static FTApplication() {
            System.Windows.Application.Current.Exit += new ExitEventHandler(Current_Exit);
        }
        public static string ID { get; set; }

        public static bool Closing { get { return _appClosing; } }
        static void Current_Exit(object sender, ExitEventArgs e) {
            _appClosing = true;
        }
        /// <summary>
        /// Searched in registration order. Nothing removes entries, and registering the same
        /// collection twice adds it twice.
        /// </summary>
        static List<Properties> RegisteredProperties = new List<Properties>();
        public static void RegisterProperties(Properties properties) {
            RegisteredProperties.Add(properties);
        }
        /// <summary>
        /// Falls back to a new Property holding the default; that property is not registered, so
        /// later lookups still miss it.
        /// </summary>
        public static Property GetFirstProperty(string id, string defaultValue) {
            Property result = GetFirstProperty(id);
            if (result != null) return result;
            return new Property { ID = id, Value = defaultValue };
        }
        /// <summary>
        /// The first match wins across collections in registration order, so a duplicate ID in a
        /// later collection is never returned.
        /// </summary>
        public static Property GetFirstProperty(string id) {
            foreach (Properties allProps in RegisteredProperties)
                foreach (Property prop in allProps)
                    if (prop.ID == id) return prop;
            return null;
        }
        /// <summary>
        /// Same search, restricted to collections whose Parent equals parent.
        /// </summary>
        public static Property GetFirstParentProperty(string parent, string id) {
            foreach (Properties allProps in RegisteredProperties)
                if (allProps.Parent == parent)
                    foreach (Property prop in allProps)
                        if (prop.ID == id) return prop;
            return null;
        }

        public static string GetRequestParameterValue(string parameterName, string defaultValue) {
            string result = GetRequestParameterValue(parameterName);
            if (result != null)
                return result;
            return defaultValue;
        }

        /// <summary>
        /// Keys match case-insensitively; returns null when the parameter is absent.
        /// </summary>
        public static string GetRequestParameterValue(string parameterName) {
            foreach (var i in HtmlPage.Document.QueryString)
                if (string.Compare(i.Key, parameterName, StringComparison.OrdinalIgnoreCase) == 0)
                    return i.Value.ToString();
            return null;
        }

        /// <summary>
        /// Site and app settings read and write the same Application.Current.Properties dictionary,
        /// so equal keys overlap. A missing key or a non-string value gives null.
        /// </summary>
        public static string GetSiteSetting(string key) {
            try { return System.Windows.Application.Current.Properties[key] as string; }
            catch (System.Collections.Generic.KeyNotFoundException) { return null; }
        }
        public static void SetSiteSetting(string key, string value) {
            System.Windows.Application.Current.Properties[key] = value;
        }
        public static string GetAppSetting(string key) {
            try { return System.Windows.Application.Current.Properties[key] as string; }
            catch (System.Collections.Generic.KeyNotFoundException) { return null; }
        }
        public static void SetAppSetting(string key, string value) {
            System.Windows.Application.Current.Properties[key] = value;
        }

        /// <summary>
        /// The store file is /Config/Machine.dat in the user store for the application.
        /// </summary>
        static string LogFilename = "Machine.dat";
        static string TraceLocation = "/Config";
        static IsolatedStorageFileStream _strm = null;
        /// <summary>
        /// Opened once and kept open; a missing directory or file is created on first access.
        /// </summary>
        private static IsolatedStorageFileStream Stream {
            get {
                if (_strm == null) {
                    var store = IsolatedStorageFile.GetUserStoreForApplication();
                    if (!store.DirectoryExists(TraceLocation)) store.CreateDirectory(TraceLocation);
                    string cfgFile = TraceLocation + "/" + LogFilename;
                    if (!store.FileExists(cfgFile)) {
                        _strm = store.CreateFile(cfgFile);
                        _strm.Flush();
                    }
                    else _strm = new IsolatedStorageFileStream(cfgFile, FileMode.OpenOrCreate, store);
                }
                return _strm;
            }
        }

        /// <summary>
        /// Names and Values are parallel lists: the value for Names[i] is Values[i].
        /// </summary>
        private class MachineConfig {
            public List<string> Names = new List<string>();
            public List<string> Values = new List<string>();

        }
        static MachineConfig _machineConfig = null;
        /// <summary>
        /// Reads the stream only on the first call; later calls return the cached object.
        /// </summary>
        private static MachineConfig GetConfig() {
            if (_machineConfig == null)
                _machineConfig = JSON.DeserializeFromStream<MachineConfig>(Stream, 0, -1);
            return _machineConfig;
        }

        private static void SetConfig(MachineConfig value) {
            _machineConfig = value;
            JSON.SerializeToStream(Stream, 0L, value, -1L);
        }
        /// <summary>
        /// Calls GetConfig only for its side effect of filling _machineConfig, which the next lines
        /// read directly.
        /// </summary>
        public static string GetMachineSetting(string key) {
            GetConfig();
            var idx = _machineConfig.Names.IndexOf(key);
            if (idx > -1) return _machineConfig.Values[idx];
            return null;
        }

        /// <summary>
        /// An existing key is overwritten in place, and a new key is appended to both lists so
        /// their indexes stay aligned; then the whole config is written.
        /// </summary>
        public static void SetMachineSetting(string key, string value) {
            GetConfig();
            var idx = _machineConfig.Names.IndexOf(key);
            if (idx > -1) _machineConfig.Values[idx] = value;
            else {
                _machineConfig.Names.Add(key);
                _machineConfig.Values.Add(value);
            }
            SetConfig(_machineConfig);
        }
    }
}
