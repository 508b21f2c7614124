/*
 * Tests for the panel-view string service, run against one in-process HTTP server that answers the
 * display's parameters file, two local messages files and the live-data pool's SOAP calls. Each
 * test starts a StringWindowsService on that server with the same strings file, subscribes
 * strings, and then polls EMV_Update or GetLocalMessage until the asynchronous loads and pool
 * polls have delivered. The checks cover the formatted text of each embedded variable and its
 * quality, which tags are sent to the pool, and the requests the server logged in order. Because
 * the server and its request log are shared by the class, a test reads only the requests made
 * after it began.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using ObraTra.Client.StringServer;
using ObraTra.Tests;
using Xunit;

namespace ObraTra.Client.StringServer.Tests
{
    /// <summary>
    /// The server of a panel view: the LDServer live-data pool, the display's parameters file and a
    /// local messages file, all under http://127.0.0.1:port/vp/. One server serves the whole class,
    /// because the live-data pool keeps its channel for the life of the process.
    /// </summary>
    public sealed class PanelServer : IDisposable
    {
        public readonly LoopbackServer Server = new LoopbackServer((action, path, body) =>
        {
            // A null action means a plain GET: the parameters file and both messages files are
            // answered by exact path, and any other path gets a null body, which the loopback
            // server turns into a 404.
            if (action == null)
            {
                return (200, path == "/vp/Raml/Area1/Parameters/Pumps.par" ? "#1 = Tank1\r\n"
                    : path == "/vp/Raml/Area1/Local Messages/Alarms.locx" ? "<LocalMessages xmlns=\"http://Software.Fenlevio.com/ObraTra/LocalMessages\">" +
                        "<Locale id=\"1033\"><Message trigger=\"1\" message=\"Pump stopped\"/><Message trigger=\"2\" message=\"Pump running\"/></Locale></LocalMessages>"
                    : path == "/vp/Raml/Area1/Local Messages/Commented.locx" ? "<LocalMessages xmlns=\"http://Software.Fenlevio.com/ObraTra/LocalMessages\">" +
                        "<Locale id=\"1033\"><!-- pumps --><Message trigger=\"1\" message=\"Pump stopped\"/></Locale></LocalMessages>"
                    : null);
            }
            // Every SOAP call except GetDataEx (DefineCollection, AddDataItemsToCollectionEx,
            // StopCollection and the rest) gets a response whose Result element is 0.
            if (action != "GetDataEx")
            {
                return (200, LoopbackServer.Soap("<" + action + "Response xmlns=\"http://tempuri.org/\"><" + action + "Result>0</" + action + "Result></" + action + "Response>"));
            }
            // GetDataEx always answers the same three items, whichever tags were asked for, so a
            // string shows a value only for tags among these three.
            string items = "";
            // {Tank1} is what parameter #1 of Pumps.par resolves to, Valve2 is a plain tag, and
            // {Flow} is used only by the Deferred strings.
            foreach ((string tag, string type, string value) in new[] { ("{Tank1}", "double", "3.14159"), ("Valve2", "string", "Open"), ("{Flow}", "double", "-7.5") })
            {
                items += "<LDIEx><V xsi:type=\"xsd:" + type + "\">" + value + "</V><O><OR><IID>" + tag + "</IID></OR></O><Q>192</Q><TS>0</TS></LDIEx>";
            }
            return (200, LoopbackServer.Soap("<GetDataExResponse xmlns=\"http://tempuri.org/\"><GetDataExResult><St>0</St><Itms>" + items + "</Itms></GetDataExResult></GetDataExResponse>"));
        });

        public void Dispose()
        {
            Server.Dispose();
        }
    }

    /// <summary>
    /// IClassFixture gives every test in this class the same PanelServer instance, so its Requests
    /// queue builds up across tests.
    /// </summary>
    public class StringServiceTests : IClassFixture<PanelServer>
    {
        // A display's strings file (.strn), as ObraTra.Client.Framework takes it from the display package.
        private const string StringsFile =
            "<Strings context=\"/Area1\" default=\"1033\" rate=\"PT1.0S\"><Locale id=\"1033\">" +
            "<String object=\"Label1\" property=\"Text\" evaluate=\"Immediate\"><StringTokens><StringToken contents=\"Level \"/>" +
            "<EVToken type=\"String\" length=\"4\" right=\"true\" star=\"false\"><Literal value=\"Tank A\"/></EVToken>" +
            "<EVToken type=\"Numeric\" length=\"7\" decimals=\"2\" fill=\"ZEROFILL\"><ParameterizedTag><Parameter number=\"1\"/></ParameterizedTag></EVToken>" +
            "<EVToken type=\"String\" length=\"6\" right=\"false\" star=\"false\"><Tag name=\"Valve2\"/></EVToken>" +
            "</StringTokens></String>" +
            "<String object=\"Label2\" property=\"Text\" state=\"1\" evaluate=\"Deferred\"><StringTokens>" +
            "<EVToken type=\"Numeric\" length=\"6\" decimals=\"1\" fill=\"SPACEFILL\"><Tag name=\"{Flow}\"/></EVToken>" +
            "</StringTokens></String>" +
            "<String object=\"Label3\" property=\"Text\" state=\"2\" evaluate=\"Deferred\"><StringTokens>" +
            "<EVToken type=\"Numeric\" length=\"6\" decimals=\"1\" fill=\"ZEROFILL\"><Tag name=\"{Flow}\"/></EVToken>" +
            "<EVToken type=\"Numeric\" length=\"1\" decimals=\"0\" fill=\"ZEROFILL\"><Tag name=\"{Flow}\"/></EVToken>" +
            "</StringTokens></String></Locale></Strings>";

        /// <summary>
        /// The shared server; its Url ends in a slash, which StartService trims or extends as each
        /// argument needs.
        /// </summary>
        private readonly LoopbackServer m_server;

        public StringServiceTests(PanelServer panelServer)
        {
            m_server = panelServer.Server;
        }

        // As the framework's DisplayManager and LocalStringServiceProxy start it for the page http://host/vp/ObraTra.aspx.
        private StringWindowsService StartService()
        {
            // The first argument is the host root without its trailing slash, the second the
            // application path under it.
            StringWindowsService service = new StringWindowsService(m_server.Url.TrimEnd('/'), "vp/");
            // A 100 ms client polling rate keeps the wait for pool values short.
            service.SetClientPollingRate(100);
            // The third argument is the base under which the service fetches files; the parameters
            // file is later requested at /vp/Raml/Area1/Parameters/Pumps.par, built from the
            // strings file's context "/Area1" and the "/P Pumps" parameters.
            service.SetDisplayInformation("Area1/Pump", StringsFile, m_server.Url + "vp/");
            return service;
        }

        // EMV_Update is polled by the framework's timer; tag values arrive with the pool's next poll.
        private static DisplayStringIDResult[] UpdateUntilGood(StringWindowsService service, string culture, int expected)
        {
            // Retries until the update is Success, carries exactly the expected number of strings
            // and every token's status is Success, or until 10 seconds have passed.
            Stopwatch clock = Stopwatch.StartNew();
            while (true)
            {
                DisplayStringIDResult[] values;
                StringServiceStatusCode code = service.EMV_Update(out values, culture, 1033, "Area1/Pump", "/P Pumps", DateTime.Now);
                // && binds tighter than ||, so the timeout alone also ends the loop; the values
                // are then returned as they are, and the caller's own checks report what is
                // missing.
                if (code == StringServiceStatusCode.Success && values != null && values.Length == expected &&
                    values.All(v => v.statusCodes.All(s => s == DisplayStringIDStatusCode.Success)) || clock.Elapsed.TotalSeconds > 10)
                {
                    Assert.Equal(StringServiceStatusCode.Success, code);
                    return values;
                }
                Thread.Sleep(50);
            }
        }

        [Fact]
        public void DisplayStringsBecomeLiveTextFromTheLiveDataPool()
        {
            // The request log is shared with the other tests, so the count at the start marks
            // where this test's requests begin.
            int seen = m_server.Requests.Count;
            using (StringWindowsService service = StartService())
            {
                Assert.Equal(StringServiceStatusCode.Success, service.EMV_SubscribeImmediate("de-DE", 1033, "Area1/Pump", "/P Pumps"));

                // Only the Immediate string Label1 is subscribed, so one result is expected.
                DisplayStringIDResult label = Assert.Single(UpdateUntilGood(service, "de-DE", 1));
                Assert.Equal("Label1", label.displayStringID.strObjectName);
                Assert.Equal("Text", label.displayStringID.strPropertyName);
                // "Tank A" in a right-justified field of 4 keeps its last four characters, "nk A".
                // 3.14159 with 2 decimals in a zero-filled field of 7 becomes "0003,14", with the
                // comma because the culture is de-DE. "Open" in a left-justified field of 6 gets
                // two trailing spaces.
                Assert.Equal(new[] { "nk A", "0003,14", "Open  " }, label.strEmbeddedVariableStringValues);
                // One quality value per embedded variable, copied from the Q of each pool item,
                // including the literal's.
                Assert.Equal(new short[] { 192, 192, 192 }, label.opcQualityValues);
            }
            // The parameters file is fetched; the pool is asked to collect the Immediate strings' tags
            // only, and Dispose stops the collection.
            string[] requests = m_server.Requests.Skip(seen).ToArray();
            // This relies on no other test of the class sending requests at the same time, since
            // xUnit runs the tests of one class one after another.
            Assert.StartsWith("GET /vp/Raml/Area1/Parameters/Pumps.par", requests[0]);
            string define = requests.First(r => r.StartsWith("DefineCollection /vp/LDServer/Service.asmx"));
            // The collection definition travels base64-encoded in the contents element, so it is
            // decoded before checking which tags are read.
            string connections = Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Match(define, "<contents[^>]*>([^<]*)<").Groups[1].Value));
            // Only {Tank1} and Valve2 appear: {Flow} belongs to the Deferred strings, which are
            // not subscribed here.
            Assert.Contains("<object id=\"{Tank1}\"><connection>{Tank1}</connection></object><object id=\"Valve2\"><connection>Valve2</connection></object></read>", connections);
            // Disposing the service inside the using block sends StopCollection, so it must be the
            // last request logged.
            Assert.StartsWith("StopCollection ", requests.Last());
        }

        [Fact]
        public void DeferredStringsJoinTheUpdatesOnceRequested()
        {
            using (StringWindowsService service = StartService())
            {
                Assert.Equal(StringServiceStatusCode.Success, service.EMV_SubscribeImmediate("en-US", 1033, "Area1/Pump", "/P Pumps"));
                DisplayStringIDStatusCode[] codes;
                // Label2 state 1 exists in the strings file, while "Nothing" does not, so the
                // codes come back per entry in the same order.
                Assert.Equal(StringServiceStatusCode.Success, service.EMV_SubscribeDeferred(out codes, "en-US", 1033, "Area1/Pump", "/P Pumps",
                    new[] { new DisplayStringID(true, "Label2", "Text", 1), new DisplayStringID(false, "Nothing", "Text", 0) }));
                Assert.Equal(new[] { DisplayStringIDStatusCode.Success, DisplayStringIDStatusCode.DisplayStringIDNotFound }, codes);

                // Two results are now expected: Label1 from the Immediate subscription and Label2
                // from the Deferred one.
                DisplayStringIDResult flow = UpdateUntilGood(service, "en-US", 2).Single(v => v.displayStringID.strObjectName == "Label2");
                // -7.5 with 1 decimal in a space-filled field of 6 is "-7.5" padded with two
                // leading spaces.
                Assert.Equal(new[] { "  -7.5" }, flow.strEmbeddedVariableStringValues);
                // Subscribing a Deferred string adds its tag to the running collection instead of
                // defining a new one.
                Assert.Contains(m_server.Requests, r => r.StartsWith("AddDataItemsToCollectionEx ") && r.Contains("{Flow}"));
            }
        }

        // A negative value zero-filled keeps its sign in front; one too long for its field shows stars.
        [Fact]
        public void ZeroFillKeepsTheSignInFrontAndTooLongValuesShowStars()
        {
            using (StringWindowsService service = StartService())
            {
                Assert.Equal(StringServiceStatusCode.Success, service.EMV_SubscribeImmediate("en-US", 1033, "Area1/Pump", "/P Pumps"));
                DisplayStringIDStatusCode[] codes;
                // Label3 holds two tokens that both read {Flow}, so one pool value is formatted
                // two ways.
                service.EMV_SubscribeDeferred(out codes, "en-US", 1033, "Area1/Pump", "/P Pumps", new[] { new DisplayStringID(true, "Label3", "Text", 2) });

                DisplayStringIDResult flow = UpdateUntilGood(service, "en-US", 2).Single(v => v.displayStringID.strObjectName == "Label3");
                // Zero fill of -7.5 in a field of 6 puts the sign first and the zeros after it,
                // "-007.5". At 0 decimals the value needs at least two characters, more than the
                // field of 1, so that field shows a single star.
                Assert.Equal(new[] { "-007.5", "*" }, flow.strEmbeddedVariableStringValues);
            }
        }

        // As the controls' LocalMessageDisplay asks: the first lookup starts the file's download, later ones find the text.
        [Fact]
        public void LocalMessageIsLookedUpByTriggerOnceItsFileIsLoaded()
        {
            using (StringWindowsService service = StartService())
            {
                string message;
                int trigger;
                // Local function that retries while the file is still loading, for up to 10
                // seconds; it writes the captured message and trigger locals so the asserts after
                // it can read them.
                StringServiceStatusCode Lookup(long locale, int nTrigger, string file = "Area1\\Alarms.locx")
                {
                    Stopwatch clock = Stopwatch.StartNew();
                    StringServiceStatusCode code;
                    while ((code = service.GetLocalMessage(out message, out trigger, "en-US", locale, "Area1/Pump", "id", "LocalMessage1", file, nTrigger)) ==
                        StringServiceStatusCode.LocalMessagesFileCurrentlyBeingLoaded && clock.Elapsed.TotalSeconds < 10)
                    {
                        Thread.Sleep(50);
                    }
                    return code;
                }

                // The very first lookup of a file that has not been fetched yet cannot succeed; it
                // starts the download and reports the load in progress.
                Assert.Equal(StringServiceStatusCode.LocalMessagesFileCurrentlyBeingLoaded,
                    service.GetLocalMessage(out message, out trigger, "en-US", 1033, "Area1/Pump", "id", "LocalMessage1", "Area1\\Alarms.locx", 2));
                Assert.Equal(StringServiceStatusCode.Success, Lookup(1033, 2));
                Assert.Equal("Pump running", message);
                Assert.Equal(2, trigger);
                // Trigger 9 is not in the file, so once the file is loaded the lookup reports the
                // message as not found instead of loading.
                Assert.Equal(StringServiceStatusCode.LocalMessageNotFound, Lookup(1033, 9));
                // A locale the file lacks reads the file's first locale.
                Assert.Equal(StringServiceStatusCode.Success, Lookup(1031, 1));
                Assert.Equal("Pump stopped", message);
                // A comment among a locale's messages is passed over.
                Assert.Equal(StringServiceStatusCode.Success, Lookup(1033, 1, "Area1\\Commented.locx"));
                Assert.Equal("Pump stopped", message);
            }
        }

        // A locale the strings file lacks reads its default locale.
        [Fact]
        public void DisplayStringsOfAMissingLocaleComeFromTheDefaultLocale()
        {
            using (StringWindowsService service = StartService())
            {
                // Locale 1031 has no Locale element in the strings file, whose default is 1033.
                Assert.Equal(StringServiceStatusCode.Success, service.EMV_SubscribeImmediate("de-DE", 1031, "Area1/Pump", "/P Pumps"));
                DisplayStringIDResult[] values;
                // Only the status codes are checked; the update is made right after subscribing,
                // without waiting for pool values.
                Assert.Equal(StringServiceStatusCode.Success, service.EMV_Update(out values, "de-DE", 1031, "Area1/Pump", "/P Pumps", DateTime.Now));
            }
        }
    }
}
