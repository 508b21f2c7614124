/*
 * Callback signature for immediate EMV subscription completion: call status, optional SSSC code
 * and a client-info object.
 */
using ObraTra.Client.Framework.ObraTraStringService;

namespace ObraTra.Client.Framework
{
    public delegate void EMV_SubscribeImmediateAsyncCompletedCallback(CallStatus callStatus, SSSC? statusCode, object objClientInfo);
}
