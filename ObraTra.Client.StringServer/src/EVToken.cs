/*
 * Base for display-string tokens: Evaluate yields text, a status and an optional quality, and
 * TagName only applies when ContainsTag is true.
 */
using System;

namespace ObraTra.Client.StringServer
{
    internal abstract class EVToken
    {
        public abstract DisplayStringIDStatusCode Evaluate(DateTime currentClientDateTime, out string strValue, out short? opcQuality);
        public abstract bool ContainsTag { get; }
        public abstract string TagName { get; }
    }
}
