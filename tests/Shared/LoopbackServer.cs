using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace ObraTra.Tests
{
    /// <summary>
    /// A small HTTP server on 127.0.0.1 that stands in for the program's server: the answer function
    /// gets the SOAP action (null for a GET), the unescaped path and the request body, and gives a
    /// status and a body (null body: 404). Every request is kept in Requests. Dispose stops it.
    /// </summary>
    public sealed class LoopbackServer : IDisposable
    {
        private readonly HttpListener m_listener;
        public readonly string Url;
        public readonly ConcurrentQueue<string> Requests = new ConcurrentQueue<string>();

        public LoopbackServer(Func<string, string, string, (int, string)> answer)
        {
            // A free port found by one server may be taken by a server of a test running beside it
            // before it listens; it then tries another.
            while (true)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                Url = "http://127.0.0.1:" + port + "/";
                m_listener = new HttpListener();
                m_listener.Prefixes.Add(Url);
                try { m_listener.Start(); break; }
                catch (HttpListenerException) { m_listener.Close(); }
            }
            Task.Run(async () =>
            {
                while (m_listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = await m_listener.GetContextAsync(); }
                    catch (Exception) { return; }
                    string action = context.Request.Headers["SOAPAction"];
                    action = action == null ? null : action.Trim('"').Substring(action.Trim('"').LastIndexOf('/') + 1);
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    string path = context.Request.Url.LocalPath;
                    Requests.Enqueue((action ?? "GET") + " " + path + " " + body);
                    (int status, string reply) = answer(action, path, body);
                    byte[] bytes = Encoding.UTF8.GetBytes(reply ?? "");
                    context.Response.StatusCode = reply == null ? 404 : status;
                    context.Response.ContentType = action == null ? "text/plain" : "text/xml; charset=utf-8";
                    context.Response.ContentLength64 = bytes.Length;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            });
        }

        /// <summary>A SOAP 1.1 envelope around the body's content.</summary>
        public static string Soap(string content)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" " +
                "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><soap:Body>" +
                content + "</soap:Body></soap:Envelope>";
        }

        public void Dispose()
        {
            m_listener.Stop();
            m_listener.Close();
        }
    }
}
