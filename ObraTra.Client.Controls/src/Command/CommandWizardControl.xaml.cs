/*
 * Shows a browsable tree of data folders and tags fetched from the string service, and raises
 * TagSelected when the user picks a tag. The host must call SetCommandService, and SetApplication
 * if it needs an application name, before the control loads. The Loaded handler subscribes to the
 * service's completion event and starts an asynchronous directory request. The XML reply is turned
 * into nested FolderItem and TagItem objects that become theTree's ItemsSource. The companion
 * types supply that item model, automatic expansion of the Root node, a bool-to-icon converter and
 * a template selector keyed on item type.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Xml.Linq;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using ObraTra.Client.Framework.ObraTraStringService;
using ObraTra.Client.Framework;


namespace ObraTra.Client.Controls.Command
{
    public partial class CommandWizardControl : UserControl
    {
        /// <summary>
        /// Holds the last parsed directory reply; it is replaced on each successful parse.
        /// </summary>
        XDocument m_xDoc = null;
        private ObraTraStringServiceSoapClient m_cmdsvc = null; 
        /// <summary>
        /// Application name sent with the directory request; it stays empty unless SetApplication
        /// runs before Loaded.
        /// </summary>
        string m_RNAApplication = "";

        public CommandWizardControl()
        {
            InitializeComponent();

            Loaded += new RoutedEventHandler(CommandWizardControl_Loaded);
        }

        internal void SetCommandService(ObraTraStringServiceSoapClient cmdsvc)
        {
            m_cmdsvc = cmdsvc;
        }

        internal void SetApplication(string strRNAApplication)
        {
            m_RNAApplication = strRNAApplication;
        }

        private void CommandWizardControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Reading m_cmdsvc here throws if SetCommandService was not called first. Each Loaded
            // event adds this handler again and sends another request, so a control loaded twice
            // runs the completion handler twice per reply.
            m_cmdsvc.DataBrowseDirectoryUrlCompleted += new EventHandler<DataBrowseDirectoryUrlCompletedEventArgs>(m_cmdsvc_DataBrowseDirectoryUrlCompleted);
            m_cmdsvc.DataBrowseDirectoryUrlAsync(m_RNAApplication);
            theTree.SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(theTree_SelectedItemChanged);
        }

        public delegate void TagSelectedEventHandler(object sender, TagSelectedEventArgs e); 
        public event TagSelectedEventHandler TagSelected;
        private void theTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            object oselected = theTree.SelectedItem;

            // Selecting a folder does nothing; only a TagItem raises TagSelected.
            if( oselected is FolderItem )
            {

            } else if( oselected is TagItem )
            {
                FireTagSelected(oselected as TagItem);
            }
        }

        private void FireTagSelected(TagItem tagItem)
        {
            // With no subscribers, the selection is dropped.
            if (TagSelected != null)
            {
                TagSelected(this, new TagSelectedEventArgs(tagItem));
            }
        }

        void m_cmdsvc_DataBrowseDirectoryUrlCompleted(object sender, DataBrowseDirectoryUrlCompletedEventArgs e)
        {
            // The busy indicator is cleared before parsing, so it stops even when the reply cannot
            // be read or parsed.
            TBBusyIndicator.IsBusy = false;

            // Any exception from reading the result or parsing it is caught, and theTree keeps
            // whatever ItemsSource it already had.
            try
            {
                m_xDoc = XDocument.Parse(e.Result);
                theTree.ItemsSource = BuildBrowserTree(m_xDoc);
            }
            catch (Exception)
            {
            }
        }

        private ObservableCollection<object> BuildBrowserTree(XDocument doc)
        {
            ObservableCollection< object>  tree = new ObservableCollection<object>();
            try
            {
                // The reply's top element must be DirectoryEntry; otherwise Element returns null,
                // the Elements call throws, and the catch returns an empty tree.
                var dEntries = from el in doc.Element("DirectoryEntry").Elements()
                               select el;

                foreach( XElement ch in dEntries )
                {
                    // Only children whose class attribute equals this fixed identifier start a
                    // tree, and each match adds its own folder named Root, so several matches give
                    // several Root nodes. TagBrowserTreeControl looks for the name Root when it
                    // expands nodes automatically.
                    if( (string)ch.Attribute("class")  == "{561FD148-CB64-4A04-B1A3-44839F808CEB}" )
                    {
                        FolderItem rootFolder = new FolderItem();
                        rootFolder.Name = "Root";
                        tree.Add( rootFolder );
                        EnumerateFromThisRoot( ch, rootFolder );
                    }
                }
            }
                catch (Exception)
            {
            }

            // If an exception occurs midway, the roots added so far are still returned.
            return tree;
        }

        /// <summary>
        /// Recurses depth first: DataBranch elements become folders whose children are enumerated
        /// in turn, and DataItem elements become TagItem leaves carrying the name and URL
        /// attributes. Any other element is skipped along with everything beneath it. A missing
        /// attribute gives null through the string cast.
        /// </summary>
        private static void EnumerateFromThisRoot(XElement ch, FolderItem thisroot)
        {
            var children = from el in ch.Elements()
                           select el;

            foreach (XElement element in children)
            {
                if ((string)element.Attribute("class") == "DataBranch")
                {
                    FolderItem branchFolder = new FolderItem();
                    branchFolder.Name = (string)element.Attribute("name");
                    thisroot.Items.Add(branchFolder);
                    EnumerateFromThisRoot(element, branchFolder);
                }
                else if ((string)element.Attribute("class") == "DataItem")
                {
                    TagItem tag = new TagItem();
                    tag.Name = (string)element.Attribute("name");
                    tag.RNAUrl = (string)element.Attribute("URL");
                    thisroot.Items.Add(tag);
                }

            }
        }

    }

    /// <summary>
    /// Leaf node of the tree; only Value raises PropertyChanged, so later changes to Name or RNAUrl
    /// do not notify listeners.
    /// </summary>
    public class TagItem : INotifyPropertyChanged
    {
        public string Name { get; set; }
        public string RNAUrl { get; set; }
        private string _value;
        public event PropertyChangedEventHandler PropertyChanged;

        public string Value
        {
            get { return _value; }
            set
            {
                // Notifies on every assignment, even when the new value equals the old one.
                _value = value;
                NotifyPropertyChanged("Value");
            }
        }

        public void NotifyPropertyChanged(string propertyName)
        {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
        }

        /// <summary>
        /// Always false for tags, the counterpart of FolderItem.IsFolder.
        /// </summary>
        public bool IsFolder 
        {
                get
            {
                return false;
            }
        }

        public string Q { get; set; }

    }

    public class FolderItem 
    {
        public FolderItem()
        {
            // Items mixes FolderItem and TagItem children, hence the object element type.
            Items = new ObservableCollection<object>();
        }

    public bool IsFolder 
    {
            get
        {
            return true;
        }
    }
        public string Name { get; set; }

        public ObservableCollection<object> Items { get;  set; }

    }

    public class TagBrowserTreeControl : TreeView
    {
        public TreeViewItem Root { get; set; }

        protected override void PrepareContainerForItemOverride(
            DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);

            // Any FolderItem named Root matches, including a DataBranch named Root, and the last
            // container prepared is the one kept in Root.
            if (item is FolderItem && ((FolderItem)item).Name == "Root")
            {
                Root = (TreeViewItem)element;

                Root.IsExpanded = true;
            }
        }
    }

    public class FolderGroupOrTagConverter : IValueConverter
    {
        // WPF finds a resource of this assembly by its pack address.
        static readonly BitmapImage _tagitem = new BitmapImage(
             new Uri("pack://application:,,,/ObraTra.Client.Controls;component/Command/Icons/Tag.png", UriKind.Absolute));

        static readonly BitmapImage _folderitem = new BitmapImage(
            new Uri("pack://application:,,,/ObraTra.Client.Controls;component/Command/Icons/folder.png", UriKind.Absolute));

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Casts value to bool: true picks the folder image and false the tag image, and a
            // non-bool value throws InvalidCastException. Both images are static, so all converter
            // instances share them.
            return (bool)value ? _folderitem : _tagitem;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Conversion is one-way only.
            throw new NotSupportedException();
        }
    }


    public class C1DataTemplateSelector  
    {
        private ResourceDictionary m_res;

        public virtual DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The base returns no template; subclasses choose one from Resources.
            return null;
        }

        public ResourceDictionary Resources
        {
            get { return m_res; }
            set { m_res = value; }
        }
    }

    public class CustomTemplateSelector : C1DataTemplateSelector 
    {

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {

        // Resources must be set before selection, or the lookup throws NullReferenceException;
        // items of any other type get no template.
        if (item is FolderItem)
        {
            return Resources["TagFolderTemplate"] as DataTemplate;
        }
        else if (item is TagItem)
        {
            return Resources["TagItemTemplate"] as DataTemplate;
        }
        else
            return null;
        }
    }

}
