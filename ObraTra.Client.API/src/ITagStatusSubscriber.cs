/*
 * Callback contract for objects told about tag-write outcomes, each reported as per-property
 * completion statuses.
 */
using System.Collections.Generic;

namespace ObraTra.Client.API
{
	public interface ITagStatusSubscriber
	{
		bool ReadOnly { get; set; }

		void OnWriteValuesComplete( List<DataItemWriteValueCompletionStatus> statusList );
		void OnWriteComplete( List<DataItemWriteValueCompletionStatus> statusList );
	}
}
