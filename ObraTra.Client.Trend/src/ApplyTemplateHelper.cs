using System;

namespace ObraTra.Client.Trend
{
    /// <summary>
    /// Checks the parts a control finds in its template.
    /// </summary>
    internal static class ApplyTemplateHelper
    {
        /// <summary>
        /// Appends to errors a line for a required part that is missing or a part of the wrong
        /// type. kind names what was looked up ("template part", "resource").
        /// </summary>
        public static void VerifyTemplateChild(Type type, string kind, string name, object child, bool required, ref string errors)
        {
            if (child == null)
            {
                if (required)
                    errors += string.Format("Required {0} '{1}' of type {2} is missing.\n", kind, name, type.Name);
            }
            else if (!type.IsInstanceOfType(child))
            {
                errors += string.Format("The {0} '{1}' is of type {2}, not {3}.\n", kind, name, child.GetType().Name, type.Name);
            }
        }
    }
}
