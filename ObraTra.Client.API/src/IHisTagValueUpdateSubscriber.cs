using System.Collections.Generic;
using ObraTra.Util;

namespace ObraTra.Client.API
{
    /// <summary>
    /// Receives historian updates once subscribed through IObraTra.FTHRealTimeSubscribe.
    /// </summary>
    public interface IHisTagValueUpdateSubscriber
    {
        string GetSubTagInfo();
        void OnValueChanged(List<PenDataItem> HistorianDataItems);
    }
}
