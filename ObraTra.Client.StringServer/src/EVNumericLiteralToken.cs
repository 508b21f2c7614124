/*
 * Wraps a fixed number and its format settings as a display-string token that needs no data item.
 * The first Evaluate call formats the value through NumericFormatter and caches both the status
 * code and the text. Every later call returns that cached pair without formatting again and
 * ignores the date-time argument. ContainsTag is false and TagName throws, so callers must test
 * ContainsTag before reading TagName.
 */
using System;

namespace ObraTra.Client.StringServer
{
    internal class EVNumericLiteralToken : EVToken, IDisposable
    {
        public EVNumericLiteralToken(int nNumberOfDigits, int nDecimalPlaces, FillType fillType, double dValue)
        {
            m_nNumberOfDigits = nNumberOfDigits;
            m_nDecimalPlaces = nDecimalPlaces;
            m_fillType = fillType;
            m_dValue = dValue;
        }

        ~EVNumericLiteralToken()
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
            // A second Dispose call returns here; only the flag is set, and nothing else is
            // released.
            if (m_bDisposed)
                return;


            m_bDisposed = true;
        }

        public override DisplayStringIDStatusCode Evaluate(DateTime currentClientDateTime, out string strValue, out short? opcQuality)
        {
            opcQuality = null;

            // A non-null status means an earlier call already formatted the value, so its text is
            // reused.
            if (m_evaluationStatus != null)
            {
                strValue = m_strEvaluatedValue;
                return (DisplayStringIDStatusCode)m_evaluationStatus;
            }

            m_evaluationStatus = NumericFormatter.Format(m_nNumberOfDigits, 
                                                         m_nDecimalPlaces, 
                                                         m_fillType, 
                                                         m_dValue, 
                                                         out m_strEvaluatedValue);

            strValue = m_strEvaluatedValue;

            return (DisplayStringIDStatusCode)m_evaluationStatus;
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
                throw new NotSupportedException("EVNumericLiteralToken objects do not contain a Tag.");
            }
        }

        private int m_nNumberOfDigits;
        private int m_nDecimalPlaces;
        private FillType m_fillType;
        private double m_dValue;
        /// <summary>
        /// Null until the first Evaluate, so it also marks whether the value has been formatted
        /// yet.
        /// </summary>
        private DisplayStringIDStatusCode? m_evaluationStatus;
        private string m_strEvaluatedValue;
        private bool m_bDisposed;
    }
}
