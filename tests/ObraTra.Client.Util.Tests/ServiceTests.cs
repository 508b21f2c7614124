/*
 * Tests for the historian and admin SOAP clients, each built with the helper's HTTP binding and
 * pointed at a fresh loopback server whose answer function dispatches on the SOAP action. Calls
 * use the event-based async pattern: each Completed event is bridged into a TaskCompletionSource
 * so the test can wait up to 10 seconds for it. Calls are made inside UtilTests.WithSessionHeader,
 * and the logged request text is then checked for the session header and the serialized arguments.
 * The historian test chains two calls, reusing the client id returned by the first in the second.
 */
using System;
using System.ServiceModel;
using System.Threading.Tasks;
using ObraTra.Client.Util.HistorianWebService;
using ObraTra.Client.Util.VPAdminWebService;
using GetRunningViewApplicationCompletedEventArgs = ObraTra.Client.Util.VPAdminWebService.GetRunningViewApplicationCompletedEventArgs;
using ObraTra.Tests;
using ObraTra.Util;
using Xunit;

namespace ObraTra.Client.Util.Tests
{
    // The historian and admin clients as DisplayManager builds and calls them for a trend.
    public class ServiceTests
    {
        /// <summary>
        /// Upper bound for waiting on each completion event; a call that never completes fails the
        /// assert instead of hanging.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
        /// <summary>
        /// The datasets text is JSON carried inside a SOAP string element; the client must hand it
        /// back unchanged.
        /// </summary>
        private const string Datasets = "{\"RequestID\":\"req-9\",\"Pens\":[]}";

        /// <summary>
        /// One answer function serves both the historian and the admin endpoint, since it looks
        /// only at the action and ignores the path and body.
        /// </summary>
        private static (int, string) HistorianServer(string action, string path, string body)
        {
            if (action == "HistoricalRequest")
            {
                // The response also returns strClientID, which the client surfaces on the
                // completed event's arguments.
                return (200, LoopbackServer.Soap("<HistoricalRequestResponse xmlns=\"http://tempuri.org/\"><HistoricalRequestResult>Success</HistoricalRequestResult>" +
                    "<strClientID>client-3</strClientID></HistoricalRequestResponse>"));
            }
            if (action == "GetHistoricalData")
            {
                // The JSON is XML-escaped so its characters survive inside the element; the
                // client's XML reader unescapes it back to the original text.
                return (200, LoopbackServer.Soap("<GetHistoricalDataResponse xmlns=\"http://tempuri.org/\"><GetHistoricalDataResult>Success</GetHistoricalDataResult>" +
                    "<strDatasets>" + System.Security.SecurityElement.Escape(Datasets) + "</strDatasets></GetHistoricalDataResponse>"));
            }
            if (action == "GetRunningViewApplication")
            {
                return (200, LoopbackServer.Soap("<GetRunningViewApplicationResponse xmlns=\"http://tempuri.org/\"><GetRunningViewApplicationResult>Success</GetRunningViewApplicationResult>" +
                    "<strRNAApplicationURL>rna://app/Plant</strRNAApplicationURL></GetRunningViewApplicationResponse>"));
            }
            // Any other action gets a SOAP fault with status 500.
            return (500, LoopbackServer.Soap("<soap:Fault><faultcode>soap:Server</faultcode><faultstring>unknown</faultstring></soap:Fault>"));
        }

        [Fact]
        public void HistoricalRequestThenGetHistoricalDataCarryTheSessionAndBringTheDatasets()
        {
            using LoopbackServer server = new LoopbackServer(HistorianServer);
            using HistorianWebServiceSoapClient client = new HistorianWebServiceSoapClient(ObraTraHelperClient.GetBasicHttpBinding("http"),
                new EndpointAddress(server.Url + "vp/HistorianServer/Service.asmx"));
            // TrySetResult ignores a second completion, so a repeated event cannot throw inside
            // the client's callback.
            TaskCompletionSource<HistoricalRequestCompletedEventArgs> requested = new TaskCompletionSource<HistoricalRequestCompletedEventArgs>();
            TaskCompletionSource<GetHistoricalDataCompletedEventArgs> read = new TaskCompletionSource<GetHistoricalDataCompletedEventArgs>();
            client.HistoricalRequestCompleted += (s, e) => requested.TrySetResult(e);
            client.GetHistoricalDataCompleted += (s, e) => read.TrySetResult(e);
            DateTime start = new DateTime(2024, 5, 6, 7, 0, 0, DateTimeKind.Utc);

            // The header must be added while the call is started inside the scope; both times go
            // through DateTimeToDatalogTime, one hour apart.
            UtilTests.WithSessionHeader(client.InnerChannel, () => client.HistoricalRequestAsync("Area1/Disp1", "id7", "Trend1", "", "client-3",
                CommonUtilities.DateTimeToDatalogTime(start), 0, CommonUtilities.DateTimeToDatalogTime(start.AddHours(1)), 0, -1, "state-1"));
            Assert.True(requested.Task.Wait(Wait));
            Assert.Equal(HistorianServiceResultCode.Success, requested.Task.Result.Result);
            Assert.Equal("client-3", requested.Task.Result.strClientID);

            // The second call passes the client id that the first returned.
            UtilTests.WithSessionHeader(client.InnerChannel, () => client.GetHistoricalDataAsync("client-3", true, "state-2"));
            Assert.True(read.Task.Wait(Wait));
            Assert.Equal(HistorianServiceResultCode.Success, read.Task.Result.Result);
            Assert.Equal(Datasets, read.Task.Result.strDatasets);

            // A new server is created per test, so requests[0] and requests[1] are the two calls
            // in order.
            string[] requests = server.Requests.ToArray();
            Assert.StartsWith("HistoricalRequest /vp/HistorianServer/Service.asmx", requests[0]);
            // The session header set by WithSessionHeader appears in the SOAP header of the first
            // request.
            Assert.Contains("<VPHeader xmlns=\"http://tempuri.org/\">session-7</VPHeader>", requests[0]);
            // Parameter order in the body follows the operation's signature: strClientID is
            // followed directly by bMultiPens.
            Assert.Contains("<strClientID>client-3</strClientID><bMultiPens>true</bMultiPens>", requests[1]);
        }

        // Its answer is what starts a trend's first historical load (evGetRunningViewApplicationFinish).
        [Fact]
        public void GetRunningViewApplicationBringsTheRunningApplicationWithTheSessionHeader()
        {
            using LoopbackServer server = new LoopbackServer(HistorianServer);
            using ObraTraAdminWebServiceSoapClient client = new ObraTraAdminWebServiceSoapClient(ObraTraHelperClient.GetBasicHttpBinding("http"),
                new EndpointAddress(server.Url + "vp/VPAdminServer/Service.asmx"));
            TaskCompletionSource<GetRunningViewApplicationCompletedEventArgs> done = new TaskCompletionSource<GetRunningViewApplicationCompletedEventArgs>();
            client.GetRunningViewApplicationCompleted += (s, e) => done.TrySetResult(e);
            // Any object can be the user state; the completed event must hand back the same
            // reference.
            object display = new object();

            UtilTests.WithSessionHeader(client.InnerChannel, () => client.GetRunningViewApplicationAsync(new ClientIdentifier(), display));

            Assert.True(done.Task.Wait(Wait));
            Assert.Same(display, done.Task.Result.UserState);
            Assert.Equal(ConfigServiceStatusCode.Success, done.Task.Result.Result);
            Assert.Equal("rna://app/Plant", done.Task.Result.strRNAApplicationURL);
            // TryPeek reads the first logged request without removing it; this server gets only
            // the one call.
            server.Requests.TryPeek(out string request);
            Assert.StartsWith("GetRunningViewApplication /vp/VPAdminServer/Service.asmx", request);
            Assert.Contains("<VPHeader xmlns=\"http://tempuri.org/\">session-7</VPHeader>", request);
        }
    }
}
