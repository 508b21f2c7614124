/*
 * A user control that shows one status panel at a time: a general error, a missing display, an
 * expired session, a licence problem or a forbidden display. Each Show method collapses the other
 * panels and fills the visible one from Resource strings or from its arguments. Once loaded, it
 * points the banner image at a URL built from the host and the virtual directory, and fills the
 * bottom text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using ObraTra.Client.Util;
using System.Globalization;
using ObraTra.Client.API;
using System.ServiceModel.Channels;
using System.Windows.Media.Imaging;
using System.ComponentModel;
using ObraTra.Client.Toolkit;

namespace ObraTra.Client.Framework
{
    public partial class InfoPanel : UserControl
    {
        /// <summary>
        /// The getter returns the current error text. The setter shows the error panel and leaves
        /// the caption as it is; only the not-found and session panels are collapsed here.
        /// </summary>
        public String Message
        {
            get
            {
                return _errorText.Text;
            }
            set
            {
                _errorText.Text = value;
                _ramlNotFoundPanel.Visibility = Visibility.Collapsed;
                _sessionHasExpiredPanel.Visibility = Visibility.Collapsed;
                _errorPanel.Visibility = Visibility.Visible;
            }
        }

        public void ShowCookiesAreDisabled()
        {
            _ramlNotFoundPanel.Visibility = Visibility.Collapsed;
            _licensePanel.Visibility = Visibility.Collapsed;
            _sessionHasExpiredPanel.Visibility = Visibility.Collapsed;
            _forbiddenPanel.Visibility = Visibility.Collapsed;
            _errorPanel.Visibility = Visibility.Visible;

            _errorCaption.Text = Resource.CookiesAreDisabledHeading;
            _errorText.Text = Resource.CookiesAreDisabled;
        }
        public void ShowSessionHasExpired()
        {
            _errorPanel.Visibility = Visibility.Collapsed;
            _ramlNotFoundPanel.Visibility = Visibility.Collapsed;
            _licensePanel.Visibility = Visibility.Collapsed;
            _forbiddenPanel.Visibility = Visibility.Collapsed;
            _sessionHasExpiredPanel.Visibility = Visibility.Visible;

            _sessionHasExpiredHeadingText.Text = Resource.SessionHasExpiredHeading;
            _sessionHasExpiredText.Text = Resource.SessionHasExpired;
        }
        public void ShowNoLicense(bool licenseAllInUse)
        {
            _errorPanel.Visibility = Visibility.Collapsed;
            _ramlNotFoundPanel.Visibility = Visibility.Collapsed;
            _sessionHasExpiredPanel.Visibility = Visibility.Collapsed;
            _forbiddenPanel.Visibility = Visibility.Collapsed;
            _licensePanel.Visibility = Visibility.Visible;

            if (licenseAllInUse)
            {
                _noLicenseHeadingText.Text = Resource.LicenseAllInUseHeading;
                _noLicenseText.Text = Resource.LicenseAllInUse;
            }
            else
            {
                _noLicenseHeadingText.Text = Resource.UnableToGetLicenseHeading;
                _noLicenseText.Text = Resource.UnableToGetLicense;
            }
        }
        /// <summary>
        /// The not-found panel has two help parts, one for panel-view mode and one for server mode,
        /// and only the matching part is made visible.
        /// </summary>
        public void ShowNotFound(String areaName, String ramlName)
        {
            _errorPanel.Visibility = Visibility.Collapsed;
            _sessionHasExpiredPanel.Visibility = Visibility.Collapsed;
            _licensePanel.Visibility = Visibility.Collapsed;
            _forbiddenPanel.Visibility = Visibility.Collapsed;
            _ramlNotFoundPanel.Visibility = Visibility.Visible;

            //_se = Server Edition, _me = monitor mode
            Visibility serverEditionVisibil;
            Visibility monitorModeVisibil;
            string displayName;
            if (DisplayManager.Current.IsObraTraServerAPanelView)
            {
                monitorModeVisibil = Visibility.Visible;
                serverEditionVisibil = Visibility.Collapsed;

                // In panel-view mode only the display name is shown, in quotes; "Pump%201" becomes
                // 'Pump 1'.
                displayName = string.Format(CultureInfo.InvariantCulture, "'{0}'", ramlName.Replace("%20"," "));
            }
            else
            {
                monitorModeVisibil = Visibility.Collapsed;
                serverEditionVisibil = Visibility.Visible;

                // Otherwise the area is included as a path: area "Plant%20A" and display
                // "Pump%201" give "/Plant A/Pump 1". Only "%20" is decoded, and a null name makes
                // Replace throw.
                displayName = string.Format(CultureInfo.InvariantCulture, "/{0}/{1}", areaName.Replace("%20", " "), ramlName.Replace("%20", " "));
            }
            
            _ramlNotFoundName.Text = string.Format(CultureInfo.InvariantCulture, "The display named {0} cannot be found.", displayName);
            
            _ramlNotFoundSE.Visibility = serverEditionVisibil;
            _ramlNotFoundME.Visibility = monitorModeVisibil;
        }

        /// <summary>
        /// Shares the generic error panel, using the application-not-running text and heading.
        /// </summary>
        public void ShowApplicationNotFound()
        {
            ShowErrorMessage(Resource.ApplicationNotRunning, Resource.ApplicationNotRunningHeader);
        }

        public void ShowErrorMessage(string message, string caption)
        {
            _errorText.Text = message;
            _errorCaption.Text = caption;
            _ramlNotFoundPanel.Visibility = Visibility.Collapsed;
            _sessionHasExpiredPanel.Visibility = Visibility.Collapsed;
            _licensePanel.Visibility = Visibility.Collapsed;
            _forbiddenPanel.Visibility = Visibility.Collapsed;
            _errorPanel.Visibility = Visibility.Visible;
        }

        public void ShowForbidden(String display, String area)
        {
            _errorPanel.Visibility = Visibility.Collapsed;
            _ramlNotFoundPanel.Visibility = Visibility.Collapsed;
            _licensePanel.Visibility = Visibility.Collapsed;
            _forbiddenPanel.Visibility = Visibility.Visible;
            _sessionHasExpiredPanel.Visibility = Visibility.Collapsed;

            // The parameters arrive as (display, area) but are passed to the format string as
            // {0}=area and {1}=display.
            _forbiddenText.Text = string.Format(Resource.DisplayForbidden, area, display);
        }

        /// <summary>
        /// Loaded is only hooked up outside the designer, so the host and virtual-directory lookups
        /// in OnLoaded never run at design time.
        /// </summary>
        public InfoPanel()
        {
            // Required to initialize variables
            InitializeComponent();

            // only hook up loading when we aren't in the designer
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                Loaded += new RoutedEventHandler(OnLoaded);
            }
        }
        private void OnLoaded(object sender, System.EventArgs ea)
        {

            string virtualDirectory = FrameworkUtils.GetVirtualDirectory();
            string host = FrameworkUtils.GetHost();

            string bannerEndPoint;
            if (!String.IsNullOrEmpty(virtualDirectory))
            {
                // The directory is trimmed only when its single slash is the last character, so
                // "app/" becomes "app" and the URL does not contain a double slash.
                if (virtualDirectory.IndexOf("/", StringComparison.Ordinal) == virtualDirectory.Length - 1)
                {
                    virtualDirectory = virtualDirectory.Split(new[] { '/' })[0];
                }
                bannerEndPoint = string.Format(CultureInfo.InvariantCulture,
                                        "{0}/{1}/Images/ObraTra_topbanner.png",
                                        host,
                                        virtualDirectory);
            }
            else
            {
                bannerEndPoint = string.Format(CultureInfo.InvariantCulture, "{0}/Images/ObraTra_topbanner.png", host);
            }
            // UriKind.Absolute makes the Uri constructor throw if the host part does not form an
            // absolute URI.
            _bannerImage.Source = new BitmapImage(new Uri(bannerEndPoint, UriKind.Absolute));
            string vpapp;
            vpapp = Resource.ObraTraTxt;
            _TbBottom.Text = vpapp;
        }

        private Action<bool> m_function;

    }
}
