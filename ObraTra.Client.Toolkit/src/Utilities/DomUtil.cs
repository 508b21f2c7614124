using System;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Threading;

namespace ObraTra.Client.Toolkit.Utilities
{
    internal static class DomUtil
    {
        /// <summary>
        /// The function is wrapped in an array and read back by index "0" so Eval returns a
        /// callable ScriptObject.
        /// </summary>
        static ScriptObject JS_GetXY = (HtmlPage.Window.Eval(
            @"[
            function(el) {
                var x = 0, y = 0;
                p = el;
                while (p) {
                    x += p.offsetLeft;
                    y += p.offsetTop;
                    p = p.offsetParent;
                }
                return [x,y];
            }]") as ScriptObject).GetProperty("0") as ScriptObject;

        /// <summary>
        /// Copies the element's markup into a full-size absolute div behind the page, measures its
        /// first child, then removes the div; the larger of client and offset size is taken per
        /// axis.
        /// </summary>
        static ScriptObject JS_Measure = (HtmlPage.Window.Eval(
            @"[
            function(el) {
                var sizeEl = document.createElement('div')
                document.body.appendChild(sizeEl)
                sizeEl.style.position='absolute'
                sizeEl.style.zIndex=-20000
                sizeEl.style.left=0
                sizeEl.style.top=0
                sizeEl.style.width='100%'
                sizeEl.style.height='100%'
                sizeEl.innerHTML = el.innerHTML
                var size = [Math.max(sizeEl.firstChild.clientWidth, sizeEl.firstChild.offsetWidth), Math.max(sizeEl.firstChild.clientHeight, sizeEl.firstChild.offsetHeight)]
                document.body.removeChild(sizeEl)
                return size
            }]") as ScriptObject).GetProperty("0") as ScriptObject;

        /// <summary>
        /// Matches PARAM names lowercased, so callers must pass a lowercase name; returns an empty
        /// string when no PARAM matches.
        /// </summary>
        static ScriptObject JS_GetPluginParam = (HtmlPage.Window.Eval(
            @"[
            function(plugin, name) {
                for(var i=0; i<plugin.childNodes.length; ++i)
                    if(plugin.childNodes[i].tagName == 'PARAM' && plugin.childNodes[i].name.toLowerCase() == name)
                        return plugin.childNodes[i].value
                return ''
            }]") as ScriptObject).GetProperty("0") as ScriptObject;

        /// <summary>
        /// Size of the Silverlight control. With this method you get the size even if the control is not yet loaded.
        /// </summary>
        public static Size SilverlightSize
        {
            get
            {
                // Once the root visual is set its actual size is used; before that the plugin's
                // HTML client size is read.
                if (Application.Current.RootVisual is FrameworkElement)
                {
                    // if the control is already loaded, just get it's size
                    FrameworkElement element = Application.Current.RootVisual as FrameworkElement;
                    return new Size(element.ActualWidth, element.ActualHeight);
                }
                return GetSize(HtmlPage.Plugin);
            }
        }

        /// <summary>
        /// Location of the Silverlight control. With this method you get the location even if the control is not yet loaded.
        /// </summary>
        public static Point SilverlightLocation
        {
            get
            {
                return GetLocation(HtmlPage.Plugin);
            }
        }

        /// <summary>
        /// Size of an Html Element
        /// </summary>
        public static Size GetSize(HtmlElement element)
        {
            // clientWidth comes back as a script value and is parsed from its string form.
            double width = double.Parse((element.GetProperty("clientWidth")).ToString());
            double height = double.Parse((element.GetProperty("clientHeight")).ToString());

            return new Size(width, height);
        }

        /// <summary>
        /// Location of an Html Element
        /// </summary>
        public static Point GetLocation(HtmlElement element)
        {
            ScriptObject positionCollection = JS_GetXY.InvokeSelf(element) as ScriptObject;
            // The script returns an array [x, y]; index "0" is x and "1" is y.
            return new Point((double)positionCollection.GetProperty("0"), (double)positionCollection.GetProperty("1"));
        }

        /// <summary>
        /// Measures the <code>rendered HTML size</code> of a document element.
        /// </summary>
        public static Size Measure(HtmlElement el)
        {
            ScriptObject size = JS_Measure.InvokeSelf(el) as ScriptObject;
            return new Size((double)size.GetProperty("0"), (double)size.GetProperty("1"));
        }

        public static string GetPluginParam(string name)
        {
            // Lowercases the name to match the script's lowercased PARAM comparison.
            return (string)JS_GetPluginParam.InvokeSelf(HtmlPage.Plugin, name.ToLower());
        }

    }
}
