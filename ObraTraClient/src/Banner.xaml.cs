using System.Windows;
using System.Windows.Controls;
using ObraTra.Client.Framework;

namespace ObraTra.Client
{
    /// <summary>
    /// The page's banner (_vpBanner): LicenseUpdateManager tells it whether the licence is in its
    /// grace period, and DisplayManager takes its height from the display area.
    /// </summary>
    public partial class Banner : UserControl, IGracePeriod
    {
        public Banner()
        {
            InitializeComponent();
        }

        public void SetGracePeriod(bool isGracePeriod)
        {
            _graceText.Text = isGracePeriod ? "The license is in its grace period." : string.Empty;
            _graceText.Visibility = isGracePeriod ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
