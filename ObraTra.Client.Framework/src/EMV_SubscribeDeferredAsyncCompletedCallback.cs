/*
 * Callback signature for deferred EMV subscription completion: call status, optional SSSC code, a
 * client-info object and a collection of SC items.
 */
using System.Collections.ObjectModel;
using ObraTra.Client.Framework.ObraTraStringService;

namespace ObraTra.Client.Framework
{
    public delegate void EMV_SubscribeDeferredAsyncCompletedCallback(CallStatus callStatus, SSSC? statusCode, object objClientInfo, ObservableCollection<SC> statusCodes);
}
