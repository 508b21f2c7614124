/*
 * Plain data holder pairing a display's ID and name with an object reference.
 */
using System.IO.IsolatedStorage;

namespace ObraTra.Client
{
	public class PendingWriteCompletionEntry
	{
		public string DisplayID { get; set; }
		public string DisplayName { get; set; }
		public ObraTra.Client.Util.LDWebService.OR ObjectReference { get; set; }
	}
}
