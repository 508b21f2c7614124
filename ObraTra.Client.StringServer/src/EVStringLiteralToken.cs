/*
 * Holds constant text as a display-string token, optionally fitted to a fixed field width. The
 * first constructor leaves the three width settings null, so Evaluate returns the text unchanged.
 * The second constructor sets all three, and Evaluate passes them to StringFormatter. The outcome
 * is computed on the first Evaluate and cached, so later calls return it directly and the
 * date-time argument plays no part. TagName throws, so callers should check ContainsTag first.
 */
using System;

namespace ObraTra.Client.StringServer
{
    internal class EVStringLiteralToken : EVToken, IDisposable
    {
        public EVStringLiteralToken(string strValue)
        {
            // A null width is the marker Evaluate uses to skip StringFormatter.
            m_nFixedNumberOfCharacters = null;
            m_bRightMostCharactersInStringAreDisplayed = null;
            m_bShowStarCharacterIfStringIsLongerThanFieldWidth = null;
            m_strValue = strValue;
        }

        /// <summary>
        /// All three settings are set together here. That is what lets Evaluate unwrap the two
        /// bool? fields without a null check once the width is non-null.
        /// </summary>
        public EVStringLiteralToken(int nFixedNumberOfCharacters, bool bRightMostCharatersInStringAreDisplayed, bool bShowStarCharacterIfStringIsLongerThanFieldWidth, string strValue)
        {
            m_nFixedNumberOfCharacters = nFixedNumberOfCharacters;
            m_bRightMostCharactersInStringAreDisplayed = bRightMostCharatersInStringAreDisplayed;
            m_bShowStarCharacterIfStringIsLongerThanFieldWidth = bShowStarCharacterIfStringIsLongerThanFieldWidth;
            m_strValue = strValue;
        }

        ~EVStringLiteralToken()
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

            // A cached result from an earlier call is returned as is; once set, the status is
            // always Success.
            if (m_evaluationStatus != null)
            {
                strValue = m_strEvaluatedValue;
                return (DisplayStringIDStatusCode)m_evaluationStatus;
            }

            if (m_nFixedNumberOfCharacters == null)
            {
                m_evaluationStatus = DisplayStringIDStatusCode.Success;
                m_strEvaluatedValue = m_strValue;
            }
            else
            {
                m_evaluationStatus = DisplayStringIDStatusCode.Success;
                m_strEvaluatedValue = StringFormatter.Format(m_strValue, (int)m_nFixedNumberOfCharacters, (bool)m_bRightMostCharactersInStringAreDisplayed, (bool)m_bShowStarCharacterIfStringIsLongerThanFieldWidth);
            }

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
                throw new NotSupportedException("EVStringLiteralToken objects do not contain a Tag.");
            }
        }

        /// <summary>
        /// Either all three nullable settings are null or all three hold values, because the
        /// constructors never set them apart.
        /// </summary>
        private int? m_nFixedNumberOfCharacters;
        private bool? m_bRightMostCharactersInStringAreDisplayed;
        private bool? m_bShowStarCharacterIfStringIsLongerThanFieldWidth;
        private string m_strValue;
        private DisplayStringIDStatusCode? m_evaluationStatus;
        private string m_strEvaluatedValue;
        private bool m_bDisposed;
    }
}
