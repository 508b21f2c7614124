/*
 * Runs one alarm poll end to end. A LoopbackServer plays the AlarmServer ASMX service and answers
 * GetUpdates with a batch made by AlarmEventList.Serialize, in base64. Poll sends the request
 * through WebServiceSoapClient with the session header, and the test decodes the reply and checks
 * the request the server recorded. A last test checks how AlarmSummaryItem.ParseSource splits a
 * source.
 */
using System;
using System.ServiceModel;
using System.Threading.Tasks;
using ObraTra.Alarm;
using ObraTra.Tests;
using ObraTra.Util;
using Xunit;

namespace ObraTra.Client.Alarm.Tests
{
    public class AlarmServiceTests
    {
        /// <summary>
        /// Bounds each poll, so a reply that never comes fails the test instead of hanging it.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        // Two events as the alarm server batches them: an active unacknowledged one, and an
        // acknowledged one taken out of scope.
        private static byte[] ServerBatch()
        {
            AlarmEventList events = new AlarmEventList();
            events.Add(new AlarmEvent { Area = "Area1", Source = "Area1:Srv1:Tank1.Level", Time = 638000000000000000L, ActiveTime = 637999999990000000L,
                State = (ushort)AlarmConditionState.Active, Message = "Level high", EventCategory = 1, EventType = 4, Severity = 800,
                ConditionName = "HI", Cookie = 41, Priority = 4, CurrentValue = 95.5, ExceededLimit = 90, AlarmClass = "Process" });
            // The second event takes edge values (ActiveTime 0, Cookie -1, an empty message and
            // class), which must survive the trip too.
            events.Add(new AlarmEvent { Area = "Area1", Source = "Area1:Srv1:Pump2", Time = 638000000010000000L, ActiveTime = 0,
                State = (ushort)(AlarmConditionState.Acked | AlarmConditionState.InScope), Message = "", EventCategory = 2, EventType = 4,
                Severity = 200, ConditionName = "FAULT", Cookie = -1, Priority = 1, CurrentValue = 0, ExceededLimit = 0, AlarmClass = "" });
            return events.Serialize();
        }

        // The AlarmServer service as ASMX answers GetUpdates: the batch in base64.
        private static (int, string) AlarmServer(string action, string path, string body)
        {
            // Any other path or action gets a SOAP fault with status 500, which reaches the client
            // as an error, so a wrong address fails the check that Error is null.
            if (path != "/vp/AlarmServer/Service.asmx" || action != "GetUpdates")
            {
                return (500, LoopbackServer.Soap("<soap:Fault><faultcode>soap:Server</faultcode><faultstring>unknown client</faultstring></soap:Fault>"));
            }
            // The batch bytes travel as base64 text in GetUpdatesResult; the client hands them
            // back as the byte array that AlarmEventList decodes.
            return (200, LoopbackServer.Soap("<GetUpdatesResponse xmlns=\"http://vendor.example/\"><GetUpdatesResult>" +
                Convert.ToBase64String(ServerBatch()) + "</GetUpdatesResult></GetUpdatesResponse>"));
        }

        // One poll as AlarmSummary makes it for the page http://host/vp/ObraTra.aspx: its binding and
        // address, the session header inside an OperationContextScope, GetUpdatesAsync.
        private static GetUpdatesCompletedEventArgs Poll(LoopbackServer server, string clientId)
        {
            System.ServiceModel.BasicHttpBinding binding = ObraTraHelperClient.GetBasicHttpBinding("http");
            // WCF's default limit of 65536 bytes per received message would refuse a large batch,
            // so both size limits are lifted.
            binding.MaxReceivedMessageSize = int.MaxValue;
            binding.MaxBufferSize = int.MaxValue;
            using WebServiceSoapClient client = new WebServiceSoapClient(binding,
                new EndpointAddress(server.Url.TrimEnd('/') + "/vp/AlarmServer/Service.asmx"));
            client.CookieContainer = ObraTraHelperClient.Cookies;
            TaskCompletionSource<GetUpdatesCompletedEventArgs> done = new TaskCompletionSource<GetUpdatesCompletedEventArgs>();
            client.GetUpdatesCompleted += (s, e) => done.TrySetResult(e);
            // Headers added to OperationContext.Current go out with calls made inside the scope on
            // this channel, so GetUpdatesAsync has to start before the scope ends.
            using (new OperationContextScope(client.InnerChannel))
            {
                OperationContext.Current.OutgoingMessageHeaders.Add(ObraTraHelperClient.GetHeader("session-9"));
                client.GetUpdatesAsync(clientId, string.Empty);
            }
            // Wait returns false when the completed event does not fire within the time allowed.
            Assert.True(done.Task.Wait(Wait));
            return done.Task.Result;
        }

        [Fact]
        public void GetUpdatesCarriesClientAndSessionAndBringsTheBatchThatAlarmEventListDecodes()
        {
            using LoopbackServer server = new LoopbackServer(AlarmServer);
            GetUpdatesCompletedEventArgs ea = Poll(server, "c0ffee");

            Assert.Null(ea.Error);
            AlarmEventList events = new AlarmEventList();
            events.Deserialize(ea.Result);
            Assert.Equal(2, events.Count);
            Assert.Equal("Area1:Srv1:Tank1.Level", events[0].Source);
            Assert.Equal(41L, events[0].Cookie);
            Assert.Equal(4, events[0].Priority);
            Assert.Equal("Level high", events[0].Message);
            // State is a set of AlarmConditionState flags, so each one is tested with a bitwise
            // and: the first event is active and not acknowledged, and the second is in scope.
            Assert.NotEqual(0, events[0].State & (int)AlarmConditionState.Active);
            Assert.Equal(0, events[0].State & (int)AlarmConditionState.Acked);
            Assert.NotEqual(0, events[1].State & (int)AlarmConditionState.InScope);
            Assert.Equal(-1L, events[1].Cookie);
            Assert.Equal("FAULT", events[1].ConditionName);

            // TryPeek reads the first recorded request without removing it.
            server.Requests.TryPeek(out string request);
            Assert.StartsWith("GetUpdates /vp/AlarmServer/Service.asmx", request);
            Assert.Contains("<VPHeader xmlns=\"http://tempuri.org/\">session-9</VPHeader>", request);
            Assert.Contains("<GetUpdates xmlns=\"http://vendor.example/\"", request);
            // The empty areaPath goes out as an empty element after clientId.
            Assert.Contains("<clientId>c0ffee</clientId><areaPath/></GetUpdates>", request);
        }

        [Fact]
        public void ARowsSourceSplitsIntoAreaServerAndAlarmNameKeepingColonsInTheName()
        {
            AlarmSummaryItem item = new AlarmSummaryItem { Source = "Area1:Srv1:Tank1:Level" };
            item.ParseSource();

            // The source is split at its first two colons; the rest, colons included, becomes the
            // alarm name.
            Assert.Equal("Area1", item.AreaName);
            Assert.Equal("Srv1", item.ServerName);
            Assert.Equal("Tank1:Level", item.AlarmName);
        }
    }
}
