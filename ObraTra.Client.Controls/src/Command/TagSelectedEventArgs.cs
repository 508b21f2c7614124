using System;


namespace ObraTra.Client.Controls.Command
{
    /// <summary>
    /// Tag selected event arguments.
    /// </summary>
    public class TagSelectedEventArgs : EventArgs
    {
		/// <summary>
		/// Public field read directly by CommandWizardDialog to fill in the tag name.
		/// </summary>
		public TagItem _tagitem;

        /// <summary>
        /// Initializes a new instance of the <see cref="TagSelectedEventArgs"/> class.
        /// </summary>
        /// <param name="theTag">The tag that was selected.</param>
        public TagSelectedEventArgs(TagItem theTag)
        {
            _tagitem = theTag;
        }
    }
}
