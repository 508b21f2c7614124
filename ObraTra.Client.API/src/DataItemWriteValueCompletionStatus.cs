/*
 * Carries one property's outcome from a write operation, passed in lists to ITagStatusSubscriber
 * callbacks.
 */
namespace ObraTra.Client.API
{
	public class DataItemWriteValueCompletionStatus
	{
		public string PropertyName { get; set; }

		public string OperationInstanceID { get; set; }

		public int Status { get; set; }

		public string StatusMessage { get; set; }

		public string StatusMessageDetails { get; set; }

		public string Severity { get; set; }
	}
}
