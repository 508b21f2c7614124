/*
 * Produces a fixed error result for a numeric field, with no data lookup. Each Evaluate returns
 * NumericFormatter's error string for the stored digit count, the status
 * DataItemValueIsInvalidType and no quality.
 */
using System;

namespace ObraTra.Client.StringServer
{
    internal class EVNumericTokenInError : EVToken, IDisposable
    {
        public EVNumericTokenInError(int nNumberOfDigits)
        {
            m_nNumberOfDigits = nNumberOfDigits;
        }

        ~EVNumericTokenInError()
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

        /// <summary>
        /// The date-time argument is not used, so every call gives the same result.
        /// </summary>
        public override DisplayStringIDStatusCode Evaluate(DateTime currentClientDateTime, out string strValue, out short? opcQuality)
        {
            strValue = NumericFormatter.FormatErrorString(m_nNumberOfDigits, false);
            opcQuality = null;
            return DisplayStringIDStatusCode.DataItemValueIsInvalidType;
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
                // Returns null rather than throwing, unlike the literal tokens, even though
                // ContainsTag is false.
                return null;
            }
        }

        private int m_nNumberOfDigits;
        private bool m_bDisposed;
    }
}
