/*
 * Lets the user pick a command name and a tag, then joins them into one command line. Browse must
 * be called first: it builds a SOAP client for the string service from the display manager's
 * server settings. The Loaded handler then passes that client to the tag browser and selects the
 * first command name. Choosing a tag fills the tag text box, OK or Cancel sets DialogResult, and
 * the caller reads CommandLine after the dialog closes.
 */
#pragma warning disable 1591

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using ObraTra.Client.Framework;
using System.Windows.Browser;
using System.ServiceModel;
using System.ServiceModel.Channels;
using ObraTra.Client.Framework.ObraTraStringService;
using ObraTra.Util;

namespace ObraTra.Client.Controls.Command
{
    public partial class CommandWizardDialog : ObraTra.Client.Toolkit.Controls.Window
    {
        string _commandLine = string.Empty;

        /// <summary>
        /// Equals the largest int value; it raises both of the binding's size limits as far as they
        /// go.
        /// </summary>
        public const int MAXIMUM_HTTP_BUFFER_SIZE = 2147483647;

        ObraTraStringServiceSoapClient m_cmdsvc = null;

        string m_currentCommandName;

        public CommandWizardDialog()
        {
            this.InitializeComponent();
            Loaded += new RoutedEventHandler(CommandWizardDialog_Loaded);
        }

        void CommandWizardDialog_Loaded(object sender, RoutedEventArgs e)
        {
            theWizard.SetCommandService(m_cmdsvc);
            theWizard.SetApplication("");

            this.cbCommandName.SelectionChanged += new SelectionChangedEventHandler(cbCommandName_SelectionChanged);
            this.theWizard.TagSelected += theWizard_TagSelected;

            // Set after the SelectionChanged subscription, so the handler also records the first
            // command name.
            this.cbCommandName.SelectedIndex = 0;
        }

        void cbCommandName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            m_currentCommandName = (this.cbCommandName.SelectedItem as string);
        }

        void theWizard_TagSelected(object sender, TagSelectedEventArgs e)
        {
            this.txtTagName.Text = e._tagitem.Name;
        }

        public void Browse(ObraTra.Client.Framework.DisplayManager dispMgr)
        {
            EndpointAddress addrStringSvc = new EndpointAddress(string.Format(System.Globalization.CultureInfo.InvariantCulture,
                                                               "{0}/{1}stringserver/service.asmx",
                                                               dispMgr.ObraTraServerComputersHostName, dispMgr.ObraTraVirtualDirectoryName));

            // The hosting page's scheme, such as http or https, decides which binding the helper
            // returns.
            string scheme =  HtmlPage.Document.DocumentUri.GetComponents(UriComponents.Scheme, UriFormat.UriEscaped);

            BasicHttpBinding binding = ObraTraHelperClient.GetBasicHttpBinding(scheme);
            binding.MaxBufferSize = MAXIMUM_HTTP_BUFFER_SIZE;
            binding.MaxReceivedMessageSize = MAXIMUM_HTTP_BUFFER_SIZE;
            m_cmdsvc = new ObraTraStringServiceSoapClient(binding, addrStringSvc);
            // The page's cookies go with the request, as with the runtime's own string service client.
            m_cmdsvc.CookieContainer = ObraTraHelperClient.Cookies;
        }
    

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = MessageBoxResult.OK;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = MessageBoxResult.Cancel;
        }

        public string CommandLine
        {
            get
            {
                // Reads the command name from the combo box at call time instead of using the
                // SelectionChanged copy, then joins it to the tag text with one space: "Set" and
                // "Tag1" give "Set Tag1", and an empty tag leaves a trailing space.
                m_currentCommandName = cbCommandName.SelectionBoxItem as string;
                _commandLine = m_currentCommandName + " " + txtTagName.Text;
                return _commandLine;
            }
        }

    }
}

#pragma warning restore 1591
