using System;
using System.Windows;
using System.Windows.Browser;
using ObraTra.Client.API;

namespace ObraTra.Client.Trend
{
    /// <summary>
    /// Defines a server
    /// </summary>
    public class Server
    {
        #region Data

        private Properties _properties = new Properties(true);
        private string _set = "Default";
        private string _name = "Default Trend Server";
        private string _address = "CurrentMachine";
        /// <summary>
        /// -1 marks the port as not set. Port and FullAddress then take the port of the hosting
        /// page.
        /// </summary>
        private int m_port = -1;
        private string _virtualDirectory = "Historian\\";
        private bool _supportXPATHInVirtualPath;
        private ServerStyle _style;

        #endregion

        /// <summary>
        /// Gets or sets the user or UI defined properties of the server, which are a collection of key/value pairs
        /// </summary>
        public Properties Properties
        {
            get { return _properties; }
            set { _properties = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the server supports use of expressions in the virtual path.  This is a feature
        /// corresponding to a performance enhancement.
        /// </summary>
        public bool SupportXPATHInVirtualPath
        {
            get
            {
                // The ObraTraServerAPI style always reports false, whatever value was stored.
                if (_style == ServerStyle.ObraTraServerAPI)
                {
                    return false;
                }

                return _supportXPATHInVirtualPath;
            }

            set { _supportXPATHInVirtualPath = value; }
        }

        /// <summary>
        /// Gets or sets the set.  A set can be 'Default', assumed for all begin with 'vpgroup' or...?
        /// Actually a server set is more akin to a virtual server set, i.e. a way to logically
        /// group servers.  So if you define multiple vpgroups it is irrelevant to the set, it is
        /// a mechanism to define exactly which set any given server is a part of.  
        /// To be clear:
        /// 
        /// Put all testing servers in a set 'Test'
        /// and all test specific servers in a
        /// set 'Testing'
        /// </summary>
        public string Set
        {
            get { return _set; }
            set
            {
                _set = value;
            }
        }

        /// <summary>
        /// Gets or sets the style of the server used (changes how the data gets pulled from the server)
        /// </summary>
        public ServerStyle Style
        {
            get { return _style; }
            set { _style = value; }
        }

        /// <summary>
        /// Gets or sets the name/title of this server
        /// </summary>
        public string Title
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets or sets the address of the server
        /// </summary>
        public string Address
        {
            get
            {
                return _address;
            }
            set
            {
                _address = value;
            }
        }

        /// <summary>
        /// Gets or sets the port of the server
        /// </summary>
        public int Port
        {
            get
            {
                // The first read replaces -1 with the host page's port and caches it, so a later
                // host change is not seen.
                if (m_port == -1)
                {
                    m_port = Application.Current.Host.Source.Port;
                }
                return m_port;
            }
            set { m_port = value; }
        }

        /// <summary>
        /// Gets or sets the virtual directory of the server (for example Historian)
        /// </summary>
        public string VirtualDirectory
        {
            get { return _virtualDirectory; }
            set { _virtualDirectory = value; }
        }

        /// <summary>
        /// Gets the full address of the server, which might not match the given address
        /// if the server actually points to the current machine
        /// </summary>
        public string FullAddress
        {
            get
            {
                // The "CurrentMachine" placeholder is overwritten with the host's DNS name. After
                // the first read, Address returns the real host. "CurrentMachineAndPort" also
                // takes the host's port.
                if (_address.Contains("CurrentMachine"))
                {
                    if (_address.Contains("CurrentMachineAndPort"))
                    {
                        m_port = Application.Current.Host.Source.Port;
                    }
                    _address = Application.Current.Host.Source.DnsSafeHost;
                }

                // Any port of zero or below falls back to the host page's port.
                if (m_port <= 0) m_port = Application.Current.Host.Source.Port;
                // For example, host "h", port 80 and the default directory give "h:80/Historian\".
                return _address + ":" + m_port + "/" + _virtualDirectory;
            }
        }
    }
}
