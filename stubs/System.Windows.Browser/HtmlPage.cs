// STAND-IN for Silverlight's System.Windows.Browser (the bridge to the hosting web page), which
// can't be had outside the browser plug-in. It holds only the members the project calls. The page
// is kept in memory: the start hands in the page address and the window's Alert, Navigate and Eval;
// the element tree (used by tracing) lives here and is shown nowhere.
using System.Collections.Generic;

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        private static HtmlDocument document = new HtmlDocument(null);
        private static HtmlWindow window = new HtmlWindow(null, null, null);
        private static HtmlElement plugin = new HtmlElement("object");

        public static HtmlDocument Document { get { return document; } }
        public static HtmlWindow Window { get { return window; } }
        public static HtmlElement Plugin { get { return plugin; } }

        /// <summary>
        /// Called by the start: the page address (http(s)://host/vdir/Page.aspx?query) and what the
        /// window's Alert, Navigate (a page load) and Eval (script) reach.
        /// </summary>
        public static void Initialize(Uri documentUri, Action<string> alert, Action<Uri> navigate, Func<string, object> eval)
        {
            document = new HtmlDocument(documentUri);
            window = new HtmlWindow(alert, navigate, eval);
            plugin = new HtmlElement("object");
        }
    }

    public class ScriptObject
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public virtual object GetProperty(string name)
        {
            object value;
            return properties.TryGetValue(name, out value) ? value : null;
        }

        public virtual void SetProperty(string name, object value)
        {
            properties[name] = value;
        }

        /// <summary>A function object; the stand-in has no script engine, so it has nothing to call.</summary>
        public virtual object InvokeSelf(params object[] args)
        {
            return null;
        }
    }

    public class HtmlElement : ScriptObject
    {
        private readonly List<HtmlElement> children = new List<HtmlElement>();

        public HtmlElement(string tagName)
        {
            TagName = tagName;
            SetProperty("innerHTML", string.Empty);
        }

        public string TagName { get; private set; }
        public string Id { get { return GetProperty("id") as string; } }
        public IList<HtmlElement> Children { get { return children; } }

        public void AppendChild(HtmlElement element)
        {
            children.Add(element);
        }

        internal HtmlElement Find(string id)
        {
            if (Id == id)
                return this;
            foreach (HtmlElement child in children)
            {
                HtmlElement found = child.Find(id);
                if (found != null)
                    return found;
            }
            return null;
        }
    }

    public class HtmlDocument : HtmlElement
    {
        private readonly HtmlElement body = new HtmlElement("body");

        internal HtmlDocument(Uri documentUri) : base("document")
        {
            DocumentUri = documentUri;
            AppendChild(body);
        }

        public Uri DocumentUri { get; private set; }
        public HtmlElement Body { get { return body; } }

        /// <summary>The query of the page address, decoded, as the browser gives it.</summary>
        public IDictionary<string, string> QueryString
        {
            get
            {
                Dictionary<string, string> query = new Dictionary<string, string>();
                if (DocumentUri == null || DocumentUri.Query.Length < 2)
                    return query;
                foreach (string pair in DocumentUri.Query.Substring(1).Split('&'))
                {
                    if (pair.Length == 0)
                        continue;
                    int equals = pair.IndexOf('=');
                    string key = HttpUtility.UrlDecode(equals < 0 ? pair : pair.Substring(0, equals));
                    query[key] = equals < 0 ? string.Empty : HttpUtility.UrlDecode(pair.Substring(equals + 1));
                }
                return query;
            }
        }

        public HtmlElement GetElementById(string id)
        {
            return body.Find(id);
        }

        public HtmlElement CreateElement(string tagName)
        {
            return new HtmlElement(tagName);
        }
    }

    public class HtmlWindow : ScriptObject
    {
        private readonly Action<string> alert;
        private readonly Action<Uri> navigate;
        private readonly Func<string, object> eval;

        internal HtmlWindow(Action<string> alert, Action<Uri> navigate, Func<string, object> eval)
        {
            this.alert = alert;
            this.navigate = navigate;
            this.eval = eval;
        }

        public void Alert(string message)
        {
            if (alert != null)
                alert(message);
        }

        public void Navigate(Uri navigateToUri)
        {
            if (navigate != null)
                navigate(navigateToUri);
        }

        public object Eval(string code)
        {
            return eval != null ? eval(code) : null;
        }
    }

    public static class HttpUtility
    {
        public static string UrlEncode(string s)
        {
            return System.Net.WebUtility.UrlEncode(s);
        }

        public static string UrlDecode(string s)
        {
            return System.Net.WebUtility.UrlDecode(s);
        }
    }
}
