/*
 * Callback signature for EMV update completion: call status, optional SSSC code, a client-info
 * object and a collection of SIDR values.
 */
using System.Collections.ObjectModel;
using ObraTra.Client.Framework.ObraTraStringService;

namespace ObraTra.Client.Framework
{
    public delegate void EMV_UpdateAsyncCompletedCallback(CallStatus callStatus, SSSC? statusCode, object objClientInfo, ObservableCollection<SIDR> values);
}
