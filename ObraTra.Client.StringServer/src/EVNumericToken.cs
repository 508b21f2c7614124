/*
 * Formats the current value of one named data item as a numeric display string. Evaluate looks the
 * tag up in the shared DataItemTable on every call and caches nothing, so each call reflects the
 * table's value at that moment. It returns DataItemNotFound or DataItemBadQuality before any
 * formatting. Otherwise it converts the value to a double and hands it to NumericFormatter with
 * the stored digit, decimal and fill settings.
 */
using System;

namespace ObraTra.Client.StringServer
{
    internal class EVNumericToken : EVToken, IDisposable
    {
        public EVNumericToken(int nNumberOfDigits, int nDecimalPlaces, FillType fillType, string strTagName, DataItemTable dataItemTable)
        {
            m_nNumberOfDigits = nNumberOfDigits;
            m_nDecimalPlaces = nDecimalPlaces;
            m_fillType = fillType;
            m_strTagName = strTagName;
            m_DataItemTable = dataItemTable;
        }

        ~EVNumericToken()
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

            // When the tag is missing, strValue and opcQuality both stay null.
            if (!bFound)
                return DisplayStringIDStatusCode.DataItemNotFound;

            // Quality is passed out before the check below, so a caller sees it even when the
            // result is DataItemBadQuality.
            opcQuality = DIVOPC.ItemQuality;

            // A null quality also compares unequal to Good, so it returns here as well.
            if ((opcQuality != (short)OPCQuality.Good) || (opcQuality == null))
                return DisplayStringIDStatusCode.DataItemBadQuality;

            // Try a cast to double or boolean is required at time of booleans
            double dValue = 0.0;

            // The value is parsed from its ToString text using the current culture. For example,
            // "12.5" gives 12.5, while "True" fails here and falls to the boolean branch, giving
            // 1.0. Text such as "abc" fails both parses and yields DataItemValueIsInvalidType.
            if (double.TryParse(DIVOPC.Value.ToString(), out dValue) == false)
            {
                bool bValue;

                // Handle boolean type - true == 1.0 and false == 0.0
                if (bool.TryParse(DIVOPC.Value.ToString(), out bValue) == true)
                {
                    if (bValue == true)
                        dValue = 1.0;
                    else
                        dValue = 0.0;
                }
                else
                {
                    return DisplayStringIDStatusCode.DataItemValueIsInvalidType;
                }
            } 

            return NumericFormatter.Format(m_nNumberOfDigits, m_nDecimalPlaces, m_fillType, dValue, out strValue);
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

        private int m_nNumberOfDigits;
        private int m_nDecimalPlaces;
        private FillType m_fillType;
        private string m_strTagName;
        private DataItemTable m_DataItemTable;
        private bool m_bDisposed;
    }
}
