/*
 * Renders the caller-supplied client date-time through TimeDateFormatter using a stored
 * TimeDateFormat. It reads no data item, so Evaluate always reports Success with no quality. The
 * text follows each call's date-time argument rather than being cached.
 */
using System;

namespace ObraTra.Client.StringServer
{
    internal class EVTimeDateToken : EVToken, IDisposable
    {
        public EVTimeDateToken(TimeDateFormat timeDateFormat)
        {
            m_timeDateFormat = timeDateFormat;
        }

        ~EVTimeDateToken()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool bDisposing)
        {
            if (m_bDisposed)
                return;

            m_bDisposed = true;
        }

        public override DisplayStringIDStatusCode Evaluate(DateTime currentClientDateTime, out string strValue, out short? opcQuality)
        {
            opcQuality = null;
            // Success is returned whatever the formatter writes into strValue.
            TimeDateFormatter.Format(currentClientDateTime, m_timeDateFormat, out strValue);
            return DisplayStringIDStatusCode.Success;
        }

        public override bool ContainsTag
        {
            get 
            { 
                return false; 
            }
        }

        public override string TagName
        {
            get 
            { 
                // Callers must check ContainsTag, which is false, before reading this.
                throw new NotSupportedException("EVTimeDateToken objects do not contain a Tag.");
            }
        }
        
        private TimeDateFormat m_timeDateFormat;
        private bool m_bDisposed;
    }
}
