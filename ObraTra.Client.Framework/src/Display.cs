/*
 * Loads one screen definition from the server and turns it into live visual content inside the
 * client's main area, a popup or a dock. The constructor decodes the name, area and parameter
 * string, then reads the dock side and either a /T tag list or a /P parameter file from the
 * parameters. CheckDisplayType asks the server handler whether the display exists, what type it is
 * and whether the user may view and write it, then raises OnDisplayChecked; Download fetches the
 * compressed package, falls back to the plain file on 404 and raises OnDownloaded with the markup
 * and strings stored. InitializeDownloadedContent parses the markup and raises OnInitialized,
 * after which AddContent or AddDockContent wires tag subscribers and animations and places the
 * content. Scaling flows through CalcLayout into DisplayManager's shared scale transform, and
 * Dispose detaches the container and disposes its children.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Text;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media;
using System.Windows.Resources;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Windows;
using System.Windows.Markup;
using System.Net.NetworkInformation;
using System.Xml.Linq;
using System.Windows.Browser;
using System.ServiceModel;

using ObraTra.Client.API;
using ObraTra.Client.StringServer;
using ObraTra.Client.Util.LDWebService;
using ObraTra.Client.Util;
using ObraTra.Util;
using ObraTra.Client.Toolkit.Controls;

namespace ObraTra.Client.Framework
{
    /// <summary>
    /// Represents a runtime instantiation of a .RAML file.
    /// </summary>
    public class Display : IDisposable
    {
        /// <summary>
        /// Receives failures from the display check, download, markup parsing and settings lookup;
        /// each raise site first tests for a handler, so with none attached those errors are not
        /// reported through this event.
        /// </summary>
        public event DisplayExceptionEventHandler OnException;
        /// <summary>
        /// Raised inside DownloadCallback only after m_downloadedXaml and StringsContent have been
        /// set, so handlers can go straight on to InitializeDownloadedContent.
        /// </summary>
        public event DisplayInitializedEventHandler OnDownloaded; 
        /// <summary>
        /// Raised by CheckDisplayCompletedCallback only after DetermineDisplayProperties has run
        /// without throwing, so m_isMissing, m_isPopup and both authorization flags are already set
        /// when handlers run.
        /// </summary>
        public event DisplayInitializedEventHandler OnDisplayChecked;
        /// <summary>
        /// Raised by InitializeScreen only when the parsed markup contains a DisplaySettings object
        /// named DisplaySettingsForThisScreen; without it OnException is raised instead.
        /// </summary>
        public event DisplayInitializedEventHandler OnInitialized;

        /// <summary>
        /// Download always requests this extension first; a 404 on it makes DownloadCallback retry
        /// the same path with the plain extension.
        /// </summary>
        private const string g_strCompressedRamlExtension = "ramlz";
        /// <summary>
        /// Also the suffix of the markup entry that GetXamlContent looks up inside a compressed
        /// package, since it uses the literal ".xamle".
        /// </summary>
        private const string g_strPlainRamlExtension      = "xamle";
        /// <summary>
        /// Matches the literal ".strn" entry suffix that GetStringsContent reads from a compressed
        /// package; a plain markup file carries no strings.
        /// </summary>
        private const string g_strStringsFileExtension    = "strn";
        /// <summary>
        /// AddContent pulls a popup's top or left back to at most this many units short of the
        /// container's height or width, so some of the popup stays visible.
        /// </summary>
        private const double PopupMargin = 20;
        /// <summary>
        /// The leading space makes these match only a standalone option; ParseParameters prepends a
        /// space to the parameter string so an option at the very start still matches.
        /// </summary>
        private const string PARAMETER_T = " /T";
        private const string PARAMETER_P = " /P";
        /// <summary>
        /// Prefix of placeholders such as #1 that SubstituteParameters replaces with ParameterTable
        /// values.
        /// </summary>
        private const string PARAMETERSUBSTITUTION_CHAR = "#";
        /// <summary>
        /// Used with IgnorePatternWhitespace, so the text after each # is a regex comment. Without
        /// Multiline, ^ is the start of the text after /P. For " params.txt /X3" the bare branch
        /// yields "params.txt"; for " \"my file.txt\" /X3" the quoted branch yields "my file.txt".
        /// </summary>
        private static string RegexParameterFilePattern =
            @"
                (?:                 # 2 options, parameter file without quotes, within quotes

                    (?<=^[ \t]*)    #prefix is beginning of line, spaces\tabs
                    [^ "";\t\n\r]+  #filename is one or more chars of anything but space quote ;\t\n\r
                    (?=[\n\r]*)     #suffix anything but end of line
                |
                    (?<=^[ \t]*"")  #prefix is beginning of line, spaces\tabs followed by quote
                    [^""\n\r]+      #filename is one or more chars of anything but quotes or \n\r
                    (?=[\n\r]*)     #suffix anything but end of line
                )";
        /// <summary>
        /// Floor for width and height in Resize; HandleEx tests for exactly this value to tell that
        /// the main display has already been shrunk as far as it can go.
        /// </summary>
        public const double MinSize = .5d;

        /// <summary>
        /// Created once per display and exposed read-only through ParseParameterTagName; nothing in
        /// this class replaces the dictionary.
        /// </summary>
        private Dictionary<Int32, String> m_ParseParameterTagName =
                                  new Dictionary<Int32, String>();
        /// <summary>
        /// Both historical subscriber maps are keyed by name and exposed only through their
        /// read-only properties; this class does not fill them.
        /// </summary>
        private Dictionary<string, IHisTagValueUpdateSubscriber> m_FTHRealtimeConnections =
                                  new Dictionary<string, IHisTagValueUpdateSubscriber>();
        private Dictionary<string, IHisTagValueUpdateSubscriber> m_historicalConnections =
                                  new Dictionary<string, IHisTagValueUpdateSubscriber>();

        /// <summary>
        /// Filled by ParseTagParameters with keys starting at 1; stays null when no /T list was
        /// given, which SubstituteParameters treats as nothing to substitute.
        /// </summary>
        public Dictionary<Int32, String> ParameterTable { get; set; }
        public Dictionary<string, IHisTagValueUpdateSubscriber> FTHRealTimeConnections
        {
            get { return m_FTHRealtimeConnections; }
        }

        public Dictionary<string, IHisTagValueUpdateSubscriber> HistoricalConnections
        {
            get { return m_historicalConnections; }
        }

        public Dictionary<Int32, String> ParseParameterTagName
        {
            get { return m_ParseParameterTagName; }
        }

        /// <summary>
        /// Stores all of the LiveDataEx info of the current Display.
        /// </summary>
        public LiveDataEx PreviousLiveData { get; set; }
        /// <summary>
        /// Parent of this Display
        /// </summary>
        public Display ParentDisplay { get; set; }
        /// <summary>
        /// The visual parent panel of the downloaded content.
        /// </summary>
        public System.Windows.Controls.Panel VisualParent
        {
            // Set by AddContent or AddDockContent to the container they added to, and replaced by
            // AddDock with the new dock panel.
            get { return m_VisualParent; }
            set { m_VisualParent = value; }
        }

        // Dock 
        /// <summary>
        /// Get the docking info
        /// </summary>
        public Docking Docking { get; set; }
        /// <summary>
        /// whether there is same dock, replace the old one.
        /// </summary>
        public bool ReplaceIfAny { get; set; }        

        /// <summary>
        /// The container panel to display background color and to match
        /// the size between the mainDisplay Canvas and the 
        /// PopupDisplay control.
        /// </summary>
        public System.Windows.Controls.Panel ContainerPanel
        {
            // Null until AddContent or AddDockContent builds the canvas; Width, Height, Shrink,
            // Resize and FindObject all dereference it.
            get { return m_containerPanel; }
        }

        /// <summary>
        /// Returns the content downloaded by the display instance.
        /// </summary>
        public System.Windows.Controls.Panel DisplayRoot
        {
            // Null until InitializeDownloadedContent parses the markup successfully, except for
            // Blank displays, which get an empty white canvas.
            get { return m_downloadedContent; }
        }

        /// <summary>
        /// stores the last time this screen was displayed.
        /// </summary>
        public DateTime LastUpdated { get; set; }

        /// <summary>
        /// Starts as Available in the constructor; nothing else in this class changes it.
        /// </summary>
        public DisplayState State { get; set; }

        public bool Initialized
        {
            // True after InitializeScreen found the settings object, or straight away for a Blank
            // display that never downloads anything.
            get { return m_Initialized; }
        }

        /// <summary>
        /// Reads and writes take a lock on m_synchronizationObject, so the value can be shared
        /// between response callbacks and the UI thread.
        /// </summary>
        public EVDisplayState EVState
        {
            get
            {
                lock (m_synchronizationObject)
                {
                    return m_evState;
                }
            }
            set
            {
                lock (m_synchronizationObject)
                {
                    m_evState = value;
                }
            }
        }

        /// <summary>
        /// A new Guid string per instance, so two displays opened from the same name and area still
        /// get distinct ids.
        /// </summary>
        public string DisplayInstanceId
        {
            get { return m_displayInstanceId; }
        }

        /// <summary>
        /// Gets the area name of the Display
        /// </summary>
        /// <returns>Area name of the Display</returns>
        public string AreaName
        {
            get { return m_areaName; }
        }

        /// <summary>
        /// Gets the name of the Display.
        /// </summary>
        /// <returns>Name of the Display.</returns>
        public string DisplayName
        {
            get { return m_displayName; }
        }

        /// <summary>
        /// Gets the displayPath of the display.
        /// </summary>
        /// <returns>Display path of the display.</returns>
        public string DisplayPath
        {
            // Built lazily from area and name and then cached; if both are empty the result is
            // empty and the path is rebuilt on every read.
            get
            {
                //there is may be a chance that m_strDisplayPath already has a value.               
                if (string.IsNullOrEmpty(m_strDisplayPath))
                {
                    m_strDisplayPath = GetDisplayPath();
                }

                return m_strDisplayPath;
            }
        }

        public Dictionary<FrameworkElement, AnimateCoordinator> AnimateCoordinators
        {
            get { return m_animateCoordinators; }
        }

        public Dictionary<FrameworkElement, AnimateCoordinator> AnimateCoordinatorsNeedReplay { get; set; }

        public List<ElementTagMap> ElementTagMaps
        {
            get { return m_elementTagMaps; }
        }

        public DisplaySettings DisplaySettings
        {
            get { return m_displaySettings; }
            set { m_displaySettings = value; }
        }

        public Dictionary<string, ITagValueUpdateSubscriber> Connections
        {
            get { return m_connections; }
        }

        public Dictionary<string, ITagStatusSubscriber> TagStatusSubscribers
        {
            get { return m_tagStatusSubscribers; }
        }

        public string DisplayParameters
        {
            get { return m_displayParameters; }
        }

        public bool IsPopup
        {
            get { return m_isPopup; }
        }

        public bool IsMissing
        {
            get { return m_isMissing; }
        }

        /// <summary>
        /// False until DetermineDisplayProperties runs, because m_ViewAuthorized starts false.
        /// </summary>
        public bool IsViewAuthorized
        {
            get 
            {
              return m_ViewAuthorized;
            }
        }

        public bool IsWriteAuthorized
        {
            get
            {
               return m_WriteAuthorized;
            }
        }

        public bool IsBlank
        {
            get
            {
                return m_Blank;
            }
        }
        public string StringsContent
        {
            get { return m_strDownloadedStrings; }
            set { m_strDownloadedStrings = value; }
        }

        /// <summary>
        /// The private setter stores the value through "as SolidColorBrush", so any other kind of
        /// brush becomes null and the getter then returns null.
        /// </summary>
        public Brush Background
        {
            get { return m_background; }
            private set { m_background = value as SolidColorBrush; }
        }

        public bool LiveDataDisabled { get; set; }
        public bool IsRetryGetPropertiesTimeout { get; set; }
        public bool IsAllDataQualityGoodWithProperties { get; set; }
        public Int64 LastTryTick { get; set; }
        public Int64 StartTick { get; set; }

        public string ParameterFileName
        {
            get { return m_ParamFileName; }
        }

        /// <summary>
        /// Makes a placeholder that never downloads: marked blank and initialized, scaling enabled,
        /// display type 0, and a white canvas sized from the arguments with zero meaning the
        /// default. Blank(Docking.Left, 0, 300) gives a display named "blank_Left" that is 800 wide
        /// and 300 high. Resize ignores blank displays that are docked.
        /// </summary>
        public static Display Blank(Docking docking, double width, double height)
        {
            Display display = new Display("blank_" + docking.ToString(), "", "");
            display.m_Blank = true;
            display.Docking = docking;            
            display.DisplaySettings = new DisplaySettings();
            display.DisplaySettings.EnableScaling = true;
            display.DisplaySettings.DisplayType = 0;
            display.m_downloadedContent = new Canvas();
            display.m_downloadedContent.Background = new SolidColorBrush(Colors.White);
            display.m_downloadedContent.Height = 0 == height ? 600 : height;
            display.m_downloadedContent.Width = 0 == width ? 800 : width;
            display.m_Initialized = true;
            return display;
        }
        /// <summary>
        /// Each argument is URL-decoded and trimmed, and m_displayParameters must be set before
        /// ParseDockParameters and ParseParameters run because both read it. Blank passes empty
        /// strings for area and parameters.
        /// </summary>
        public Display(string ramlName, string areaName, string displayParameters)
        {
            m_displayName = HttpUtility.UrlDecode(ramlName).Trim();
            m_areaName = HttpUtility.UrlDecode(areaName).Trim();
            m_displayParameters = HttpUtility.UrlDecode(displayParameters).Trim();
            m_displayInstanceId = Guid.NewGuid().ToString();
            State = DisplayState.Available;
            EVState = EVDisplayState.NoEVInformationDefined;
            LastUpdated = new DateTime(0);
            ParseDockParameters();
            ParseParameters();
        }

        /// <summary>Reads the docking side from the /d parameter (T, L, R or B).
        /// </summary>
        private void ParseDockParameters()
        {
            // Only the first "/d" in the string counts, matched case-insensitively. For "/X10 /dL"
            // the character after it is 'L', giving Docking.Left; if the first "/d" is followed by
            // anything other than T, L, R or B, Docking becomes None even when a later "/d" would
            // have matched.
            if (!string.IsNullOrEmpty(m_displayParameters))
            {
                //find the dock parameter. /d{L/B/T/R}
                int pos = m_displayParameters.IndexOf("/d", StringComparison.OrdinalIgnoreCase);
                if (0 <= pos)
                {
                    pos += 2;
                    // Guards a parameter string that ends right after "/d", where indexing the
                    // next character would be out of range.
                    if (pos != m_displayParameters.Length)
                    {
                        switch (m_displayParameters[pos])
                        {
                            case 'T':
                            case 't':
                                this.Docking = Docking.Top;
                                return;
                            case 'L':
                            case 'l':
                                this.Docking = Docking.Left;
                                return;
                            case 'R':
                            case 'r':
                                this.Docking = Docking.Right;
                                return;
                            case 'b':
                            case 'B':
                                this.Docking = Docking.Bottom;
                                return;
                            default:
                                break;
                        }
                    }
                }
            }
            // Reached for empty parameters, no "/d" at all, or an unrecognized side letter.
            this.Docking = Docking.None;
        }

        /// <summary>
        /// Joins area and name with exactly one slash: "Plant" and "Pump" give "Plant/Pump",
        /// "Plant/" stays "Plant/Pump", and an empty area gives just "Pump".
        /// </summary>
        private string GetDisplayPath()
        {
            StringBuilder strPath = new StringBuilder(m_areaName);
            if (strPath.Length > 0 && strPath[strPath.Length - 1] != '/')
            {
                strPath.Append('/');
            }

            strPath.Append(m_displayName);

            return strPath.ToString();
        }

        /// <summary>
        /// BaseURL is concatenated as it stands. Area "/Plant" gives "Raml/Plant/Pump.ramlz", area
        /// "/" gives "Raml/Pump.ramlz", area "Plant" gives "Raml/Plant/Pump.ramlz", and an empty
        /// area gives "Raml/Pump.ramlz", so a slash is added after the area only when it has
        /// content.
        /// </summary>
        private string GetFullRamlPath(string extension)
        {
            string strRamlPath = DisplayManager.BaseURL;
            if (m_areaName.StartsWith(@"/", StringComparison.Ordinal))
            {
                strRamlPath += @"Raml" + m_areaName + (m_areaName.Length > 1 ? @"/" : string.Empty);
            }
            else
            {
                strRamlPath += @"Raml/" + m_areaName + (m_areaName.Length > 0 ? @"/" : string.Empty);
            }
               
            strRamlPath += m_displayName + "." + extension;

            return strRamlPath;
        }

        /// <summary>
        /// Walks up the Parent chain and returns the name of the highest ancestor below an element
        /// named "TopGroup". If the element's own parent is TopGroup its own name is returned; if
        /// no TopGroup exists, the topmost ancestor's name is returned.
        /// </summary>
        private string GetRootParent(FrameworkElement fwElem)
        {
            string strRootParent = fwElem.Name;

            while (fwElem.Parent != null)
            {
                fwElem = fwElem.Parent as FrameworkElement;

                if (string.CompareOrdinal(fwElem.Name, "TopGroup") != 0)
                {
                    strRootParent = fwElem.Name;
                }
                else
                {
                    break;
                }            
            }

            return strRootParent;
        }

        /// <summary>
        /// Depth-first over the visual tree: a child panel is scanned before the child itself is
        /// handled. Every element gets the display's field and focus colors, and is registered by
        /// Name as a tag subscriber, a status subscriber, or through its suffix-named resources,
        /// which also feed the animation coordinators and m_elementTagMaps. AddContent and
        /// AddDockContent call it after RamlResourceManager.Initialize and before the content is
        /// placed.
        /// </summary>
        private void InitializeConnectionsAndAnimations(Panel panel)
        {
            DisplaySettings displaySettings = this.DisplaySettings;
            for (int i = 0; i < panel.Children.Count; i++)
            {
                string strRootParent = string.Empty;
                FrameworkElement absParentElem = panel.Children[i] as FrameworkElement;

                if (absParentElem != null)
                {
                    Panel childPanel = absParentElem as Panel;
                    if (childPanel != null)
                    {
                        InitializeConnectionsAndAnimations(childPanel);
                    }

                    //Only input field objects have FieldColors. We set the display colors
                    //(specified in the Colors tab of the current DisplaySetings) so so that designers
                    //can specify on a page by page basis which display colors to use.
                    IBehaviorInputFieldColors fieldColorObject = absParentElem as IBehaviorInputFieldColors;
                    // A new brush is created for every input field and every color, so no two
                    // elements share a brush instance.
                    if (fieldColorObject != null)
                    {
                        fieldColorObject.NotSelectedTextColor = new SolidColorBrush(FrameworkUtils.ConvertColorFromString(displaySettings.FieldNotSelectedTextColor));
                        fieldColorObject.NotSelectedFillColor = new SolidColorBrush(FrameworkUtils.ConvertColorFromString(displaySettings.FieldNotSelectedFillColor));
                        fieldColorObject.InErrorNotSelectedTextColor = new SolidColorBrush(FrameworkUtils.ConvertColorFromString(displaySettings.FieldInErrorNotSelectedTextColor));
                        fieldColorObject.InErrorNotSelectedFillColor = new SolidColorBrush(FrameworkUtils.ConvertColorFromString(displaySettings.FieldInErrorNotSelectedFillColor));
                        fieldColorObject.InErrorSelectedTextColor = new SolidColorBrush(FrameworkUtils.ConvertColorFromString(displaySettings.FieldInErrorSelectedTextColor));
                        fieldColorObject.InErrorSelectedFillColor = new SolidColorBrush(FrameworkUtils.ConvertColorFromString(displaySettings.FieldInErrorSelectedFillColor));
                        fieldColorObject.SelectedTextColor = new SolidColorBrush(FrameworkUtils.ConvertColorFromString(displaySettings.FieldSelectedTextColor));
                        fieldColorObject.SelectedFillColor = new SolidColorBrush(FrameworkUtils.ConvertColorFromString(displaySettings.FieldSelectedFillColor));
                    }

                    IBehaviorInteractiveObject interactiveObject = absParentElem as IBehaviorInteractiveObject;
                    if (interactiveObject != null)
                    {
                        interactiveObject.DisableFocusHighlight = displaySettings.DisableFocusHighlight;
                        interactiveObject.FocusHighlightColor = new SolidColorBrush(FrameworkUtils.ConvertColorFromString(displaySettings.FocusHighlightColor));
                        interactiveObject.HighlightWhenCursorPassesOver = displaySettings.HighlightWhenCursorPassesOver;
                        interactiveObject.InteractiveHighlightColor = new SolidColorBrush(FrameworkUtils.ConvertColorFromString(displaySettings.InteractiveHighlightColor));
                    }

                    // Initial Event Connection table.

                    ITagValueUpdateSubscriber subscriber = absParentElem as ITagValueUpdateSubscriber;
                    if (subscriber != null)
                    {

                        // A second element with a Name already present is skipped silently here,
                        // unlike the resource connections below, which throw on duplicates.
                        // Elements whose IsRequireConnection is false are never registered.
                        if (!m_connections.ContainsKey(absParentElem.Name))
                        {
                            if (subscriber.IsRequireConnection)
                            {
                                m_connections.Add(absParentElem.Name, subscriber);

                                // These entries start with empty GroupName and ElementName; when
                                // this element sits inside a resource panel, the loop after the
                                // recursive call below fills both in with the owning element's
                                // values.
                                if (absParentElem is IRamlResourceItem)
                                {
                                    m_elementTagMaps.Add(new ElementTagMap { GroupName = string.Empty, ElementName = string.Empty, TagName = absParentElem.Name });
                                }
                            }
                        }
                    }

                    ITagStatusSubscriber subscriber2 = absParentElem as ITagStatusSubscriber;
                    if (subscriber2 != null)
                    {
                        if (!m_tagStatusSubscribers.ContainsKey(absParentElem.Name))
                        {
                            m_tagStatusSubscribers.Add(absParentElem.Name, subscriber2);
                        }
                        // Depends on DetermineDisplayProperties having run first; otherwise
                        // m_WriteAuthorized is still its initial false and every status subscriber
                        // becomes read-only.
                        subscriber2.ReadOnly = IsWriteAuthorized ? false : true;
                    }

                    // Runs for every element, not only subscribers, because it decides by the
                    // element's runtime type name.
                    AddAdditionalConnections(absParentElem);


                    AnimateCoordinator animateCoordinator = null;
                    // Resources are looked up by the element's Name plus each suffix, so an
                    // element named "Pump1" is searched for "Pump1_command", "Pump1_af" and the
                    // rest.
                    if (absParentElem.Resources != null)
                    {
                        strRootParent = GetRootParent(absParentElem);
                        //Since Button has the Brush in the template, which cannot get from resource, so here we have to 
                        // "Magic Strings".
                        string[] magicStrings = new string[] { "_command", "_at", "_ac", "_av", "_af", "_afMin", "_afMax", "_aw", "_awMin", "_awMax", "_ah", "_ahMin", "_ahMax", "_ahp", "_ahpMin", "_ahpMax", "_avp", "_avpMin", "_avpMax", "_ar", "_arMin", "_arMax" };
                        // Any resource that is not an IRamlResourceItem yields null through the
                        // "as" casts and is ignored, as is a resource that is neither a subscriber
                        // nor a panel.
                        foreach (string magicString in magicStrings)
                        {
                            IRamlResourceItem item = absParentElem.Resources[absParentElem.Name + magicString] as IRamlResourceItem;
                            ITagValueUpdateSubscriber subscriber1 = item as ITagValueUpdateSubscriber;
                            if (subscriber1 != null)
                            {
                                FrameworkElement element = item as FrameworkElement;
                                if (element != null && subscriber1.IsRequireConnection)
                                {
                                    try
                                    {
                                        // Dictionary.Add throws ArgumentException when the key
                                        // "name+suffix" is already registered, which is turned
                                        // into a DisplayException naming the element.
                                        m_connections.Add(absParentElem.Name + magicString, subscriber1);
                                    }
                                    catch (ArgumentException ae)
                                    {
                                        throw new DisplayException("Two identical objects exist in the same page. Name of the object: " + element.Name, m_displayName, m_areaName, ae);
                                    }
                                }

                                IAnimate anim = item as IAnimate;
                                if (anim != null)
                                {
                                    // One coordinator per element, created on its first animation
                                    // resource and registered in m_animateCoordinators keyed by
                                    // that element.
                                    if (animateCoordinator == null)
                                    {
                                        animateCoordinator = new AnimateCoordinator(absParentElem);

                                        m_animateCoordinators.Add(absParentElem, animateCoordinator);
                                    }

                                    animateCoordinator.AddAnimation(anim);

                                    // For element "Pump1" whose highest ancestor below TopGroup is
                                    // "Tank", suffix "_af" gives GroupName "Tank", ElementName
                                    // "Pump1" and TagName "Pump1_af".
                                    m_elementTagMaps.Add(new ElementTagMap()
                                    {
                                        GroupName = strRootParent,
                                        ElementName = absParentElem.Name,
                                        TagName = absParentElem.Name + magicString
                                    });
                                }
                            }

                            // A resource panel is scanned like any other panel; afterwards every
                            // map entry still lacking a GroupName, which includes entries created
                            // inside that panel, takes this element's root parent and name.
                            Panel resourcePanel = item as Panel;
                            if (resourcePanel != null)
                            {
                                InitializeConnectionsAndAnimations(resourcePanel);
                                foreach (ElementTagMap tagMap in m_elementTagMaps)
                                {
                                    if (string.IsNullOrEmpty(tagMap.GroupName))
                                    {
                                        tagMap.GroupName = strRootParent;
                                        tagMap.ElementName = absParentElem.Name;
                                    }
                                }
                            }
                        }
                    }

                    // Called once per element, after all suffixes have been collected, so the
                    // coordinator sees every animation of that element.
                    if (animateCoordinator != null)
                    {
                        animateCoordinator.InitializeAnimations();
                    }
                }
            }
        }

        /// <summary>
        /// Matches the runtime type name exactly and reads PolarityConnectionID and PolarityHandler
        /// through reflection. A null id adds nothing; a non-null id is added with Dictionary.Add,
        /// which throws ArgumentException if that id is already a connection key.
        /// </summary>
        private void AddAdditionalConnections(FrameworkElement element)
        {
            Type elemType = element.GetType();

            // Needed for NumericDisplayMe
            if (elemType.Name == "NumericDisplayME")
            {
                object connectionID = elemType.GetProperty("PolarityConnectionID").GetValue(element, null);
                if (null != connectionID)
                {
                    ITagValueUpdateSubscriber tagTracker = (ITagValueUpdateSubscriber)elemType.GetProperty("PolarityHandler").GetValue(element, null);

                    m_connections.Add((string)connectionID, tagTracker);
                }
            }
        }

        /// <summary>
        /// Capturing the mouse keeps move and release events arriving even when the pointer leaves
        /// the title bar. Positions are taken relative to the container's parent panel, the same
        /// reference used while moving.
        /// </summary>
        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs ea)
        {
            (sender as FrameworkElement).CaptureMouse();
            m_beginDragPosition = ea.GetPosition(m_containerPanel.Parent as Panel);

            m_isDragging = true;
        }

        /// <summary>
        /// Moves the popup by the change since the last event and then makes the new point the
        /// reference. From (100,50) to (110,45), Left grows by 10 and Top shrinks by 5.
        /// </summary>
        private void OnMouseMove(object sender, MouseEventArgs ea)
        {
            if (m_isDragging)
            {
                Point endDragPosition = ea.GetPosition(m_containerPanel.Parent as Panel);

                m_containerPanel.SetValue(Canvas.TopProperty, (double)m_containerPanel.GetValue(Canvas.TopProperty)
                    + endDragPosition.Y - m_beginDragPosition.Y);
                m_containerPanel.SetValue(Canvas.LeftProperty, (double)m_containerPanel.GetValue(Canvas.LeftProperty)
                    + endDragPosition.X - m_beginDragPosition.X);

                m_beginDragPosition = endDragPosition;
            }
        }

        /// <summary>
        /// Applies the last movement only while dragging, but clears the flag and releases capture
        /// in every case.
        /// </summary>
        private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs ea)
        {
            if (m_isDragging)
            {
                Panel parentPanel = m_containerPanel.Parent as Panel;
                Point endDragPosition = ea.GetPosition(parentPanel);

                m_containerPanel.SetValue(Canvas.TopProperty, (double)m_containerPanel.GetValue(Canvas.TopProperty) 
                    + endDragPosition.Y - m_beginDragPosition.Y);
                m_containerPanel.SetValue(Canvas.LeftProperty, (double)m_containerPanel.GetValue(Canvas.LeftProperty)
                    + endDragPosition.X - m_beginDragPosition.X);
            }

            m_isDragging = false;
            (sender as FrameworkElement).ReleaseMouseCapture();
        }


        /// <summary>
        /// Shares DisplayManager's cookie container with the other requests. Failures while
        /// creating or starting the request are wrapped in DownloadStartException with the display
        /// and area names; failures during the transfer arrive in DownloadCallback.
        /// </summary>
        protected void DownloadStart(string ramlPath)
        {
            try
            {
                HttpWebRequest request = WebRequest.Create(new Uri(ramlPath)) as HttpWebRequest;
                request.CookieContainer = DisplayManager.Cookies;
                // The body is read before the callback, as Silverlight's buffering did; .NET streams it.
                request.AllowReadStreamBuffering = true;
                request.BeginGetResponse(new AsyncCallback(DownloadCallback), request);
            }
            catch (Exception ex)
            {
                throw new DownloadStartException(m_displayName, m_areaName, ex);
            }
        }

        /// <summary>
        /// EndGetResponse throws WebException for error statuses; its Response carries the status.
        /// With no response at all the exception goes to OnException; a 404 triggers the plain-file
        /// fallback or RamlNotFoundException.
        /// </summary>
        protected void DownloadCallback(IAsyncResult asyncResult)
        {
            HttpWebRequest request = asyncResult.AsyncState as HttpWebRequest;
            HttpWebResponse response;
            try
            {
                response = request.EndGetResponse(asyncResult) as HttpWebResponse;
            }
            catch (WebException whe)
            {
                response = whe.Response as HttpWebResponse;

                // No response at all (e.g. the connection was refused) is reported as it is.
                if (null == response)
                {
                    if (OnException != null)
                    {
                        OnException(this, whe);
                    }
                    return;
                }

                if ((int)response.StatusCode == 404)
                {
                    response.Close();

                    // Only a failed compressed request falls back. When the plain request also
                    // returns 404 it reaches the else branch, so the caller sees
                    // RamlNotFoundException rather than a second retry.
                    if (request.RequestUri.ToString().EndsWith(".ramlz", StringComparison.Ordinal))
                    {
                        try
                        {
                            DownloadStart(GetFullRamlPath(g_strPlainRamlExtension));
                            return;
                        }
                        catch (DownloadStartException dse)
                        {
                            if (OnException != null)
                            {
                                OnException(this, dse);
                            }
                        }
                    }
                    else if (OnException != null)
                    {
                        OnException(this, new RamlNotFoundException(m_displayName, m_areaName));
                    }

                    return;
                }
            }
            
            // The response is read into memory once, as Silverlight did, so that both the screen
            // and the strings file can be read from it.
            MemoryStream responseContent = new MemoryStream();
            using (Stream responseStream = response.GetResponseStream())
            {
                responseStream.CopyTo(responseContent);
            }
            // Rewound so GetXamlContent reads from the start; GetResourceStream also resets the
            // position itself before opening the zip.
            responseContent.Position = 0;

            // Null means the markup was empty or missing and OnException has already been raised.
            string xamlContent = GetXamlContent(request, responseContent);
            if (xamlContent == null) return;

            m_downloadedXaml = xamlContent;
            // Must run after GetXamlContent. For a compressed package the zip was opened with
            // leaveOpen, so the buffer is still readable here; for a plain file GetXamlContent has
            // already disposed the buffer, and GetStringsContent does not touch it then.
            StringsContent   = GetStringsContent(request, responseContent);

            // Only execute this raml if there is an event handler
            // from the code behind
            if (OnDownloaded != null)
            {
                OnDownloaded(this);
            }

            // The response stays open until the OnDownloaded handlers return.
            response.Close();
        }

        /// <summary>
        /// Default path: one delayed retry if parsing fails, and InitializeScreen on success.
        /// </summary>
        public void InitializeDownloadedContent()
        {
            InitializeDownloadedContent(true, true /*initScreen*/);
        }

        /// <summary>
        /// Returns without parsing while DisplayManager's root is collapsed. A parse failure forces
        /// initScreen to false; with retry set, a dispatcher timer parses again. With retry false
        /// the failure is not reported here and GetRunningViewApplication is still called.
        /// </summary>
        public void InitializeDownloadedContent(bool retry,bool initScreen)
        {
            if (Visibility.Collapsed == DisplayManager.Current.DisplayRoot.Visibility) return;
            //defect, because we may call the downloadcontent twice for the widgettemplatedisplay
            //the thread info stored in the global dictionary will be cleared.            
            DisplayManager.Current.SetCurrentThreadDisplay(this);
            bool isfromException = false;
            try
            {
                // A root element that is not a Panel gives null, and reading its Background then
                // throws, which takes the same failure path as a parse error.
                m_downloadedContent = XamlReader.Parse(m_downloadedXaml) as Panel;
                Background = m_downloadedContent.Background;
            }
            catch (Exception)
            {
                isfromException = true;
                initScreen = false;
            }
			
            // Retry and success are exclusive: the running view application check below happens
            // only on the non-retry path, and the timer callback does not make it.
            if (isfromException && retry == true)
            {
                if (retryXamlLoadTimer == null)
                {
                    retryXamlLoadTimer = new DispatcherTimer();
                }
                // A one-millisecond interval defers the second parse to a later dispatcher turn
                // instead of repeating it immediately.
                retryXamlLoadTimer.Interval = TimeSpan.FromMilliseconds(1);
                retryXamlLoadTimer.Tick += new EventHandler(retryXamlLoadTimer_Callback);
                retryXamlLoadTimer.Start();
            }
            else
            {
                if (initScreen == true)
                {
                    //We should not re-initialize the InitScreen
                    InitializeScreen();
                }
                //defect fix, we should not check again for the obratra A20
                if (DisplayManager.Current.IsObraTraServerAPanelView == false)
                {
                    //Now we have loaded the XAML. We need to check if there is a running version of the VA app
                    DisplayManager.Current.GetRunningViewApplication(this);
                }
            }
        }

        /// <summary>
        /// Looks up the settings object by its fixed name. When found, the display counts as
        /// initialized, and m_isPopup is set from the settings' DisplayType, overriding the type
        /// reported by the server: anything other than InContainer counts as a popup.
        /// </summary>
        private void InitializeScreen()
        {
            m_displaySettings = m_downloadedContent.FindName("DisplaySettingsForThisScreen") as DisplaySettings;

            //The Default.ramlz login screen doesn't have a DisplaySettings object definition
            if (m_displaySettings == null)
            {
                //If not let the user know
                if (OnException != null)
                {
                    OnException(this, new DisplayException(String.Format(CultureInfo.InvariantCulture,"Cannot find DisplaySettings object in {0}. ", m_displayName), m_displayName, m_areaName));
                }
            }
            else
            {                
                m_Initialized = true;
                m_isPopup = !(null == m_displaySettings ? false : ((int)DisplayType.InContainer == m_displaySettings.DisplayType));

                if (OnInitialized != null)
                {
                    OnInitialized(this);
                }
            }
        }

        /// <summary>
        /// Created on the first retry and reused by later ones.
        /// </summary>
        DispatcherTimer retryXamlLoadTimer;
        /// <summary>
        /// Stops the timer first so it fires only once, then parses the markup again. A second
        /// failure is shown as an error dialog built from the parser message; success goes on to
        /// InitializeScreen, and only then.
        /// </summary>
        private void retryXamlLoadTimer_Callback(object sender, EventArgs e)
        {
            retryXamlLoadTimer.Stop();

            //let's retry load one time///
            bool isfromException = false;
            string strErrorMessage = "";
            try
            {
                m_downloadedContent = XamlReader.Parse(m_downloadedXaml) as Panel; 
                
            }
            catch (Exception ex)
            {
                isfromException = true;
                strErrorMessage = ex.Message;
            }
            //if this time still has error, we should report the info
            if (isfromException)
            {
                //step 1 find the error message number
                int nStart = strErrorMessage.IndexOf("Line:", StringComparison.OrdinalIgnoreCase) + 5;
                // Example message "Invalid attribute value [Line: 35 Position: 12]": "Line:" is at
                // 25, so nStart is 30, and the kind is the first 24 characters, "Invalid attribute
                // value " without the bracket. With no "Line:" at all nStart is 4 and the whole
                // message is kept.
                string strExceptionKind = nStart >= 6 ? strErrorMessage.Substring(0, nStart - 6) : strErrorMessage; //cut the ' Line:35'
                int nPositionIndex = strErrorMessage.IndexOf("Position:", StringComparison.OrdinalIgnoreCase);
                
                string[] arrLines = m_downloadedXaml.Split('\n');
                string strLineDetail = "";
                int nLine = 0;
                string strPosition = "";
                // Line and position are read only when "Line:" comes after character 15 and
                // "Position:" follows it. In the example, " 35 " between them parses to 35, the
                // 35th markup line is shown when the markup has more than 35 lines, and the text
                // between "Position:" and "]" gives " 12".
                if (nStart > 20 && nPositionIndex > nStart)
                {
                    nLine = System.Convert.ToInt32(strErrorMessage.Substring(nStart, nPositionIndex - nStart));
                    if (arrLines.Length > nLine)
                    {
                        strLineDetail = arrLines[nLine - 1];   
                    }
                    int nPositionEnd = strErrorMessage.IndexOf("]", nPositionIndex, StringComparison.Ordinal);
                    if( nPositionEnd > nPositionIndex + 9)
                        strPosition = strErrorMessage.Substring(nPositionIndex + 9, nPositionEnd - (nPositionIndex + 9));
                }
                //show the error info through the CommandQueue
				if (OnException != null)
                    {
                        // The dialog goes through CommandQueue, not through the OnException event;
                        // the handler check only decides whether it is shown.
                        string strMsg = String.Format(CultureInfo.InvariantCulture, 
                                                      "Requested raml file {0}:: {1} downloaded, but it is invalid. Line: {2} Position: {3})\nMessage [{4} ]\n Line({5}", 
                                                      m_displayName, 
                                                      m_areaName, 
                                                      nLine, 
                                                      strPosition,
                                                      strExceptionKind, 
                                                      strLineDetail);
                        CommandQueue.ShowDialogMessage(strMsg, MessageType.Error);
                    }
            }
            else
            {
                InitializeScreen();
            }
        }
        /// <summary>
        /// Called only from AddContent, so dock content keeps the display's own settings. A
        /// ScaleToScreen value that is missing or not a boolean counts as true and forces scaling
        /// on; a RetainAspectRatio value that is missing, unparsable or false clears
        /// PreserveAspectRatio, and only a true value leaves the display's choice.
        /// </summary>
        private void OverrideDisplaySettings()
        {
            //Enforce the enable scaling setting if the user set this option
            bool bScaleToScreen = true;
            if (!bool.TryParse(DisplayManager.ScaleToScreen, out bScaleToScreen) || bScaleToScreen)
            {
                m_displaySettings.EnableScaling = true;
            }

            // PreserveAspectRatio only relevant when Scale to Screen is True.  If Retain Aspect Ratio is True,
            // do the following:
            //
            //   - If the display (i.e., downloaded raml) specifies PreserveAspectRatio as True, then retain
            //     the aspect ratio.
            //   - If the display (i.e., downloaded raml) specifies PreserveAspectRatio as False, then honor
            //     that request and do not retain the aspect ratio.
            //

            bool bRetainAspectRatio = false;
            if (!bool.TryParse(DisplayManager.RetainAspectRatio, out bRetainAspectRatio) || !bRetainAspectRatio)
            {
                m_displaySettings.PreserveAspectRatio = false;
            }
        }

        /// <summary>
        /// For a compressed download it reads the entry named by the URL-encoded display name plus
        /// ".xamle"; otherwise it reads the whole response buffer. The finally block disposes
        /// whichever stream was read, which for a plain file is the shared response buffer itself.
        /// </summary>
        private string GetXamlContent(HttpWebRequest request, MemoryStream responseContent)
        {
            // Compressed
            Stream contentStream = null;
            try
            {
                if (request.RequestUri.ToString().EndsWith(".ramlz", StringComparison.Ordinal))
                {
                    StreamResourceInfo info = new StreamResourceInfo(responseContent, null);
                    StreamResourceInfo xmlFile = GetResourceStream(info, new Uri(HttpUtility.UrlEncode(m_displayName) + ".xamle", UriKind.Relative));

                    contentStream = xmlFile.Stream;
                }
                else
                {
                    contentStream = responseContent;
                }

                // An empty body or empty entry is reported through OnException and yields null,
                // which makes DownloadCallback stop before OnDownloaded.
                if (contentStream == null || contentStream.Length == 0)
                {
                    if (OnException != null)
                    {
                        OnException(this, new DisplayException(String.Format(CultureInfo.InvariantCulture,
                                      "While the response was valid, SolviTo ObraTra cannot process raml file {0}. There may have been an interruption in network traffic.",
                                      request.RequestUri.ToString()), m_displayName, m_areaName));
                    }
                    return null;
                }

                using (StreamReader sr = new StreamReader(contentStream))
                {
                    return sr.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            finally
            {
                if (contentStream != null)
                {
                    contentStream.Dispose();
                }
            }
        }

        /// <summary>
        /// Only a compressed package can carry a strings entry. A plain file, a body that is not a
        /// zip, a missing entry or an empty entry all give null. There is no catch here, so
        /// exceptions go back to DownloadCallback.
        /// </summary>
        private string GetStringsContent(HttpWebRequest request, MemoryStream responseContent)
        {
            // Compressed
            Stream contentStream = null;
            try
            {
                if (request.RequestUri.ToString().EndsWith(".ramlz", StringComparison.Ordinal))
                {
                    StreamResourceInfo info = new StreamResourceInfo(responseContent, null);
                    StreamResourceInfo xmlFile = GetResourceStream(info, new Uri(HttpUtility.UrlEncode(m_displayName) + ".strn", UriKind.Relative));

                    if (xmlFile != null)
                    {
                        contentStream = xmlFile.Stream;
                    }
                }

                if (contentStream != null && contentStream.Length > 0)
                {
                    using (StreamReader sr = new StreamReader(contentStream))
                    {
                        return sr.ReadToEnd();
                    }
                }
            }
            finally
            {
                if (contentStream != null)
                {
                    contentStream.Dispose();
                }
            }

            return null;
        }

        /// <summary>
        /// Silverlight's Application.GetResourceStream(zip, uri): the entry of a zip package named
        /// by the relative address, or null when the package has no such entry or is no zip
        /// package (e.g. an HTML page served in its place).
        /// </summary>
        private static StreamResourceInfo GetResourceStream(StreamResourceInfo zipPackageStreamResourceInfo, Uri uriResource)
        {
            // The same buffer has already been read for the markup, so it is rewound before being
            // opened as a zip again.
            zipPackageStreamResourceInfo.Stream.Position = 0;
            ZipArchive zipPackage;
            try
            {
                // leaveOpen is true, so disposing the archive below does not close the shared
                // response buffer, which the strings lookup still needs.
                zipPackage = new ZipArchive(zipPackageStreamResourceInfo.Stream, ZipArchiveMode.Read, true);
            }
            catch (InvalidDataException)
            {
                return null;
            }
            using (ZipArchive package = zipPackage)
            {
                ZipArchiveEntry entry = package.GetEntry(uriResource.OriginalString);
                if (null == entry)
                {
                    return null;
                }
                // The entry is copied into its own buffer, so the stream returned stays readable
                // after the archive is disposed.
                MemoryStream entryContent = new MemoryStream();
                using (Stream entryStream = entry.Open())
                {
                    entryStream.CopyTo(entryContent);
                }
                entryContent.Position = 0;
                return new StreamResourceInfo(entryContent, null);
            }
        }

        #region Resize Graphical Elements

        /// <summary>
        /// Pop-up display can be positioned in a quadrant based on the value of the /Q parameter specified in the display parameters.
        /// If no /Q parameter is specified, the position is left unchanged.
        ///
        /// Pop-up display positioning example:
        /// +---+---+
        /// | 2 | 1 |
        /// +---+---+
        /// | 3 | 4 |
        /// +---+---+
        /// </summary>
        /// <param name="top">Variable containing the current y coordinate location for display on screen.
        /// If a /Q parameter value of 1, 2, 3 or 4 is specified in the display parameters, then
        /// variable top is adjusted to be consistent with the quadrant requested.</param>
        /// <param name="left">Variable containing the current x coordinate location for display on screen.
        /// If a /Q parameter value of 1, 2, 3 or 4 is specified in the display parameters, then
        /// variable left is adjusted to be consistent with the quadrant requested.</param>
        private void ParseQuadrantPosition(Panel mainDisplay, double width, double height, ref double top, ref double left)
        {
            // The lookbehind accepts /Q only at the start or after whitespace, with a single digit
            // 1 to 4, so "/Q5" never matches. RightToLeft makes the last occurrence win: "/Q1 /Q3"
            // gives quadrant 3.
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"(?<=\s/Q|^/Q)[1-4]",System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.RightToLeft);
            System.Text.RegularExpressions.Match match = reg.Match(m_displayParameters);
            if (match.Success)
            {
                int nQuadrant;
                try
                {
                    nQuadrant = int.Parse(match.Value,System.Globalization.CultureInfo.InvariantCulture);
                }
                catch
                {
                    // Not a valid 
                    return;
                }
                // Places the popup flush against the container's corners. For a 1000 by 800
                // container and a 300 by 200 popup, quadrant 4 gives top 600 and left 700, and
                // quadrant 1 gives top 0 and left 700.
                switch(nQuadrant)
                {
                    case 1 :
                        top = 0;
                        left = mainDisplay.Width - width;
                        break;
                    case 2 :
                        top = 0;
                        left = 0;
                        break;
                    case 3 :
                        top = mainDisplay.Height - height;
                        left = 0;
                        break;
                    case 4 :
                        top = mainDisplay.Height - height;
                        left = mainDisplay.Width - width;
                        break;
                    default :
                        // Should not get here because of the range specified as [1-4]
                        return;                        
                }
            }
        }


        /// <summary>
        /// Starts from the content's authored size and the settings' position, then applies /H, /W,
        /// /X and /Y from the parameters. Regex group 1 is /H, 2 is /W, 3 is /X and 4 is /Y, and a
        /// later occurrence overwrites an earlier one.
        /// </summary>
        private void ParseDisplayDimensions(out double top, out double left, out double height, out double width)
        {
            width = m_downloadedContent.Width;
            height = m_downloadedContent.Height;
            top = m_displaySettings.PositionY;
            left = m_displaySettings.PositionX;

            Regex reg = new Regex(@"(?<=\s/H|^/H)([0-9]+)|(?<=\s/W|^/W)([0-9]+)|(?<=\s/X|^/X)([-0-9]+)|(?<=\s/Y|^/Y)([-0-9]+)", RegexOptions.IgnoreCase);
            MatchCollection matches = reg.Matches(m_displayParameters);
            foreach (Match match in matches)
            {
                // TryParse sets its output to 0 when it fails, so an option that matches but does
                // not parse, such as "/X1-2", sets that value to 0 rather than keeping the
                // default.
                if (match.Groups[1].Length > 0) Double.TryParse(match.Groups[1].ToString(), NumberStyles.Float, NumberFormatInfo.InvariantInfo, out height);
                if (match.Groups[2].Length > 0) Double.TryParse(match.Groups[2].ToString(), NumberStyles.Float, NumberFormatInfo.InvariantInfo, out width);
                if (match.Groups[3].Length > 0) Double.TryParse(match.Groups[3].ToString(), NumberStyles.Float, NumberFormatInfo.InvariantInfo, out left);
                if (match.Groups[4].Length > 0) Double.TryParse(match.Groups[4].ToString(), NumberStyles.Float, NumberFormatInfo.InvariantInfo, out top);
            }

            // Only negative positions are removed here. "/W400 /H300 /X-20" gives width 400,
            // height 300 and left 0; oversized values are clamped later by AddContent.
            top = Math.Max(0.0, top);
            left = Math.Max(0.0, left);
        }
        #endregion

        /// <summary>
        /// Forwards the command with this display's area name, so it is resolved relative to this
        /// display's area.
        /// </summary>
        public void Execute(string strCommand)
        {
            DisplayManager.Current.Execute(strCommand, AreaName);
        }

        /// <summary>
        /// Download the raml content, and check the type of the display.
        /// we MUST check display type of pop up, main etc..
        /// </summary>
        public void DownloadDock()
        {
            // The handler is attached before the check starts, so the asynchronous response cannot
            // complete before DockChecked is listening. Each call adds another subscription.
            OnDisplayChecked += new DisplayInitializedEventHandler(DockChecked);
            CheckDisplayType();
        }

        /// <summary>
        /// check display if it is located, then start the download the real content
        /// </summary>
        private void DockChecked(Display sender)
        {
            // A missing display raises RamlNotFoundException without any download; otherwise the
            // download starts with the compressed package.
            if (m_isMissing)
            {
                if (OnException != null)
                {
                    OnException(this, new RamlNotFoundException(m_displayName, m_areaName));
                }
            }
            else
            {
                Download();
            }
        }

        /// <summary>
        /// start the download the real content
        /// </summary>
        public void Download()
        {
            // Always starts with the compressed package; DownloadCallback falls back to the plain
            // file on 404.
            ObraTra.Util.Trace.WriteLine("download here");
            ObraTra.Util.Trace.Flush();
            DownloadStart(GetFullRamlPath(g_strCompressedRamlExtension));
        }

		//   there are two exclusive wp display type, InContainer and PopUp
		//   for InContainer type, the display would be displayed in a frame. This type need to be fast 
		//	 displayed when it is going to turned on.

        public void CheckDisplayType()
        {
            try
            {
                // The query names the display as "area::name" with a leading slash dropped from
                // the area: area "/Plant" and name "Pump" give "Plant::Pump". Both it and the
                // parameters are URL-encoded, and the client id is appended only when
                // DisplayManager has one.
                string areaName = m_areaName;
                if (areaName.StartsWith("/", StringComparison.Ordinal)) // leading slash causes issues on the server
                {
                    areaName = areaName.Substring(1);
                }
                string strDisplay = string.Format(CultureInfo.InvariantCulture, "{0}::{1}", areaName, m_displayName);
                string strClientIdParam = DisplayManager.Current.ObraTraClientID != null ? string.Format(CultureInfo.InvariantCulture, "&clientid={0}", DisplayManager.Current.ObraTraClientID) : "";
                Uri display = new Uri(string.Format(CultureInfo.InvariantCulture, "{0}VPWebHandler.ashx?op=checkdisplay&display={1}&parameters={2}{3}", DisplayManager.BaseURL, HttpUtility.UrlEncode(strDisplay), HttpUtility.UrlEncode(m_displayParameters), strClientIdParam));

                // IE8 fails if the string is too long - ?Error: Network_UriIsTooLong?
                if (ObraTra.Common.Constants.MAXIMUM_URL_LENGTH < display.AbsoluteUri.Length)
                {
                    // Thrown inside the try, so an oversized address reaches the caller through
                    // OnException like any other failure in starting the check.
                    throw new UriFormatException(
                        String.Format(Resource.MaxUrlErrorMsg, ObraTra.Common.Constants.MAXIMUM_URL_LENGTH));
                }

                HttpWebRequest request = WebRequest.Create(display) as HttpWebRequest;
                request.CookieContainer = DisplayManager.Cookies;

                request.BeginGetResponse(new AsyncCallback(CheckDisplayCompletedCallback), request);
            }
            catch (Exception ex)
            {
                if (null != OnException)
                {
                    OnException(this, ex);
                }
            }
        }

        /// <summary>
        /// Every outcome ends in OnDisplayChecked, an error screen or a session-expired notice.
        /// Failures in the request or in DetermineDisplayProperties, including the authorization
        /// errors it throws, are caught below and shown as an error screen, so OnDisplayChecked is
        /// not raised for them.
        /// </summary>
        protected void CheckDisplayCompletedCallback(IAsyncResult asyncResult)
        {
            try
            {
                HttpWebRequest request = asyncResult.AsyncState as HttpWebRequest;
                string retVal = "3";

                // load through response object
                using (HttpWebResponse response = (HttpWebResponse)request.EndGetResponse(asyncResult))
                {
                    // A 503 body is still read so its text can be shown on the error screen. Any
                    // status other than OK or 503 is treated as a display that was not found.
                    if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.ServiceUnavailable )
                    {
                        //Create an instance of a file stream
                        using (Stream responseStream = response.GetResponseStream())
                        {
                            Encoding encode = Encoding.GetEncoding("utf-8");

                            using (StreamReader sr = new System.IO.StreamReader(responseStream, encode))
                            {
                                retVal = sr.ReadToEnd();
                            }
                        }

                        if (response.StatusCode == HttpStatusCode.ServiceUnavailable)
                        {
                            DisplayManager.Current.ShowErrorScreen(retVal, request.RequestUri);
                            return;
                        }

                        // A one-character body is a bare type code and is expanded into the full
                        // packet with both authorizations allowed. "0" becomes
                        // "Located=true,Type=0,ViewAuth=Allow,WriteAuth=Allow", and "3" becomes
                        // "Located=false,Type=3,...".
                        if (retVal.Trim().Length == 1)
                        {
                            string strType = retVal.Trim();
                            retVal = "Located=" + (strType.Equals("3") ? "false" : "true") + ",Type=" + strType + ",ViewAuth=Allow,WriteAuth=Allow";
                        }
                    }
                    else
                    {
                        retVal = "Located=false,Type=3";
                    }
                }

                // A body without "Located" is either the login page, meaning the session expired,
                // or an error page that is shown as it is.
                if (!retVal.Trim().Contains("Located"))
                {
                    if (HTMLLoginScreenReturned(retVal))
                    {
                        // The expiry handling is posted to the dispatcher of DisplayManager's root
                        // element rather than run inside the response callback.
                        DisplayManager.Current.DisplayRoot.Dispatcher.BeginInvoke(delegate()
                        {
                            DisplayManager.Current.SessionHasExpired();
                        });
                    }
                    else
                    {
                        DisplayManager.Current.ShowErrorScreen(retVal, request.RequestUri);
                    }
                    return;
                }

                // Must run before ResetInactivityTimeout, which reads m_isMissing and m_isPopup as
                // set here.
                DetermineDisplayProperties(retVal);

                // the response was valid so reset the client session timeout tracker
                ResetInactivityTimeout();

                // execute the checked display event.
                if (OnDisplayChecked != null)
                {
                    OnDisplayChecked(this);
                }
            }
            catch (WebException)
            {
                HttpWebRequest request = asyncResult.AsyncState as HttpWebRequest;
                DisplayManager.Current.ShowErrorScreen(Resource.UnableToLoadDisplay, request == null ? null : request.RequestUri);
            }
            catch (Exception e)
            {
                string strErrorMessage = e.Message;
                if (String.IsNullOrEmpty(strErrorMessage) && e.InnerException != null)
                {
                    strErrorMessage = e.InnerException.Message;
                }

                HttpWebRequest request = asyncResult.AsyncState as HttpWebRequest;
                DisplayManager.Current.ShowErrorScreen(strErrorMessage, request == null ? null : request.RequestUri);
            }
        }

        /// <summary>
        /// Only a display that exists and is a popup resets DisplayManager's session inactivity
        /// timer.
        /// </summary>
        private void ResetInactivityTimeout()
        {
            if (!m_isMissing && m_isPopup)
            {
                DisplayManager.Current.ResetSessionInactivityTimeout();
            }
        }

        /// <summary>
        /// All three markers must appear: an opening html tag followed by a space, a closing html
        /// tag, and a form action starting with loginpage.aspx. An empty or null body is never
        /// treated as a login page.
        /// </summary>
        private bool HTMLLoginScreenReturned(string strResponse)
        {
            if (string.IsNullOrEmpty(strResponse))
            {
                return false;
            }
            else if (strResponse.Contains("<html ") && strResponse.Contains("</html>") && strResponse.Contains("action=\"loginpage.aspx"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Parses a "Key=Value,..." packet. For "Located=true,Type=1,ViewAuth=Deny" the display is
        /// found, is a popup and may not be viewed, while the missing WriteAuth leaves writing
        /// allowed.
        /// </summary>
        public void DetermineDisplayProperties(string strDisplayPropertiesPacket)
        {
            string[] properties = strDisplayPropertiesPacket.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            Dictionary<string, string> dictDisplayProps = new Dictionary<string, string>();

            // create the dictionary of key->value pairs containing the 
            // display properties returned by the server 
            foreach (string strProp in properties)
            {
                // Only the text before the first '=' and the text between the first and second '='
                // are kept. A repeated key makes Add throw ArgumentException, and a piece with no
                // '=' makes the index throw.
                dictDisplayProps.Add(strProp.Split(new char[] { '=' })[0], strProp.Split(new char[] { '=' })[1]);
            }



            // check to see if the display was located on the server
            string strRetrievedLocated = dictDisplayProps["Located"];
            // Only the exact strings "true" and "false" are acted on. Any other value leaves
            // m_isMissing as it was and goes on reading the type; a packet without Located makes
            // the indexer throw KeyNotFoundException.
            if(!String.IsNullOrEmpty(strRetrievedLocated))
            {
                if(strRetrievedLocated == "true")
                    m_isMissing = false;
                else if(strRetrievedLocated == "false")
                {
                    m_isMissing = true;
                    return; // no need to get other props if isMissing
                }
            }



            // get display type
            string strRetrievedType = dictDisplayProps["Type"];
            // Types 1 and 2 are popups; 0 and every other value are treated as non-popups.
            // InitializeScreen later overwrites this flag from the downloaded settings.
            if (!String.IsNullOrEmpty(strRetrievedType))
            {
                switch (strRetrievedType)
                {
                    case "0":
                        m_isPopup = false;
                        break;
                    case "1":
                    case "2":
                        m_isPopup = true;
                        break;
                    default:
                        m_isPopup = false;
                        break;
                }
            }



            //get display auth
            string strViewAuth = null;
            // A missing key is caught here and also leaves strViewAuth null, so the empty-value
            // branch below allows viewing.
            try
            {
                strViewAuth = dictDisplayProps["ViewAuth"];
            }
            catch (KeyNotFoundException)
            {
                m_ViewAuthorized = true;
            }

            if (string.IsNullOrEmpty(strViewAuth))
            {
                //do nothing if ViewAuth property doesn't exsit in response.
                //Currently WebUI server will not set this property if
                //there is no auth requirement from this display.
                m_ViewAuthorized = true;
            }
            else if (strViewAuth == "Allow")
            {
                m_ViewAuthorized = true;
            }
            else if (strViewAuth == "Deny")
            {
                m_ViewAuthorized = false;
            }
            else
            {
                // Any value other than Allow or Deny denies viewing and throws;
                // CheckDisplayCompletedCallback then shows the message on the error screen.
                m_ViewAuthorized = false;
                throw new Exception("View Authorization Error");
            }



            //get write auth
            string strWriteAuth = null;
            // Same rules as for viewing: a missing or empty value allows writing, Deny blocks it,
            // and any other value throws after blocking it.
            try
            {
                strWriteAuth = dictDisplayProps["WriteAuth"];
            }
            catch (KeyNotFoundException)
            {
                m_WriteAuthorized = true;
            }

            if (string.IsNullOrEmpty(strWriteAuth))
            {
                //do nothing if WriteAuth property doesn't exsit in response.
                //Currently WebUI server will not set this property if
                //there is no auth requirement from this display.
                m_WriteAuthorized = true;
            }
            else if (strWriteAuth == "Allow")
            {
                m_WriteAuthorized = true;
            }
            else if (strWriteAuth == "Deny")
            {
                m_WriteAuthorized = false;
            }
            else
            {
                m_WriteAuthorized = false;
                throw new Exception("Write Authorization Error");
            }
        }

        /// <summary>Called on initial rendering
        /// </summary>
        public void AddDock(Display dockDisplay)
        {
            // Puts this display and the new one into a new dock panel. If this display already
            // sits in a dock panel the new panel is nested inside it; otherwise it is added to the
            // current parent and remembers that parent. Both displays then treat the new panel as
            // their visual parent, and the docked display stops counting as a popup.
            VPDockingPanel dockPanel = new VPDockingPanel(this, dockDisplay,  dockDisplay.Docking);

            if (m_VisualParent is VPDockingPanel)
            {
                //this's parent is a VPDockPanel, it actually means that
                //the new dispaly should be added to this dockPanel but 
                //not change this's parent to be another new VPDockPanel
                (m_VisualParent as VPDockingPanel).AddChild(dockPanel);
            }
            else
            {
                m_VisualParent.Children.Add(dockPanel);
                dockPanel.ParentDock = m_VisualParent;
            }

            m_VisualParent = dockPanel;
            dockDisplay.VisualParent = dockPanel;
            dockDisplay.m_docked = true;
            dockDisplay.m_isPopup = false;
        }

        public void SwapDock()
        {
            // Does nothing unless this display sits in a dock panel; the swap itself is done by
            // that panel's parent dock.
            VPDockingPanel dockPanel = m_VisualParent as VPDockingPanel;
            if (null != dockPanel)
            {
                //The parent will be a VPDockPanel always
                VPDockingPanel parentDock = dockPanel.ParentDock as VPDockingPanel;
                parentDock.Swap();
            }
        }

        /// <summary>
        /// Inside a dock panel the panel does the removal; otherwise the container canvas is
        /// removed from its parent. m_VisualParent is not cleared, so the former parent is
        /// returned, or null if the display was never placed.
        /// </summary>
        public System.Windows.Controls.Panel Detach()
        {
            if (null != m_VisualParent)
            {
                //the VisualParent must be a VPDockPanel.
                VPDockingPanel dockPanel = m_VisualParent as VPDockingPanel;
                if (null != dockPanel)
                {
                    //Indeed, we want to remove this display from dockpanel, but dockpanel
                    //may not be an actual container.
                    dockPanel.Detach(this);
                }
                else
                {
                    m_VisualParent.Children.Remove(m_containerPanel);
                }
            }
            return m_VisualParent;
        }

        /// <summary>
        /// Clears the docked flag even when the display was not inside a dock panel, which makes
        /// the close button send Abort instead.
        /// </summary>
        public void RemoveDock()
        {
            VPDockingPanel dockPanel = m_VisualParent as VPDockingPanel;
            if (null != dockPanel)
            {
                dockPanel.UnDock(this);
            }
            m_docked = false;
        }
        /// <summary>
        /// Builds dock content without OverrideDisplaySettings and without subscribing to host
        /// resizing. The canvas is placed at 0,0, sized to the /W and /H values plus the docking
        /// frame's border, and the frame is added first so the content draws on top of it.
        /// </summary>
        public void AddDockContent(Panel container)
        {
            RamlResourceManager resourceManager = new RamlResourceManager();
            resourceManager.Initialize(m_displaySettings, m_downloadedContent);

            InitializeConnectionsAndAnimations(m_downloadedContent);

            m_containerPanel = new Canvas();
            m_containerPanel.Background = m_downloadedContent.Background;
            m_containerPanel.MouseLeftButtonDown += new MouseButtonEventHandler(m_containerPanel_MouseLeftButtonDown);
            double width, height, top, left;
            ParseDisplayDimensions(out top, out left, out height, out width);

            DockingDisplay popup = new DockingDisplay();
            m_containerPanel.Children.Add(popup);            

            // The new Guid makes the name unique even when the same display is opened twice in one
            // tree.
            m_containerPanel.SetValue(FrameworkElement.NameProperty, "_" + Guid.NewGuid().ToString("N") + m_downloadedContent.Name + "_DockDisplayContainerPanel");
            m_containerPanel.SetValue(Canvas.TopProperty, 0.0);
            m_containerPanel.SetValue(Canvas.LeftProperty, 0.0);

            m_containerPanel.Width =  width + popup.BorderThickness.Left + popup.BorderThickness.Right;
            m_containerPanel.Height = height + popup.BorderThickness.Top + popup.BorderThickness.Bottom;
            popup.Width = m_containerPanel.Width;
            popup.Height = m_containerPanel.Height;

            m_downloadedContent.SetValue(Canvas.TopProperty, 0.0);
            m_downloadedContent.SetValue(Canvas.LeftProperty, 0.0);
            // When the parameters ask for another size the content is scaled to fit: authored 800
            // by 600 with "/W400 /H300" gives ScaleX and ScaleY of 0.5. The clip uses the
            // content's own coordinates because it is applied before the render transform.
            if (m_downloadedContent.Width != width || m_downloadedContent.Height != height)
            {
                m_downloadedContent.RenderTransform = new ScaleTransform
                {
                    ScaleX = width / m_downloadedContent.Width,
                    ScaleY = height / m_downloadedContent.Height
                };

                m_downloadedContent.Clip = new RectangleGeometry
                {
                    Rect = new Rect(0, 0, m_downloadedContent.Width, m_downloadedContent.Height)
                };
            }
            else
            {
                m_downloadedContent.Clip = new RectangleGeometry
                {
                    Rect = new Rect(0, 0, width, height)
                };
            }
            
            popup.UpdateLayout(); 

            m_containerPanel.Children.Add(m_downloadedContent);

            container.Children.Add(m_containerPanel);

            m_VisualParent = container;
        }

        /// <summary>
        /// The order matters: settings are overridden first, then resources are initialized, then
        /// connections and animations are wired, which needs write authorization already known, and
        /// only then is the container built. Popups go into a PopupDisplay frame; every other
        /// display type fills the main area at its authored size and is scaled by CalcLayout.
        /// </summary>
        public void AddContent(Panel container)
        {
            // the container var may refer to 
            // 1. DisplayArea - main display area, or
            // 2. a popup
            // the displays in the displayArea should
            // be active only if the listbox is not
            // popped up

            // Enforce display settings that were overridden during Display Manager Initialization.
            OverrideDisplaySettings();
            RamlResourceManager resourceManager = new RamlResourceManager();
            resourceManager.Initialize(m_displaySettings, m_downloadedContent);

            InitializeConnectionsAndAnimations(m_downloadedContent);

            m_containerPanel = new Canvas();
            m_containerPanel.MouseLeftButtonDown += new MouseButtonEventHandler(m_containerPanel_MouseLeftButtonDown);

            if (m_displaySettings.DisplayType == (int)DisplayType.PopupRelativeToPointingDevice ||
                m_displaySettings.DisplayType == (int)DisplayType.PopupRelativeToScreen)
            {
                double width, height, top, left;
                PopupDisplay popup = new PopupDisplay();
                m_containerPanel.Children.Add(popup);

                if (m_displaySettings.TitleBar == true)
                {
                    popup.ToggleTitlebar(true);
                    popup.ToggleCloseButton(m_displaySettings.SystemMenu, new RoutedEventHandler(OnClickClose));
                    popup.SetCaption(m_displaySettings.TitleBarText);

                    popup.SetDraggable(new MouseButtonEventHandler(OnMouseLeftButtonDown),
                        new MouseButtonEventHandler(OnMouseLeftButtonUp),
                        new MouseEventHandler(OnMouseMove));
                }
                else
                {
                    popup.ToggleTitlebar(false);
                }

                // The border is subtracted and later added back, so the canvas keeps the requested
                // outer size and the content gets what is left. With "/W400 /H300", a border of 2
                // on each side and authored content 800 by 600, the canvas is 400 by 300, the
                // inner area 396 by 296, and the scale is 0.495 by about 0.493.
                Thickness borderThickness = popup.GetPopupThickness();
                if (m_displaySettings.SizeToMainWindow == true)
                {
                    left = 0.0;
                    top = 0.0;
                    width = container.Width;
                    height = container.Height;
                }
                else
                {
                    ParseDisplayDimensions(out top, out left, out height, out width);
                }

                width = width - borderThickness.Left - borderThickness.Right;
                height = height - borderThickness.Top - borderThickness.Bottom;

                m_containerPanel.Width = width + borderThickness.Left + borderThickness.Right;
                m_containerPanel.Height = height + borderThickness.Top + borderThickness.Bottom;
                m_containerPanel.SetValue(FrameworkElement.NameProperty, "_" + Guid.NewGuid().ToString("N") + m_downloadedContent.Name + "_PopupDisplayContainerPanel");

                // Only the upper bound is enforced: in a container 1024 high a top of 1100 becomes
                // 1004. Negative values were already removed by ParseDisplayDimensions, and
                // SizeToMainWindow uses 0.
                if (top >= container.Height - PopupMargin)
                {
                    top = container.Height - PopupMargin;
                }

                if (left >= container.Width - PopupMargin)
                {
                    left = container.Width - PopupMargin;
                }
                // Runs after the margin clamp, so a /Q quadrant overrides both the clamped and the
                // requested position.
                ParseQuadrantPosition(container, m_containerPanel.Width, m_containerPanel.Height, ref top, ref left);
                m_containerPanel.SetValue(Canvas.TopProperty, top);
                m_containerPanel.SetValue(Canvas.LeftProperty, left);

                popup.Width = m_containerPanel.Width;
                popup.Height = m_containerPanel.Height;
                
                // Top-left alignment keeps the content at the frame's origin, which is also the
                // origin of the scale transform below.
                m_downloadedContent.HorizontalAlignment = HorizontalAlignment.Left;
                m_downloadedContent.VerticalAlignment = VerticalAlignment.Top;
                popup.AddContent(m_downloadedContent);

                m_downloadedContent.RenderTransform = new ScaleTransform
                {
                    ScaleX = width / m_downloadedContent.Width,
                    ScaleY = height / m_downloadedContent.Height
                };

                m_downloadedContent.Clip = new RectangleGeometry
                {
                    Rect = new Rect(0, 0, m_downloadedContent.Width, m_downloadedContent.Height)
                };
                
                popup.UpdateLayout();
            }
            else
            {
                // The main display's canvas and the container are sized to the authored content;
                // CalcLayout then scales the whole area through DisplayManager's CtrlScale.
                m_containerPanel.SetValue(FrameworkElement.NameProperty, "_" + Guid.NewGuid().ToString("N") + m_downloadedContent.Name + "_MainDisplayContainerPanel");
                m_containerPanel.SetValue(Canvas.TopProperty, 0.0);
                m_containerPanel.SetValue(Canvas.LeftProperty, 0.0);
                m_containerPanel.Width = m_downloadedContent.Width;
                m_containerPanel.Height = m_downloadedContent.Height;
                m_downloadedContent.Clip = new RectangleGeometry
                {
                    Rect = new Rect(0, 0, m_downloadedContent.Width, m_downloadedContent.Height)
                };
                container.Width = m_downloadedContent.Width;
                container.Height = m_downloadedContent.Height;

                CalcLayout();
                // The matching removal is in RemoveContent; it works because a new delegate for
                // the same target and method counts as equal when unsubscribing.
                Application.Current.Host.Content.Resized += new EventHandler(OnResized);
                m_containerPanel.Children.Add(m_downloadedContent);
            }

            container.Children.Add(m_containerPanel);

            m_VisualParent = container;
        }

        /// <summary>
        /// Any click on a display's canvas brings that display to the front, and marking it handled
        /// keeps the click from reaching displays underneath.
        /// </summary>
        void m_containerPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DisplayManager.Current.PopupOnTop(this);
            e.Handled = true;
        }

        /// <summary>
        /// Returns the unscaled width. After Shrink(0.5, 0.5) on an 800-wide canvas, Width is 400
        /// and ScaleX is 0.5, so RealWidth is 800 again. RealHeight works the same way with ScaleY.
        /// </summary>
        public double RealWidth
        {
            get
            {
                ScaleTransform s = m_containerPanel.RenderTransform as ScaleTransform;
                if (null == s)
                    return m_containerPanel.Width;
                return m_containerPanel.Width / s.ScaleX;
            }
        }
        public double RealHeight
        {
            get
            {
                ScaleTransform s = m_containerPanel.RenderTransform as ScaleTransform;
                if (null == s)
                    return m_containerPanel.Height;
                return m_containerPanel.Height / s.ScaleY;
            }
        }

        /// <summary>
        /// Width and Height read and write the canvas layout size, not its rendered size after
        /// scaling.
        /// </summary>
        public double Width
        {
            get
            {
                return m_containerPanel.Width;
            }
            set
            {
                m_containerPanel.Width = value;
            }
        }
        public double Height
        {
            get
            {
                return m_containerPanel.Height;
            }
            set
            {
                m_containerPanel.Height = value;
            }
        }
        /// <summary>
        /// Repeated calls compound: two calls with 0.5 give a scale of 0.25 and a quarter of the
        /// width. The size is multiplied even when scaling is disabled; only the transform is
        /// skipped then.
        /// </summary>
        public void Shrink(double scaleX, double scaleY)
        {
            if (this.DisplaySettings.EnableScaling)
            {
                ScaleTransform s = m_containerPanel.RenderTransform as ScaleTransform;
                if (null == s)
                {
                    s = new ScaleTransform();
                    s.ScaleX = scaleX;
                    s.ScaleY = scaleY;
                    m_containerPanel.RenderTransform = s;
                }
                else
                {
                    s.ScaleX *= scaleX;
                    s.ScaleY *= scaleY;
                }
            }
            m_containerPanel.Width *= scaleX;
            m_containerPanel.Height *= scaleY;
        }
        /// <summary>
        /// Copies the main display's scale into a new transform, replacing this canvas's own, and
        /// multiplies this canvas's size by it. Nothing changes when the main display has no
        /// ScaleTransform.
        /// </summary>
        public void Shrink(Display main)
        {
            ScaleTransform scale = main.m_containerPanel.RenderTransform as ScaleTransform;
            if (null != scale)
            {
                ScaleTransform s = new ScaleTransform();
                s.ScaleX = scale.ScaleX;
                s.ScaleY = scale.ScaleY;
                m_containerPanel.RenderTransform = s;
                m_containerPanel.Width *= scale.ScaleX;
                m_containerPanel.Height *= scale.ScaleY;
            }
        }

        /// <summary>
        /// Results are cached in a case-insensitive map, so "pump" and "Pump" share one entry.
        /// Names that were not found are cached as null and returned as null on later calls. Only
        /// the canvas's direct children are searched: panels, and the content of a PopupDisplay.
        /// </summary>
        public object FindObject(string strObjectName)
        {
            object found = null;

            if (m_nameToObjectMap.TryGetValue(strObjectName, out found))
            {
                return found;
            }

            Panel visualRoot = ContainerPanel;
            foreach (UIElement element in visualRoot.Children)
            {
                Panel panel = element as Panel;
                if (panel == null)
                {
                    PopupDisplay popup = element as PopupDisplay;
                    if (popup != null)
                    {
                        panel = popup.GetContent() as Panel;
                    }
                }

                if (panel != null)
                {
                    found = panel.FindName(strObjectName);
                    if (found != null)
                    {
                        break;
                    }
                }
            }
            m_nameToObjectMap.Add(strObjectName, found);

            return found;
        }

        /// <summary>
        /// Dock layout is used only when a main display exists, its settings originally enabled
        /// scaling, and dock displays are present. A failure there is shown as a browser alert
        /// rather than raised; every other case scales the single display.
        /// </summary>
        public void CalcLayout()
        {
            Display main = DisplayManager.Current.CurrentDisplay;
            if (null != main && main.DisplaySettings.OriginalEnableScaling && DisplayManager.Current.HasDockDisplays(false))
            {
                try
                {
                    CalcDockLayout(main);
                }
                catch
                {
                    HtmlPage.Window.Alert("Errors happen during resizing");
                }
            }
            else
            {
                CalcLayoutEx();
            }
        }

        /// <summary>
        /// Used to resize the canvas
        /// </summary>
        public void CalcLayoutEx()
        {

            // With the info panel showing, or scaling disabled, the scale is reset to 1. Otherwise
            // it is the available area over the root size: 1200 by 700 over 800 by 600 gives 1.5
            // and about 1.167, and with the aspect ratio preserved both become about 1.167, the
            // smaller one. A zero root size throws DisplayException.
            if (m_displaySettings.EnableScaling && Visibility.Collapsed == DisplayManager.Current.InfoPanel.Visibility)
            {
                double availWidth = DisplayManager.Current.DisplayArea.ActualWidth;
                double availHeight = DisplayManager.Current.DisplayArea.ActualHeight;
                double rootWidth = DisplayManager.Current.DisplayRoot.Width;
                double rootHeight = DisplayManager.Current.DisplayRoot.Height;

                if (rootWidth == 0 || rootHeight == 0)
                {
                    throw new DisplayException("Display width and height cannot be zero", m_displayName, m_areaName);
                }
                double scaleX = availWidth / rootWidth;
                double scaleY = availHeight / rootHeight;
                if (m_displaySettings.PreserveAspectRatio == true)
                {
                    double scale;
                    if (scaleX > scaleY)
                    {
                        scale = scaleY;
                    }
                    else
                    {
                        scale = scaleX;
                    }
                    DisplayManager.Current.CtrlScale.ScaleX = scale;
                    DisplayManager.Current.CtrlScale.ScaleY = scale;
                }
                else
                {
                    DisplayManager.Current.CtrlScale.ScaleX = scaleX;
                    DisplayManager.Current.CtrlScale.ScaleY = scaleY;
                }
            }
            else
            {
                DisplayManager.Current.CtrlScale.ScaleX = 1.0;
                DisplayManager.Current.CtrlScale.ScaleY = 1.0;
            }
            
            (Application.Current.RootVisual as UserControl).UpdateLayout();
            
        }

        /// <summary>
        /// Substitutes configurable parameters in command strings those enclosed hash in #[0-9]+ with their corresponding string obtained from DisplayManager
        /// </summary>
        /// <param name="command">Command string with substitutions </param>
        /// <returns>Command string with actual values of the configurable parameters</returns>
        public string SubstituteParameters(string command)        
        {
            // Keys are replaced from largest to smallest, so "#10" is handled before "#1". With
            // entries 1 to "A" and 10 to "B", "#10 #1" becomes "B A"; in ascending order "#10"
            // would become "A0". Placeholders with no entry stay in the text.
            if (null != this.ParameterTable)
            {
                var sortKeys = from pair in ParameterTable
                               orderby pair.Key descending
                               select pair;
                foreach (var kv in sortKeys)
                {
                    command = command.Replace(PARAMETERSUBSTITUTION_CHAR + kv.Key, kv.Value);
                }
            }

            return command;
        }

        /// <summary>
        /// Helper function for receiving and substituting local variables
        /// </summary>
        public string GetSubstitutedTagValue(string tagName)
        {
            // Returns the subscriber's ToString for a registered connection name, and the literal
            // "Error" for any name not in m_connections.
            if (m_connections.ContainsKey(tagName))
            {
                return m_connections[tagName].ToString();
            }
            else
                return "Error";
        }

        /// <summary>
        /// Extract /P or /T command line parameter from display parameter and call parserTagParameter
        /// </summary>
        public void ParseParameters()
        {
            // The leading space lets an option at the start match " /T" or " /P". If /T exists and
            // comes before /P the tag list wins; otherwise the /P file name is read. The index
            // arithmetic maps back to the unpadded string just after the option: for "/T a,b" the
            // padded index is 0 and parsing starts at 2, the text " a,b".
            string parameters = " " + m_displayParameters;
            int indexP = parameters.IndexOf(PARAMETER_P, StringComparison.OrdinalIgnoreCase);
            int indexT = parameters.IndexOf(PARAMETER_T, StringComparison.OrdinalIgnoreCase);
            if (0 > indexP)
            {
                if (0 <= indexT)
                {
                    ParseTagParameters(indexT + PARAMETER_T.Length - 1);
                }
                else
                {
                    // no parameter section, doing noting
                }
            }
            else
            {
                if ((0 <= indexT) && (indexT < indexP))
                {
                    ParseTagParameters(indexT + PARAMETER_T.Length - 1);
                }
                else
                {
                    m_ParamFileName = GetParameterValue(indexP + PARAMETER_P.Length - 1);
                }
            }
        }

        /// <summary>
        /// Extract parameters specified after command line parameter and store them in a dictionary
        /// </summary>
        private void ParseTagParameters(int position)
        {
            // Example " {Tank1},Pump2 /dR": splitting on commas gives " {Tank1}" and "Pump2 /dR",
            // the option is cut from the last piece, and the table becomes 1 to "Tank1", 2 to
            // "Pump2". Only the last piece is checked for a trailing option. An empty tail leaves
            // ParameterTable null.
            string tagLine = m_displayParameters.Substring(position);
            
            if (!string.IsNullOrEmpty(tagLine))
            {
                // method splits by comma.  Then removes a trailing command line option from the last parameter

                string[] parms = tagLine.Split(new char[]{','});

                string lastParm = parms[parms.Length - 1];

                if ((parms.Length > 0) && (!String.IsNullOrEmpty(lastParm)))
                {

                    // Watch out for a command line option (i.e. something like "/B") embedded in the last parm. 

                    // Presence of a command line option is interpreted to mean the last parameter is really not
                    // a tag parameter value.
                    Regex regCommandOption = new Regex(@"\s/[a-zA-Z]");
                    Match matchCommandOption = regCommandOption.Match(lastParm);
                    if (matchCommandOption.Success && matchCommandOption.Index > -1)
                    {
                        lastParm = lastParm.Substring(0, matchCommandOption.Index);
                    }
                }
                parms[parms.Length - 1] = lastParm;
                ParameterTable = new Dictionary<int, string>();
                int tagId = 1;
                foreach (string parm in parms)
                {
                    string parmTrimmed = RemoveMatchingCurlyBraces(parm);
                    ParameterTable.Add(tagId++, parmTrimmed);
                }
            }                     
        }

        /// <summary>
        /// removes a {} pair from around the value of the tag parameter
        /// </summary>
        private string RemoveMatchingCurlyBraces(string strValue)
        {
            // Strips matching brace pairs from both ends after trimming. "{{a}}" gives "a", "{x}"
            // gives "x", "{}" and "{{}}" give an empty string, "{a" is unchanged, and "{a}b}"
            // gives "a}b" because only the first and last characters are compared at each step.
            int nStart = 0;
            int nEnd = 0;
            strValue = strValue.Trim();
            bool shouldDoTrim = false;
            if (string.IsNullOrEmpty(strValue) || strValue.Length == 1)
                return strValue;
            else
            {
                nStart = 0;
                nEnd = strValue.Length - 1;
                while (nStart < nEnd)
                {
                    if (strValue[nStart] == '{' && strValue[nEnd] == '}')
                    {
                        nStart++;
                        nEnd--;
                        shouldDoTrim = true;
                    }
                    else
                    {
                        break;
                    }
                }
                if (shouldDoTrim)
                {
                    if (nStart > nEnd)
                    {
                        return string.Empty;
                    }
                    else //should remove the '{' and '}' pair.
                        return strValue.Substring(nStart, nEnd - nStart + 1);
                }

                //return unchanged is there is no '{}' pair or the '{}' pair needed to be done trim operation
                return strValue;
            }
        }

        /// <summary>
        /// check for extraction of command line parameter specifying a parameter file, following /P
        /// </summary>
        private string GetParameterValue(int position)
        {
            // Also stores the match in m_ParamFileName; when nothing matches it returns an empty
            // string and leaves that field as it was. For " params.txt /X3" the result is
            // "params.txt".
            Regex reg = new Regex(RegexParameterFilePattern, RegexOptions.IgnorePatternWhitespace|RegexOptions.IgnoreCase|RegexOptions.CultureInvariant  );
            Match match = reg.Match(m_displayParameters.Substring(position));
            if (match.Success)
            {
                return m_ParamFileName = match.Value.Trim();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Calculates width and height of factor to scale layout with.
        /// </summary>
        private void CalcDockLayout(Display main)
        {
            // Available space is divided by the current CtrlScale to work in unscaled units. The
            // leftover after docks and the main display, plus any carried extra, becomes the
            // growth to share: total width 1000, docks 200, main 700 and no extra give 100 more
            // for the docks, the main display and the root dock panel. Deltas are rounded to three
            // decimals.
            double mainWidth = main.Width; //Get the Displaysetting width.
            double mainHeight = main.Height; //Get the Displaysetting width.
            double dockWidth = DisplayManager.Current.GetDockWidth();
            double dockHeight = DisplayManager.Current.GetDockHeight();
            double ratioX = DisplayManager.Current.CtrlScale.ScaleX;
            double ratioY = DisplayManager.Current.CtrlScale.ScaleY;
            double totalAreaWidth = Application.Current.Host.Content.ActualWidth / ratioX; //this control scale...
            double totalAreaHeight = DisplayManager.Current.DisplayAreaHeight() / ratioY;

            double delta_W = Math.Round(totalAreaWidth - dockWidth - mainWidth + m_xEx, 3);
            double delta_H = Math.Round(totalAreaHeight - mainHeight - dockHeight + m_yEx, 3);

            DisplayManager.Current.DisplayRoot.Width = Application.Current.Host.Content.ActualWidth;
            DisplayManager.Current.DisplayRoot.Height = totalAreaHeight > 0 ? DisplayManager.Current.DisplayAreaHeight() : 0;

            HandleEx(mainWidth, ref delta_W, ref m_xEx);
            HandleEx(mainHeight, ref delta_H, ref m_yEx);

            DisplayManager.Current.ResizeDocks(delta_W, delta_H);

            main.Resize(delta_W, delta_H);

            VPDockingPanel root = VPDockingPanel.Root;
            root.Resize(delta_W, delta_H);
            
            //The following call is required to re-arrange the scale and width and height, beucase they may be not aligned...
            (Application.Current.RootVisual as UserControl).UpdateLayout();
        }

        /// <summary>
        /// handle extra
        /// </summary>
        private void HandleEx(double main, ref double delta, ref double extra)
        {
            // Stops the main display from absorbing more shrinking than it has. With main 300 and
            // delta -350, delta becomes -300 and 50 is added to extra. When main is already at
            // MinSize, growth first goes to extra: with extra 50, a delta of 80 becomes 30 and
            // extra 0, while a delta of 20 becomes 0 and leaves extra 30.
            if (-delta > main)
            {
                extra -= (main + delta);
                delta = -main;
            }
            else
            {
                if (MinSize == main)
                {
                    if (delta > extra)
                    {
                        delta -= extra;
                        extra = 0;
                    }
                    else
                    {
                        extra -= delta;//delta is negative, so -=
                        delta = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Blank docks never resize. Left and right docks keep their width and top and bottom docks
        /// keep their height, so only one axis follows the change. Sizes never drop below MinSize,
        /// and the scale is multiplied by the new over the old size: width 400 with dX 100 becomes
        /// 500 and ScaleX is multiplied by 1.25.
        /// </summary>
        public void Resize(double dX, double dY)
        {
            if (IsBlank && Docking.None != this.Docking)
                return;

            if (Docking.Left == this.Docking || Docking.Right == this.Docking)
            {
                dX = 0;
            }
            else if (Docking.Top == this.Docking || Docking.Bottom == this.Docking)
            {
                dY = 0;
            }

            //handle scale, the new width, height are calculated by this scale times the 
            //original width, height
            double newWidth = Math.Max(MinSize, Width + dX);
            double newHeight = Math.Max(MinSize, Height + dY);
            
            double displaySetting_width = Math.Max(MinSize, Width);
            double displaySetting_height = Math.Max(MinSize, Height);
            if (this.DisplaySettings.EnableScaling)
            {
                ScaleTransform s = m_containerPanel.RenderTransform as ScaleTransform;
                if (null == s)
                {
                    s = new ScaleTransform();
                    s.ScaleX = newWidth / displaySetting_width;
                    s.ScaleY = newHeight / displaySetting_height;
                    m_containerPanel.RenderTransform = s;
                }
                else
                {
                    s.ScaleX *= newWidth / displaySetting_width;
                    s.ScaleY *= newHeight / displaySetting_height;
                }
            }

            //handle scale layout
            m_containerPanel.Width = newWidth;
            m_containerPanel.Height = newHeight;
        }

        /// <summary>
        /// Resizes the displayContent when the size of availible area changes
        /// </summary>
        private void OnResized(object sender, System.EventArgs e)
        {
            // Subscribed only for main displays in AddContent and removed again in RemoveContent.
            CalcLayout();
        }

        private void OnClickClose(object sender, RoutedEventArgs ea)
        {
            // A docked display is undocked; anything else is closed by running the Abort command
            // with the close button as sender.
            if (m_docked)
            {
                RemoveDock();
            }
            else
            {
                CommandProcessor.ExecuteCmd("Abort", sender);
            }
        }
        private void RemoveContent()
        {
            // Removing a handler that was never added has no effect, so this is harmless for
            // popups and docks.
            Application.Current.Host.Content.Resized -= new EventHandler(OnResized);
            if (null != m_containerPanel.Parent)
            {
                (m_containerPanel.Parent as Panel).Children.Remove(m_containerPanel);
            }
        }

        public void Dispose()
        {

            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>  
        /// Dispose implementation for the IDispoable interface.  
        /// </summary>  
        /// <param name="disposing">A boolean used to condition code so that it is run only when this object is disposing (that is, disposing = true)</param>  
        protected virtual void Dispose(bool disposing)
        {
            // Runs once; a display whose content was never placed, such as a Blank one, only
            // records that it was disposed.
            if (disposing && !m_Disposed)
            {
                if (null != m_containerPanel)
                {
                    RemoveContent();
                    DoDispose(m_containerPanel);
                }

                m_Disposed = true;
            }
        }

        /// <summary>
        /// Nested panels are disposed before the panel itself is checked, and exceptions from any
        /// child's Dispose are swallowed so the remaining children are still disposed. Children are
        /// not removed from their panels.
        /// </summary>
        private static void DoDispose(Panel control)
        {
            foreach (object child in control.Children)
            {
                Panel panel = child as Panel;
                if (null != panel)
                {
                    DoDispose(panel);
                }

                IDisposable d = child as IDisposable;
                if (null != d)
                {
                    try
                    {
                        d.Dispose();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Guards Dispose(bool) so the content is removed and disposed only once.
        /// </summary>
        private bool m_Disposed = false;

        /// <summary>
        /// One coordinator per element that has animation resources, filled by
        /// InitializeConnectionsAndAnimations.
        /// </summary>
        Dictionary<FrameworkElement, AnimateCoordinator> m_animateCoordinators = new Dictionary<FrameworkElement, AnimateCoordinator>();

        /// <summary>
        /// Entries tie a connection key to its element and root group; GroupName and ElementName
        /// may be filled in after the entry is added.
        /// </summary>
        List<ElementTagMap> m_elementTagMaps = new List<ElementTagMap>();

        /// <summary>
        /// Keyed by element Name, by Name plus a resource suffix, or by a polarity connection id.
        /// </summary>
        private Dictionary<string, ITagValueUpdateSubscriber> m_connections = new Dictionary<string, ITagValueUpdateSubscriber>();

        /// <summary>
        /// Subscribers used to set the read only state depending on the user's access rights.
        /// </summary>
        private Dictionary<string, ITagStatusSubscriber> m_tagStatusSubscribers = new Dictionary<string, ITagStatusSubscriber>();

        /// <summary>
        /// Case-insensitive cache for FindObject; it holds null for names that were not found.
        /// </summary>
        private Dictionary<string, object> m_nameToObjectMap = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Starts as opaque white and is replaced by the parsed content's background when it is a
        /// solid color.
        /// </summary>
        private SolidColorBrush m_background = new SolidColorBrush(Colors.White);

        #region Private fields
        
        //handle extra
        private double m_xEx = 0;
        /// <summary>
        /// m_xEx and m_yEx carry space the main display could not absorb from one CalcDockLayout
        /// call to the next, adjusted by HandleEx.
        /// </summary>
        private double m_yEx = 0;

        /// <summary>
        /// By default, shows help if the display was not found in ramls folder. 
        /// Use this property to determine whether help should be shown.
        /// </summary>
        private bool m_isMissing = false;

        /// <summary>
        /// Indicates whether this is a popup display.
        /// </summary>
        private bool m_isPopup = false;
        /// <summary>
        /// Set by AddDock on the docked display and cleared by RemoveDock; decides what the close
        /// button does.
        /// </summary>
        private bool m_docked = false;
        /// <summary>
        /// Set by InitializeScreen on success and by Blank.
        /// </summary>
        private bool m_Initialized = false;
        /// <summary>
        /// Read and written only through EVState under the lock.
        /// </summary>
        private EVDisplayState m_evState;

        /// <summary>
        /// Used to support dragging of a VPDisplay inside a containerPanel
        /// </summary>
        private bool m_isDragging = false;

        /// <summary>
        /// Used to support dragging of a VPDisplay inside a containerPanel
        /// </summary>
        private Point m_beginDragPosition;

        /// <summary>
        /// Local string used to retain the downloaded XAML content.
        /// </summary>
        private string m_downloadedXaml;

        /// <summary>
        /// The root element of the downloaded XAML content.
        /// </summary>
        private Panel m_downloadedContent;

        /// <summary>
        /// Null for plain downloads and for packages without a strings entry.
        /// </summary>
        private string m_strDownloadedStrings;

        /// <summary>
        /// Comes from the parsed markup in InitializeScreen, or is created by Blank; AddContent,
        /// the layout code and the property setter all use it.
        /// </summary>
        private DisplaySettings m_displaySettings;


        /// <summary>
        /// Canvas built by AddContent or AddDockContent that holds the content and, for popups and
        /// docks, its frame.
        /// </summary>
        private Panel m_containerPanel;
        /// <summary>
        /// The panel this display was added to, or the dock panel that now holds it.
        /// </summary>
        private Panel m_VisualParent;

        private string m_displayInstanceId;
        private string m_displayName;
        private string m_areaName;
        /// <summary>
        /// completed displayName with areaName.
        /// </summary>
        private string m_strDisplayPath;
        /// <summary>
        /// Set only by Blank; makes Resize skip docked placeholders.
        /// </summary>
        private bool m_Blank = false;


        /// <summary>
        /// Indicate whether the user is authorized to view this display.
        /// </summary>
        private bool m_ViewAuthorized = false;

        /// <summary>
        /// Indicate whether the user is authorized to write values to this display.
        /// </summary>
        private bool m_WriteAuthorized = false;

        /// <summary>
        /// Displays can be invoked with parameters from the UI.
        /// Parameters are passed to displays with the URI Fragments.
        /// </summary>
        private string m_displayParameters = null; // Will not be null
        /// <summary>
        /// Store the parameter file name.
        /// </summary>
        private string m_ParamFileName = null;

        /// <summary>
        /// Used only by EVState.
        /// </summary>
        private object m_synchronizationObject = new object();
        #endregion

    }
}
