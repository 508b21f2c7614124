// STAND-IN for the Silverlight plug-in host members of Application (Application.Host and
// Application.RootVisual), which WPF's Application lacks. They answer from WPF's main window and
// from the page address that the start handed to HtmlPage.
using System.Collections.Generic;
using System.Windows.Browser;

namespace System.Windows
{
    public static class SilverlightApplicationExtensions
    {
        private static readonly SilverlightHost host = new SilverlightHost();

        extension(Application application)
        {
            public SilverlightHost Host { get { return host; } }

            /// <summary>The main page: the content of the main window.</summary>
            public UIElement RootVisual
            {
                get { return application.MainWindow == null ? null : application.MainWindow.Content as UIElement; }
                set { application.MainWindow.Content = value; }
            }
        }
    }

    public class SilverlightHost
    {
        private readonly Content content = new Content();

        /// <summary>The address the client was loaded from: the page address.</summary>
        public Uri Source { get { return HtmlPage.Document.DocumentUri; } }

        /// <summary>The start-up parameters: the page address's query.</summary>
        public IDictionary<string, string> InitParams { get { return HtmlPage.Document.QueryString; } }

        public Content Content { get { return content; } }
    }

    /// <summary>The plug-in's area: here the main window's client area.</summary>
    public class Content
    {
        private Window attached;
        private EventHandler resized;
        private EventHandler fullScreenChanged;

        private Window MainWindow
        {
            get
            {
                Window window = Application.Current == null ? null : Application.Current.MainWindow;
                if (window != null && window != attached)
                {
                    attached = window;
                    window.SizeChanged += (s, e) => { if (resized != null) resized(this, EventArgs.Empty); };
                }
                return window;
            }
        }

        private FrameworkElement Area
        {
            get { return MainWindow == null ? null : MainWindow.Content as FrameworkElement; }
        }

        public double ActualWidth { get { return Area == null ? 0 : Area.ActualWidth; } }
        public double ActualHeight { get { return Area == null ? 0 : Area.ActualHeight; } }

        public bool IsFullScreen
        {
            get { return MainWindow != null && MainWindow.WindowStyle == WindowStyle.None && MainWindow.WindowState == WindowState.Maximized; }
            set
            {
                Window window = MainWindow;
                if (window == null || value == IsFullScreen)
                    return;
                window.WindowStyle = value ? WindowStyle.None : WindowStyle.SingleBorderWindow;
                window.WindowState = value ? WindowState.Maximized : WindowState.Normal;
                if (fullScreenChanged != null)
                    fullScreenChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler Resized
        {
            add { Window window = MainWindow; resized += value; }
            remove { resized -= value; }
        }

        public event EventHandler FullScreenChanged
        {
            add { fullScreenChanged += value; }
            remove { fullScreenChanged -= value; }
        }
    }
}
