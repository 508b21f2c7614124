/*
 * Numbers four child kinds whose names match the Tag, Literal, ParameterizedTag and
 * ParameterizedLiteral element constants.
 */
namespace ObraTra.Client.StringServer
{
    internal enum NumericAndStringEVTokenChildType
    {
        Tag                     = 0,
        Literal                 = 1,
        ParameterizedTag        = 2,
        ParameterizedLiteral    = 3
    }
}
