/*
 * Declares the delegate signature used for tag-selection events: a sender plus
 * TagSelectedEventArgs.
 */
namespace ObraTra.Client.Controls.Command
{
    public delegate void TagSelectedEventHandler(object sender, TagSelectedEventArgs e);

}
