/*
 * Reads embedded XAML text by a short name and caches it, so each resource is read only once; the
 * cache is keyed by name alone, not by type.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ObraTra.Client.Controls
{
    public static class ResourceHelper
    {
        private static Dictionary<string, string> _cache = new Dictionary<string, string>();
        public static string Get(Type type, string name)
        {
            string result;
            if (!_cache.TryGetValue(name, out result))
            {
                // For example, name "Round" reads "ObraTra.Client.Controls.Button.Round.xaml" from
                // the assembly of the given type.
                Stream stream = type.Assembly.GetManifestResourceStream("ObraTra.Client.Controls.Button." + name + ".xaml");
                result = (new StreamReader(stream)).ReadToEnd();
                _cache[name] = result;
            }
            return result;
        }
    }
}
