using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;

using ObraTra.Client.Framework.ObraTraStringService;
using ObraTra.Util;

namespace ObraTra.Client.Framework
{
    /// <summary>
    /// Per-string entry: how the string is evaluated and its ordered literal and placeholder
    /// pieces.
    /// </summary>
    internal class DisplayStringIDInformation
    {
        private EvaluationMode m_EvaluationMode;
        public EvaluationMode EvaluationMode
        {
            get { return m_EvaluationMode; }
            set { m_EvaluationMode = value; }
        }

        /// <summary>
        /// Holds the list passed in, not a copy, so later edits by the caller show up here.
        /// </summary>
        private List<StringFragment> m_lstListOfStringFragments;
        public List<StringFragment> TokenList
        {
            get { return m_lstListOfStringFragments; }
            set { m_lstListOfStringFragments = value; }
        }
    }

    /// <remarks>
    /// This is not thread safe and it is the record's responsibility to implement performing the calls on the thread in a safe manner
    /// </remarks>
    internal class DisplayStringIDTable : IDisposable
    {
        // key: displayStringID; value: Display String Information
        private Dictionary<string /* key */, DisplayStringIDInformation /* value */> m_Table;

        // The reason for the parallel structures is the ordering needs to be preserved along with looking up both directions
        private List<SID> m_listOfDisplayStringIDs;

        #region Constructors and Destructors
        /// <summary>
        /// Keys ignore case, so IDs differing only in the case of ON or PN share one entry.
        /// </summary>
        public DisplayStringIDTable()
        {               
            // Lookups go through FormatTableKey, so two SIDs map to one entry when their formatted
            // keys match.
            m_Table = new Dictionary<string, DisplayStringIDInformation>(StringComparer.OrdinalIgnoreCase);
            m_listOfDisplayStringIDs = new List<SID>();
        }

        ~DisplayStringIDTable()
        {
            Dispose(false);
        }
        #endregion

        #region IDisposable Members

        // Track whether Dispose has been called.
        private bool m_bDisposed = false;
        public void Dispose() 
        {
            // Dispose of unmanaged resources.
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }
    
        protected virtual void Dispose(bool bDisposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.m_bDisposed)
            {
                // If disposing equals true, dispose all managed 
                // and unmanaged resources.
                if (bDisposing)
                {
                    // Only the dictionary is cleared; the ordered ID list keeps its contents.
                    if (m_Table != null)
                    {
                        m_Table.Clear();
                    }
                }
            }
            // Set on every path, so a finalizer run after Dispose does nothing more.
            m_bDisposed = true;
        }
        #endregion

        /// <summary>
        /// Replaces any entry with the same key, and the ID moves to the end of DisplayStringIDs.
        /// </summary>
        public void Add(SID displayStringID, EvaluationMode evaluationMode, List<StringFragment> listOfStringFragments)
        {
            // If it is already in the table, remove it
            Remove(displayStringID);

            // The fragment list is stored as given, so the caller must not reuse it for another
            // ID.
            DisplayStringIDInformation displayStringIDInformation = new DisplayStringIDInformation();
            displayStringIDInformation.EvaluationMode = evaluationMode;
            displayStringIDInformation.TokenList = listOfStringFragments;

            m_Table.Add(FormatTableKey(displayStringID), displayStringIDInformation);
            m_listOfDisplayStringIDs.Add(displayStringID);
        }

        public void Remove(SID displayStringID)
        {
            String strMapKey = FormatTableKey(displayStringID);
            if (m_Table.ContainsKey(strMapKey))
            {
                m_Table.Remove(strMapKey);
                // List removal uses SID equality, not the formatted key, so it can miss an entry
                // that the dictionary matched.
                m_listOfDisplayStringIDs.Remove(displayStringID);
            }
        }

        public bool Contains(SID displayStringID)
        {
            if (m_Table.ContainsKey(FormatTableKey(displayStringID)))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// On a miss both outputs are null and the result is false; on a hit the mode is always
        /// set.
        /// </summary>
        public bool GetTableValue(SID displayStringID, out EvaluationMode? evaluationMode, out List<StringFragment> listOfStringFragments)
        {
            DisplayStringIDInformation displayStringIDInformation;
            if (m_Table.TryGetValue(FormatTableKey(displayStringID), out displayStringIDInformation) == false)
            {
                listOfStringFragments = null;
                evaluationMode = null;
                return false;
            }
            else
            {
                evaluationMode = displayStringIDInformation.EvaluationMode;
                listOfStringFragments = displayStringIDInformation.TokenList;
                return true;
            }
        }

        public int Count { get { return m_Table.Count; } }

        /// <summary>
        /// Returns the live list, in insertion order, not a copy.
        /// </summary>
        public List<SID> DisplayStringIDs { get { return m_listOfDisplayStringIDs; } }

        /// <summary>
        /// Builds "ON|PN" and adds "|S" only for multi IDs, so a single ID never collides with
        /// state 0 of a multi ID, e.g. "Pump|Speed" versus "Pump|Speed|0".
        /// </summary>
        public static String FormatTableKey(SID displayStringID)
        {
            StringBuilder builder = new StringBuilder(displayStringID.ON);
            builder.Append('|');
            builder.Append(displayStringID.PN);
            // Appending the state value only if the Display String ID is a multi property Display String ID; this is done to
            // for performance reasons only
            if (displayStringID.IsMulti == true)
            {
                builder.Append('|');
                builder.Append(displayStringID.S);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Load the data.
        /// </summary>
        public bool Load(long nLocaleID, string strStringsFileContents, List<SID> immediateDisplayStringIDs)
        {
            // NOTE: Always Remove all the items in the table before attempting to load
            if (m_Table.Count > 0)
            {
                // Clears the dictionary; immediateDisplayStringIDs is only appended to.
                m_Table.Clear();
            }
            m_listOfDisplayStringIDs.Clear();

            // Parse Strings File
            XDocument document;
            try
            {
                // Any parse failure returns false and leaves the table empty, because it was
                // cleared above.
                document = XDocument.Parse(strStringsFileContents);
            }
            catch (Exception)
            {
                return false;
            }

            // Only interested in the Locale element with Id value nLocaleID
            XElement selectedLocaleElement =
                (from localeElement in document.Descendants(StringsFile.LOCALE_ELEMENT_NAME)
                 where (int)localeElement.Attribute(StringsFile.LOCALE_ELEMENT_ID_ATTRIBUTE_NAME) == nLocaleID
                 select localeElement).FirstOrDefault();
            if (selectedLocaleElement == null)
            {
                return false;
            }
            IEnumerable<XElement> stringElements = selectedLocaleElement.Descendants(StringsFile.STRING_ELEMENT_NAME);

            // String element
            foreach (XElement element in stringElements)
            {
                // A String element with bad attributes ends the whole load with false, leaving the
                // strings already added in place.
                SID displayStringID;
                EvaluationMode? evaluationMode;
                if (GetDisplayStringIDInformation(element, out displayStringID, out evaluationMode) == false)
                {
                    // Error, exit the for each loop to free up resources
                    return false;
                }

                // Process the child elements of the String element: StringTokens
                List<StringFragment> listOfStringFragments = new List<StringFragment>();
                // To prevent hanging, all parent elements should check this variable before entering their loops
                bool bContinue = true;
                // Descendants finds StringTokens at any depth, and Elements takes only its direct
                // children, in document order.
                IEnumerable<XElement> stringTokensElements =
                    from stringTokensElement in element.Descendants(StringsFile.STRING_TOKENS_ELEMENT_NAME).Elements()
                    select stringTokensElement;
                foreach (XElement childElement in stringTokensElements)
                {
                    String strTokenName = childElement.Name.ToString();
                    // Element names match without regard to case, so "stringtoken" is accepted
                    // too.
                    if (String.Compare(strTokenName, StringsFile.STRING_TOKEN_ELEMENT_NAME, StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        // A StringToken with no contents attribute throws, and the exception is
                        // not caught here.
                        StringLiteral stringLiteralToken = new StringLiteral(childElement.Attribute(StringsFile.STRING_TOKEN_ELEMENT_CONTENTS_ATTRIBUTE_NAME).Value);
                        listOfStringFragments.Add(stringLiteralToken);
                    }
                    else if (String.Compare(strTokenName, StringsFile.EVTOKEN_ELEMENT_NAME, StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        // Without a type the whole string is dropped, though loading goes on with
                        // the next String element.
                        XAttribute embeddedVariableTypeAttribute = childElement.Attribute(StringsFile.EVTOKEN_ELEMENT_TYPE_ATTRIBUTE_NAME);
                        if (embeddedVariableTypeAttribute == null)
                        {
                            Trace.WriteLine(String.Format("'Type' attribute is missing or invalid for the embedded variable token in Display String ID: '{0}'", DisplayStringIDToString(displayStringID)));
                            bContinue = false;
                            // Error, exit the for each loop to free up resources
                            break;
                        }

                        int? length = GetLengthAttributeValue(childElement);
                        // Assume error has occured: don't throw an exception because the data is corrupt, not the program.
                        ServerEvaluatedEmbeddedVariableToken dynamicEmbeddedVariableToken = new ServerEvaluatedEmbeddedVariableToken(length.HasValue ? length.Value : 0);
                        listOfStringFragments.Add(dynamicEmbeddedVariableToken);
                    }
                    else
                    {
                        // Shouldn't be other possible child elements of StringTokens; we will just skip them
                    }
                }
                // Only complete strings reach the table and the immediate list.
                if (bContinue)
                {
                    // Add into the table, note that evaluationMode will not be null
                    Add(displayStringID, evaluationMode.Value, listOfStringFragments);

                    if (evaluationMode.Value == EvaluationMode.Immediate)
                    {
                        immediateDisplayStringIDs.Add(displayStringID);
                    }
                }
                else
                {
                    // Resets the flag, though it is also recreated for each String element.
                    bContinue = true;
                    listOfStringFragments = null;
                }
            }

            return true;
        }

        /// <summary>
        /// Retrieve the display string id and the evaluation information from an XElement 
        /// </summary>
        private bool GetDisplayStringIDInformation(XElement element, out SID displayStringID, out EvaluationMode? evaluationMode)
        {
            displayStringID = null;
            evaluationMode = null;
            
            // The object and property attributes are required; if either is missing, this throws.
            String mapKeyName = element.Attribute(StringsFile.STRING_ELEMENT_OBJECT_ATTRIBUTE_NAME).Value;
            String mapPropertyName = element.Attribute(StringsFile.STRING_ELEMENT_PROPERTY_ATTRIBUTE_NAME).Value;

            long state = 0;
            XAttribute stateAttribute = element.Attribute(StringsFile.STRING_ELEMENT_STATE_ATTRIBUTE_NAME);
            if (stateAttribute != null)
            {
                try
                {
                    // long.Parse follows the current culture's number format.
                    state = long.Parse(stateAttribute.Value);
                }
                catch (FormatException)
                {
                    Trace.WriteLine(String.Format("'State' attribute is invalid for the embedded variable token with name '{0}' and property '{1}'", mapKeyName, mapPropertyName));
                    return false;
                }
                catch (OverflowException)
                {
                    Trace.WriteLine(String.Format("'State' attribute is invalid for the embedded variable token with name '{0}' and property '{1}'", mapKeyName, mapPropertyName));
                    return false;
                }
            }

            displayStringID = new SID();
            // The presence of a state attribute, not its value, makes the ID multi, so state="0"
            // is still multi.
            displayStringID.IsMulti = stateAttribute != null;
            displayStringID.ON = mapKeyName;
            displayStringID.PN = mapPropertyName;
            displayStringID.S = state;

            XAttribute evaluateAttribute = element.Attribute(StringsFile.STRING_ELEMENT_EVALUATE_ATTRIBUTE_NAME);
            // A missing evaluate attribute throws here and is not caught below.
            String evaluateValue = evaluateAttribute.Value;
            // Must ignore-case in the case the user typed it in incorrectly
            try
            {
                // Parsing ignores case, and Enum.Parse also accepts numeric strings such as "1".
                evaluationMode = (EvaluationMode)Enum.Parse(typeof(EvaluationMode), evaluateValue, true);
            }
            // Case where the enum string to enum value fails
            catch (ArgumentException)
            {
                Trace.WriteLine(String.Format("'evaluate' attribute is invalid for the embedded variable token with name '{0}' and property '{1}'", mapKeyName, mapPropertyName));
                displayStringID = null;
                evaluationMode = null;
                return false;
            }

            return true;
        }

        private DisplayStringIDInformation CreateEntryInTable(SID displayStringID)
        {
            // Create an entry in the display string id table (create a new branch in the tree if neccessary)
            DisplayStringIDInformation displayStringIDInformation = new DisplayStringIDInformation();
            // Starts with an empty fragment list and no evaluation mode set; a key that already
            // exists throws.
            displayStringIDInformation.TokenList = new List<StringFragment>();
            m_Table.Add(FormatTableKey(displayStringID), displayStringIDInformation);

            return displayStringIDInformation;
        }

        /// <summary>
        /// Length attribute is required if there is a type attribute and the type attribute is of type
        /// numeric or string, otherwise, this attribute is invalid.  null is returned if the attribute
        /// is present but is invalid or null, it is returned if the attribute is not available.
        /// </summary>
        private int? GetLengthAttributeValue(XElement child)
        {
            // This should never return null because the element is required to have the type attribute
            string type = child.Attribute(StringsFile.EVTOKEN_ELEMENT_TYPE_ATTRIBUTE_NAME).Value; 
            
            int? value = null;
            // Only numeric and string tokens take a length; time-date and other types always give
            // null.
            if (String.Compare(type, StringsFile.EVTOKEN_ELEMENT_NUMERIC_TYPE_ATTRIBUTE_VALUE, StringComparison.InvariantCultureIgnoreCase) == 0 ||
                String.Compare(type, StringsFile.EVTOKEN_ELEMENT_STRING_TYPE_ATTRIBUTE_VALUE, StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                XAttribute lengthAttribute = child.Attribute(StringsFile.EVTOKEN_ELEMENT_LENGTH_ATTRIBUTE_NAME);
                // Make sure this element is not missing
                if (lengthAttribute == null)
                {
                    return null;
                }

                String strValue = lengthAttribute.Value;
                // If the value is empty OR if we can't parse it into an integer, ignore this data
                if (String.IsNullOrEmpty(strValue))
                {
                    return null;
                }
                else
                {
                    try
                    {
                        // Int32.Parse accepts negative and zero values, and the token treats both
                        // as the default width.
                        value = Int32.Parse(strValue);
                    }
                    catch (FormatException)
                    {
                        return null;
                    }
                    catch (OverflowException)
                    {
                        return null;
                    }
                    
                    return value;
                }
            }
            return null;
        }

        /// <summary>
        /// Uses ':' separators for trace messages only; the table keys use '|'.
        /// </summary>
        private String DisplayStringIDToString(SID displayStringID)
        {
            StringBuilder builder = new StringBuilder(displayStringID.ON);
            builder.Append(":");
            builder.Append(displayStringID.PN);
            if (displayStringID.IsMulti)
            {
                builder.Append(":");
                builder.Append(displayStringID.S);
            }
            return builder.ToString();
        }

        /// <summary>
        /// XML element and attribute names in the strings file; they match case exactly, except
        /// that token element names are compared ignoring case.
        /// </summary>
        private static class StringsFile
        {
            public const String LOCALE_ELEMENT_NAME = "Locale";
            public const String LOCALE_ELEMENT_ID_ATTRIBUTE_NAME = "id";
            public const String STRING_ELEMENT_NAME = "String";
            public const String STRING_ELEMENT_OBJECT_ATTRIBUTE_NAME = "object";
            public const String STRING_ELEMENT_PROPERTY_ATTRIBUTE_NAME = "property";
            public const String STRING_ELEMENT_EVALUATE_ATTRIBUTE_NAME = "evaluate";
            public const String STRING_ELEMENT_STATE_ATTRIBUTE_NAME = "state";
            public const String STRING_TOKENS_ELEMENT_NAME = "StringTokens";
            public const String STRING_TOKEN_ELEMENT_NAME = "StringToken";
            public const String STRING_TOKEN_ELEMENT_CONTENTS_ATTRIBUTE_NAME = "contents";
            public const String EVTOKEN_ELEMENT_NAME = "EVToken";
            public const String EVTOKEN_ELEMENT_TYPE_ATTRIBUTE_NAME = "type";
            public const String EVTOKEN_ELEMENT_NUMERIC_TYPE_ATTRIBUTE_VALUE = "numeric";
            public const String EVTOKEN_ELEMENT_STRING_TYPE_ATTRIBUTE_VALUE = "string";
            public const String EVTOKEN_ELEMENT_TIME_DATE_TYPE_ATTRIBUTE_VALUE = "time-date";
            public const String EVTOKEN_ELEMENT_VALUE_ATTRIBUTE_NAME = "value";
            public const String EVTOKEN_ELEMENT_LENGTH_ATTRIBUTE_NAME = "length";
        }
    }
}
