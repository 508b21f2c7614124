/*
 * Holds fixed display text taken from a StringToken's contents attribute; only the constructor
 * sets it.
 */
namespace ObraTra.Client.Framework
{
    internal class StringLiteral : StringFragment
    {
        private string m_strValue;
        public string Value
        {
            get { return m_strValue; }
            private set { m_strValue = value; }
        }

        public StringLiteral(string strValue)
        {
            Value = strValue;
        }
    }
}
