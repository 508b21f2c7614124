namespace ObraTra.Client.Framework
{
    /// <summary>
    /// Base class for embedded variable tokens
    /// </summary>
    internal abstract class EVToken : StringFragment
    {
        /// <summary>
        /// Base for placeholder fragments, as opposed to literals.
        /// </summary>
        protected EVToken()
        {
        }
    }
}
