/*
 * Formats the current value of one named data item as text, optionally fitted to a fixed field
 * width. Each Evaluate looks the tag up in the shared DataItemTable with no caching. It returns
 * DataItemNotFound when the item is missing, or DataItemBadQuality when its quality is not Good.
 * Otherwise it uses the value's ToString text. The first constructor leaves the width settings all
 * null and the second sets all of them; StringFormatter is applied only in the second case.
 */
using System;

namespace ObraTra.Client.StringServer
{
    internal class EVStringToken : EVToken, IDisposable
    {
        public EVStringToken(string strTagName, DataItemTable dataItemTable)
        {
            m_nFixedNumberOfCharacters = null;
            m_bRightMostCharatersInStringAreDisplayed = null;
            m_bShowStarCharacterIfStringIsLongerThanFieldWidth = null;
            m_strTagName = strTagName;
            m_DataItemTable = dataItemTable;
        }

        public EVStringToken(int nFixedNumberOfCharacters, bool bRightMostCharatersInStringAreDisplayed, bool bShowStarCharacterIfStringIsLongerThanFieldWidth, string strTagName, DataItemTable dataItemTable)
        {
            m_nFixedNumberOfCharacters = nFixedNumberOfCharacters;
            m_bRightMostCharatersInStringAreDisplayed = bRightMostCharatersInStringAreDisplayed;
            m_bShowStarCharacterIfStringIsLongerThanFieldWidth = bShowStarCharacterIfStringIsLongerThanFieldWidth;
            m_strTagName = strTagName;
            m_DataItemTable = dataItemTable;
        }

        ~EVStringToken()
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
            strValue = null;
            opcQuality = null;

            bool bFound;
            DataItemValue DIVOPC;

            m_DataItemTable.GetDataItem(m_strTagName, out bFound, out DIVOPC);

            // On a missing tag, both out values stay null.
            if (!bFound)
                return DisplayStringIDStatusCode.DataItemNotFound;

            // Quality is reported to the caller even when the status below is DataItemBadQuality.
            opcQuality = DIVOPC.ItemQuality;

            // A null quality also compares unequal to Good, so it returns here too.
            if ((opcQuality != (short)OPCQuality.Good) || (opcQuality == null))
                return DisplayStringIDStatusCode.DataItemBadQuality;

            // Without a width, the raw text is returned whatever its length. Unlike the numeric
            // token, any value type is accepted here.
            if (m_nFixedNumberOfCharacters == null)
                strValue = DIVOPC.Value.ToString();
            else
                strValue = StringFormatter.Format(DIVOPC.Value.ToString(), (int)m_nFixedNumberOfCharacters, (bool)m_bRightMostCharatersInStringAreDisplayed, (bool)m_bShowStarCharacterIfStringIsLongerThanFieldWidth);

            return DisplayStringIDStatusCode.Success;
        }

        public override bool ContainsTag
        {
            get 
            { 
                return true; 
            }
        }

        public override string TagName
        {
            get 
            { 
                return m_strTagName; 
            }
        }

        private int? m_nFixedNumberOfCharacters;
        private bool? m_bRightMostCharatersInStringAreDisplayed;
        private bool? m_bShowStarCharacterIfStringIsLongerThanFieldWidth;
        private string m_strTagName;
        private DataItemTable m_DataItemTable;
        private bool m_bDisposed;
    }
}
