/*
 * Produces a fixed error result for a string field. Evaluate returns NumericFormatter's error
 * string for the current width, with the status DataItemValueIsInvalidType and no quality. The
 * width starts at 6 and can be changed through the write-only FixedNumberOfCharacters property
 * before evaluation.
 */
using System;

namespace ObraTra.Client.StringServer
{
    internal class EVStringTokenInError : EVToken, IDisposable
    {
        public EVStringTokenInError()
        {
            m_nFixedNumberOfCharacters = 6;
        }

        ~EVStringTokenInError()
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
            strValue = NumericFormatter.FormatErrorString(m_nFixedNumberOfCharacters, false);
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
                // Returns null rather than throwing.
                return null;
            }
        }

        /// <summary>
        /// The new width takes effect on the next Evaluate, since nothing is cached.
        /// </summary>
        public int FixedNumberOfCharacters
        {
            set
            {
                m_nFixedNumberOfCharacters = value;
            }
        }

        private int m_nFixedNumberOfCharacters;
        private bool m_bDisposed;
    }
}
