using System.Collections.Generic;

namespace ObraTra.Client.API
{
	/// <summary>
	/// Receives live tag value updates once subscribed through IObraTra.Subscribe.
	/// </summary>
	public interface ITagValueUpdateSubscriber
	{
		bool IsRequireConnection { get; }

		void OnValueChanged( List<ObraTraDataItem> dataItems );
	}
}
