using System.Windows.Controls;

namespace ObraTra.Client
{
    /// <summary>
    /// The main page (the window's content, Application.RootVisual). The start hands its
    /// DisplayArea, DisplayRoot, CtrlScale, InfoPanel and StatusBar to DisplayManager.
    /// </summary>
    public partial class MainPage : UserControl
    {
        public MainPage()
        {
            InitializeComponent();
        }
    }
}
