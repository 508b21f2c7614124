/*
 * Exception types for failures while loading a display, each carrying the display's file name and
 * area name. The base type adds both names in front of the standard exception text. The
 * missing-display and not-authorized subtypes replace that text with a single user-facing
 * sentence. The download subtype keeps the base text and puts a heading in front of it.
 */
using System;

namespace ObraTra.Client.Framework
{
    public class DisplayException : Exception
    {
        #region properties

        private string ramlName;
        public string RamlName { get { return ramlName; } set { ramlName = value; } }

        private string areaName;
        public string AreaName { get { return areaName; } set { areaName = value; } }

        #endregion

        public DisplayException(string ramlName, string areaName)
        {
            this.RamlName = ramlName;
            this.AreaName = areaName;
        }

        public DisplayException(string message, string ramlName, string areaName)
            : base(message)
        {
            this.RamlName = ramlName;
            this.AreaName = areaName;
        }

        /// <summary>
        /// Passing a null message to Exception makes Message fall back to the default text that
        /// Exception supplies, while the inner exception is still kept.
        /// </summary>
        public DisplayException(string ramlName, string areaName, Exception innerException)
            : base(null, innerException)
        {
            this.RamlName = ramlName;
            this.AreaName = areaName;
        }

        public DisplayException(string message, string ramlName, string areaName, Exception innerException)
            : base(message, innerException)
        {
            this.RamlName = ramlName;
            this.AreaName = areaName;
        }

        /// <summary>
        /// With RamlName "pump.raml" and AreaName "Plant" this gives "File name pump.raml, area
        /// name Plant. " followed by the type, message and stack trace from Exception.ToString.
        /// </summary>
        public override string ToString()
        {
            return "File name " + RamlName + ", area name " + AreaName + ". " + base.ToString();
        }
    }

    /// <summary>
    /// RamlNotFoundException is an exception that represents when a requested display is missing.
    /// </summary>
    public class RamlNotFoundException : DisplayException
    {
        public RamlNotFoundException(string ramlName, string areaName)
            : base(ramlName, areaName)
        {
        }

        /// <summary>
        /// Returns only the sentence, with no type, message or stack trace, so it can be shown to
        /// the user as it stands.
        /// </summary>
        public override string ToString()
        {
            return "Display " + AreaName + "::" + RamlName + " is missing.";
        }
    }

    /// <summary>
    /// DisplayNotViewAuthorized is an exception that represents when the user is not authorized to view a requested display.
    /// </summary>
    public class DisplayNotViewAuthorized : DisplayException
    {
        public DisplayNotViewAuthorized(string ramlName, string areaName)
            : base(ramlName, areaName)
        {
        }
        public override string ToString()
        {
            return "You are not authorized to view display " + AreaName + "::" + RamlName;
        }
    }

    public class DownloadStartException : DisplayException
    {
        public DownloadStartException(string ramlName, string areaName, Exception innerEx)
            : base(ramlName, areaName, innerEx)
        { }

        /// <summary>
        /// Chains to DisplayException.ToString, so the result reads "Error downloading raml file.
        /// File name …, area name …. " followed by the inner exception details.
        /// </summary>
        public override string ToString()
        {
            return "Error downloading raml file. " + base.ToString();
        }
    }
}
