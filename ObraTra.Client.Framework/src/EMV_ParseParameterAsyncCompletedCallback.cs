/*
 * Callback signature for EMV_ParseParameter completion: call status, optional SSSC code and the
 * event arguments.
 */
using ObraTra.Client.Framework.ObraTraStringService;

namespace ObraTra.Client.Framework
{
    public delegate void EMV_ParseParameterAsyncCompletedCallback(CallStatus callStatus, SSSC? statusCode, EMV_ParseParameterCompletedEventArgs args);
}
