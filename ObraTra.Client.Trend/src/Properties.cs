namespace ObraTra.Client.Trend
{
    using System.Windows.Browser;
    using System.Collections.Generic;

    /// <summary>
    /// A collection of properties, each of which is an attribute name-value pair
    /// </summary>
    public class Properties : List<Property>
    {
        #region Public data

        /// <summary>
        /// The parent of all of these properties (i.e. a property itself)
        /// </summary>
        public string Parent;

        #endregion

        /// <summary>
        /// Initializes a new instance of the Properties class
        /// </summary>
        /// <param name="register">Indicates whether we should register the properties with the property manager or not (Note: performance is currently being affected)</param>
        public Properties(bool register)
        {
            // Passing false skips registration. The parameterless constructor below always
            // registers.
            if (register) FTApplication.RegisterProperties(this);
        }

        /// <summary>
        /// Initializes a new instance of the Properties class
        /// </summary>
        public Properties()
        {
            FTApplication.RegisterProperties(this);
        }

        /// <summary>
        /// Initializes the parent with a corresponding value 
        /// </summary>
        /// <param name="parent">A string representing the parent's ID</param>
        public void InitPropertyParent(string parent)
        {
            // Only properties already in the list get the parent. Ones added afterwards keep their
            // own Parent.
            Parent = parent;
            foreach (Property prop in this)
            {
                prop.Parent = parent;
            }
        }

        /// <summary>
        /// Get the first property with the given ID from the collection
        /// </summary>
        /// <param name="id">The ID</param>
        /// <returns>The first matching property, or null if none matches</returns>
        public Property FindFirst(string id)
        {
            // Linear scan with an ordinal, case-sensitive ID match. The first match wins when IDs
            // repeat.
            foreach (Property p in this)
            {
                if (p.ID == id)
                {
                    return p;
                }
            }
            return null;
        }
    }
}
