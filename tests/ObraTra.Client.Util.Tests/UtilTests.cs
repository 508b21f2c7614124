/*
 * Tests for the live-data SOAP client and the utility helpers it sits beside. The SOAP tests start
 * a loopback server whose answer function returns canned ASMX replies, make one event-based async
 * call, wait on a TaskCompletionSource fed by the Completed event, and then check both the typed
 * result and the raw request text the server logged. WithSessionHeader is shared with ServiceTests
 * and attaches the session header to exactly one outgoing call. The remaining tests cover the
 * historian JSON reader, datalog time conversion and the OperationQueue's blocking and priority
 * order.
 */
using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.Threading.Tasks;
using ObraTra.Client.Util.LDWebService;
using ObraTra.Tests;
using ObraTra.Util;
using Xunit;

namespace ObraTra.Client.Util.Tests
{
    public class UtilTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        // The live-data answers of the LDServer service, as ASMX sends them.
        private static (int, string) LiveDataServer(string action, string path, string body)
        {
            // Any path other than the live-data service, and any request with displayId "bad",
            // gets a SOAP fault, which the failure test relies on.
            if (path != "/vp/LDServer/Service.asmx" || body.Contains("<displayId>bad</displayId>"))
            {
                return (500, LoopbackServer.Soap("<soap:Fault><faultcode>soap:Server</faultcode><faultstring>no display</faultstring></soap:Fault>"));
            }
            // One item carrying a typed double value, an object reference, quality, timestamp and
            // a property bag entry.
            if (action == "GetDataEx")
            {
                return (200, LoopbackServer.Soap("<GetDataExResponse xmlns=\"http://tempuri.org/\"><GetDataExResult><St>0</St><Itms><LDIEx>" +
                    "<V xsi:type=\"xsd:double\">12.5</V><O><OR><IID>{Tank1}</IID><PID>Value</PID></OR></O><Q>192</Q><TS>5</TS>" +
                    "<PBag><PI><PN>EU</PN><V xsi:type=\"xsd:string\">m</V></PI></PBag></LDIEx></Itms></GetDataExResult></GetDataExResponse>"));
            }
            // Every other action is answered as WriteValues, with one OperationResult reporting an
            // error.
            return (200, LoopbackServer.Soap("<WriteValuesResponse xmlns=\"http://tempuri.org/\"><operationStatus><OperationResult>" +
                "<hr>-2147467259</hr><bstrSeverity>Error</bstrSeverity><bstrStatusMessage>read only</bstrStatusMessage>" +
                "</OperationResult></operationStatus></WriteValuesResponse>"));
        }

        // The client as DisplayManager builds it from the page address http://host/vp/ObraTra.aspx.
        private static RocketLiveDataServiceSoapClient LiveDataClient(LoopbackServer server)
        {
            // TrimEnd avoids a double slash when the service path is appended to the server Url.
            return new RocketLiveDataServiceSoapClient(ObraTraHelperClient.GetBasicHttpBinding("http"),
                new EndpointAddress(server.Url.TrimEnd('/') + "/vp/LDServer/Service.asmx"));
        }

        // The session header as DisplayManager adds it to a client's calls.
        internal static void WithSessionHeader(IClientChannel channel, Action call)
        {
            // Headers added to OutgoingMessageHeaders inside an OperationContextScope go only with
            // calls started before the scope is disposed, so the call must run inside the block.
            using (new OperationContextScope(channel))
            {
                OperationContext.Current.OutgoingMessageHeaders.Add(ObraTraHelperClient.GetHeader("session-7"));
                call();
            }
        }

        [Fact]
        public void GetDataExBringsTagValuesWithQualityAndPropertiesAndCarriesTheSessionHeader()
        {
            using LoopbackServer server = new LoopbackServer(LiveDataServer);
            using RocketLiveDataServiceSoapClient client = LiveDataClient(server);
            TaskCompletionSource<GetDataExCompletedEventArgs> done = new TaskCompletionSource<GetDataExCompletedEventArgs>();
            client.GetDataExCompleted += (s, e) => done.TrySetResult(e);
            object display = new object();
            // The tag list is sent as the parameters string, and true asks for properties.
            WithSessionHeader(client.InnerChannel, () => client.GetDataExAsync("Area1/Disp1", "id7", "/T Tank1", true, display));

            Assert.True(done.Task.Wait(Wait));
            GetDataExCompletedEventArgs ea = done.Task.Result;
            Assert.Same(display, ea.UserState);
            LDIEx item = Assert.Single(ea.Result.Itms);
            Assert.Equal(0, ea.Result.St);
            // The value is read as a double because the reply's xsi:type says xsd:double.
            Assert.Equal(12.5, item.V);
            Assert.Equal("{Tank1}", item.O[0].IID);
            Assert.Equal(192, item.Q);
            Assert.Equal(5, item.TS);
            Assert.Equal("EU", item.PBag[0].PN);
            Assert.Equal("m", item.PBag[0].V);

            server.Requests.TryPeek(out string request);
            Assert.StartsWith("GetDataEx /vp/LDServer/Service.asmx", request);
            Assert.Contains("<VPHeader xmlns=\"http://tempuri.org/\">session-7</VPHeader>", request);
            // The arguments are serialized in signature order, each as a child element named after
            // its parameter.
            Assert.Contains("<displayPath>Area1/Disp1</displayPath><displayId>id7</displayId><strParameters>/T Tank1</strParameters><bGetProperties>true</bGetProperties>", request);
        }

        [Fact]
        public void WriteValuesSendsTheWriteRequestsAndBringsTheirResults()
        {
            using LoopbackServer server = new LoopbackServer(LiveDataServer);
            using RocketLiveDataServiceSoapClient client = LiveDataClient(server);
            TaskCompletionSource<WriteValuesCompletedEventArgs> done = new TaskCompletionSource<WriteValuesCompletedEventArgs>();
            client.WriteValuesCompleted += (s, e) => done.TrySetResult(e);
            ObservableCollection<WRI> writes = new ObservableCollection<WRI>
            {
                new WRI { ObjectReference = new OR { IID = "{Tank1}" }, OperationInstanceID = "op-1", Value = 42.5 }
            };
            // The third argument is empty here, and the user state is null because nothing reads
            // it back.
            WithSessionHeader(client.InnerChannel, () => client.WriteValuesAsync("Area1/Disp1", "id7", "", writes, null));

            Assert.True(done.Task.Wait(Wait));
            OperationResult result = Assert.Single(done.Task.Result.Result);
            // -2147467259 in the reply is the same 32-bit value as 0x80004005, which needs
            // unchecked to be written as an int.
            Assert.Equal(unchecked((int)0x80004005), result.hr);
            Assert.Equal("read only", result.bstrStatusMessage);

            server.Requests.TryPeek(out string request);
            Assert.StartsWith("WriteValues ", request);
            Assert.Contains("<IID>{Tank1}</IID>", request);
            Assert.Contains("<OperationInstanceID>op-1</OperationInstanceID>", request);
            // Only the end of the Value element is matched, since its start carries a type
            // attribute.
            Assert.Contains(">42.5</Value>", request);
        }

        // DisplayManager's GetDataEx handler reads Result to learn that a call failed.
        [Fact]
        public void FailedGetDataExReportsTheErrorAndResultThrows()
        {
            using LoopbackServer server = new LoopbackServer(LiveDataServer);
            using RocketLiveDataServiceSoapClient client = LiveDataClient(server);
            TaskCompletionSource<GetDataExCompletedEventArgs> done = new TaskCompletionSource<GetDataExCompletedEventArgs>();
            client.GetDataExCompleted += (s, e) => done.TrySetResult(e);
            // No session header is added; the bad displayId alone makes the server fault.
            client.GetDataExAsync("Area1/Disp1", "bad", "", false, null);

            Assert.True(done.Task.Wait(Wait));
            Assert.NotNull(done.Task.Result.Error);
            // With Error set, reading Result rethrows instead of returning a value, which is how a
            // caller notices the failure.
            Assert.ThrowsAny<Exception>(() => done.Task.Result.Result);
        }

        // The historian's strDatasets/strOutputData text, read as DisplayManager reads it.
        [Fact]
        public void HistorianJsonGivesPensWithTheirPoints()
        {
            DateTime at = new DateTime(2024, 5, 6, 7, 8, 9, 500, DateTimeKind.Utc);
            // Time is given in DateTime ticks; PenID holds several pen ids joined by commas.
            string json = "{\"RequestID\":\"req-1\",\"MoreData\":true,\"Pens\":[{\"PenID\":\"pen1,pen2\",\"ServerName\":\"HIS\",\"TagGroup\":\"G1\"," +
                "\"Items\":[{\"Time\":" + at.Ticks + ",\"Value\":-3.25},{\"Time\":0,\"Value\":1}]}]}";

            ReadDataResponse data = Serializer.Deserialize<ReadDataResponse>(json);

            Assert.Equal("req-1", data.RequestID);
            Assert.True(data.MoreData);
            PenDataList pen = Assert.Single(data.Pens);
            Assert.Equal(new[] { "pen1", "pen2" }, pen.PenID.Split(','));
            Assert.Equal("HIS", pen.ServerName);
            Assert.Equal("G1", pen.TagGroup);
            Assert.Equal(2, pen.Items.Count);
            Assert.Equal(-3.25, pen.Items[0].Value);
            // TimeAsDateTime turns the ticks back into the same instant, keeping the milliseconds,
            // with Kind Utc.
            Assert.Equal(at, pen.Items[0].TimeAsDateTime);
            Assert.Equal(DateTimeKind.Utc, pen.Items[0].TimeAsDateTime.Kind);
        }

        // The historian request sends start and end as datalog time; the trend reads the oldest time back.
        [Fact]
        public void DatalogTimeIsWholeSecondsSince1970WithMillisecondsApart()
        {
            DateTime at = new DateTime(2024, 5, 6, 7, 8, 9, 123, DateTimeKind.Utc);

            // 1714979289 is the whole number of seconds from 1970 to the test's instant; the 123
            // milliseconds are dropped.
            Assert.Equal(1714979289UL, CommonUtilities.DateTimeToDatalogTime(at));
            // The milliseconds come back as a separate argument, so the round trip gives the
            // original instant exactly.
            Assert.Equal(at, CommonUtilities.DatalogTimeToDateTime(1714979289UL, 123));
            Assert.Equal(DateTimeKind.Utc, CommonUtilities.DatalogTimeToDateTime(0, 0).Kind);
        }

        // As LocalMessagesService's worker uses it: it blocks until work arrives, and a shutdown
        // queued behind other work is taken first.
        [Fact]
        public void OperationQueueBlocksUntilAnOperationAndShutdownJumpsTheQueue()
        {
            // GetNextOperation blocks until an operation is queued, so it runs on its own
            // long-running task.
            OperationQueue<string> queue = new OperationQueue<string>();
            Task<string> worker = Task.Factory.StartNew(queue.GetNextOperation, TaskCreationOptions.LongRunning);
            // Not finished after 200 ms shows the worker is waiting in GetNextOperation, not
            // returning empty.
            Assert.False(worker.Wait(200));
            queue.AddOperation("load 1");
            Assert.True(worker.Wait(Wait));
            Assert.Equal("load 1", worker.Result);

            queue.AddOperation("load 2");
            queue.AddOperation("load 3");
            // The shutdown is queued after two loads but comes out first; the loads then follow in
            // the order they were added.
            queue.AddShutdownOperation("shutdown");
            Assert.Equal("shutdown", queue.GetNextOperation());
            Assert.Equal("load 2", queue.GetNextOperation());
            Assert.Equal("load 3", queue.GetNextOperation());
        }
    }
}
