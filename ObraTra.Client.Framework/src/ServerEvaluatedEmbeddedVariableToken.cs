using System;

namespace ObraTra.Client.Framework
{
    /// <summary>
    /// The value of a server-based dynamic embedded variable token is computed on the server.
    /// </summary>
    internal class ServerEvaluatedEmbeddedVariableToken : EVToken
    {
        private const char ERROR_CHARACTER_TO_DISPLAY = '?';
        private const int DEFAULT_ERROR_STRING_LENGTH = 12;
        private int m_nLength;
        private String m_strErrorString;

        /// <summary>
        /// A length of 0 or below means use the default width.
        /// </summary>
        public ServerEvaluatedEmbeddedVariableToken(int nLength)
        {
            m_nLength = nLength;
        }

        /// <summary>
        /// This is the value that will be returned when an error occurs
        /// </summary>
        public String ErrorString
        {
            // Built lazily and cached; e.g. length 5 gives "?????", and 0 gives twelve question
            // marks.
            get
            {
                // If m_nLength > 0, display a custom error string, otherwise we will display a default error string that
                // uses a fixed number of characters
                if (String.IsNullOrEmpty(m_strErrorString))
                {
                    if (m_nLength > 0)
                    {
                        m_strErrorString = new String(ERROR_CHARACTER_TO_DISPLAY, m_nLength);
                    }
                    else
                    {
                        m_strErrorString = new String(ERROR_CHARACTER_TO_DISPLAY, DEFAULT_ERROR_STRING_LENGTH);
                    }
                }
                return m_strErrorString;
            }
        }
    }
}
