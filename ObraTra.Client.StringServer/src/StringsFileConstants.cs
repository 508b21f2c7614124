/*
 * Holds the strings file's element names, attribute names and the fixed text values that some
 * attributes may take, as compile-time string constants, so code reading that file can refer to
 * them by name. The constants are grouped under one comment per element, with each element name
 * followed by its attribute names and allowed values. The class declares nothing but constants, so
 * it carries no state.
 */
using System;

namespace ObraTra.Client.StringServer
{
    internal class StringsFileConstants
    {
        // Strings element constants...
        public const string STRINGS_ELEMENT_NAME = "Strings";
        /// <summary>
        /// XML names are case-sensitive, so every name here must match the file's spelling exactly;
        /// for example "Rate" would not match the rate attribute.
        /// </summary>
        public const string CONTEXT_ATTRIBUTE_NAME = "context";
        public const string RATE_ATTRIBUTE_NAME = "rate";
        public const string DEFAULT_ATTRIBUTE_NAME = "default";

        // Locale element constants...
        public const string LOCALE_ELEMENT_NAME = "Locale";
        /// <summary>
        /// Attribute on the Locale element that carries the locale ID as text, like any XML
        /// attribute value.
        /// </summary>
        public const string LOCALE_ID_ATTRIBUTE_NAME = "id";

                // String element constants...
                public const string STRING_ELEMENT_NAME = "String";
                public const string STRING_TOKENS_ELEMENT_NAME = "StringTokens";

                        // StringToken element constants...
                        public const string STRING_TOKEN_ELEMENT_NAME = "StringToken";
                        public const string STRING_OBJECT_ATTRIBUTE_NAME = "object";
                        public const string STRING_PROPERTY_ATTRIBUTE_NAME = "property";
                        public const string STRING_STATE_ATTRIBUTE_NAME = "state";
                        public const string STRING_EVALUATE_ATTRIBUTE_NAME = "evaluate";
                        /// <summary>
                        /// The two allowed values of the evaluate attribute, written in mixed case,
                        /// unlike the upper-case fill values below.
                        /// </summary>
                        public const string STRING_EVALUATE_ATTRIBUTE_IMMEDIATE_VALUE = "Immediate";
                        public const string STRING_EVALUATE_ATTRIBUTE_DEFERRED_VALUE = "Deferred";

                                // EVToken element constants...
                                public const string EV_TOKEN_ELEMENT_NAME = "EVToken";
                                /// <summary>
                                /// Attribute name for the EV token type; its three permitted values
                                /// follow.
                                /// </summary>
                                public const string EV_TOKEN_TYPE_ATTRIBUTE_NAME = "type";
                                public const string EV_TOKEN_TYPE_ATTRIBUTE_NUMERIC_VALUE = "Numeric";
                                public const string EV_TOKEN_TYPE_ATTRIBUTE_STRING_VALUE = "String";
                                /// <summary>
                                /// Note the hyphen: the time-date type value is "Time-Date", not
                                /// "TimeDate".
                                /// </summary>
                                public const string EV_TOKEN_TYPE_ATTRIBUTE_TIME_DATE_VALUE = "Time-Date";
                                public const string EV_TOKEN_LENGTH_ATTRIBUTE_NAME = "length";
                                public const string EV_TOKEN_FILL_ATTRIBUTE_NAME = "fill";
                                /// <summary>
                                /// This text matches the comments beside the FillType members, so
                                /// None, Zeros and Spaces correspond to NOFILL, ZEROFILL and
                                /// SPACEFILL.
                                /// </summary>
                                public const string EV_TOKEN_FILL_ATTRIBUTE_ZEROS_VALUE = "ZEROFILL";
                                public const string EV_TOKEN_FILL_ATTRIBUTE_SPACES_VALUE = "SPACEFILL";
                                public const string EV_TOKEN_FILL_ATTRIBUTE_NONE_VALUE = "NOFILL";
                                /// <summary>
                                /// Further EV token attribute names, read alongside type, length
                                /// and fill.
                                /// </summary>
                                public const string EV_TOKEN_DECIMALS_ATTRIBUTE_NAME = "decimals";
                                public const string EV_TOKEN_RIGHT_ATTRIBUTE_NAME = "right";
                                public const string EV_TOKEN_VALUE_ATTRIBUTE_NAME = "value";
                                public const string EV_TOKEN_STAR_ATTRIBUTE_NAME = "star";

                                                // Tag element constants...
                                                public const string TAG_ELEMENT_NAME = "Tag";
                                                /// <summary>
                                                /// Attribute on a Tag element holding the tag's name.
                                                /// </summary>
                                                public const string TAG_NAME_ATTRIBUTE_NAME = "name";

                                                // Literal element constants...
                                                public const string LITERAL_ELEMENT_NAME = "Literal";
                                                /// <summary>
                                                /// Same text as EV_TOKEN_VALUE_ATTRIBUTE_NAME; XML
                                                /// attribute names are scoped to their element, so
                                                /// the two constants can name attributes of different
                                                /// elements without clashing.
                                                /// </summary>
                                                public const string LITERAL_VALUE_ATTRIBUTE_NAME = "value";

                                                // ParameterizedTag element constants...
                                                public const string PARAMETERIZED_TAG_ELEMENT_NAME = "ParameterizedTag";

                                                // ParameterizedLiteral element constants...
                                                public const string PARAMETERIZED_LITERAL_ELEMENT_NAME = "ParameterizedLiteral";
                                
                                                // Parameter element constants...
                                                public const string PARAMETER_ELEMENT_NAME = "Parameter";
                                                /// <summary>
                                                /// Attribute of the Parameter element holding its
                                                /// number, as attribute text.
                                                /// </summary>
                                                public const string PARAMETER_NUMBER_ATTRIBUTE_NAME = "number";
    }
}
