/*
 * Abstract base for the literal and embedded-variable pieces held in a token list.
 */
namespace ObraTra.Client.Framework
{
    internal abstract class StringFragment
    {
        #region Constructors
        protected StringFragment()
        {            
        }
        #endregion
    }
}
