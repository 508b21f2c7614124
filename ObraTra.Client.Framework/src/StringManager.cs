using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.ServiceModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using ObraTra.Client.Framework.ObraTraStringService;
using ObraTra.Client.StringServer;
using ObraTra.Client.Toolkit;

using ObraTra.Util;
using ObraTra.Client.API;

namespace ObraTra.Client.Framework
{
    /// <summary>
    /// Manages the strings for all of the Displays (including the String IDs, etc.)
    /// A single instance is created for every ApplicationManager instance. 
    /// This class provides methods to indicate that a Display is available, to
    /// indicate that a Display is no longer available. This class also utilizes
    /// the Reassemble String functionality to reassemble strings taht are returned
    /// by the ObraTra String Server for the strings defined within a Display
    /// XML file.
    /// </summary>
    public class StringManager : IDisposable
    {
        #region Members
        // The synchronization object for the Locks used to synchronize access
        // to data structures and state variables.
        private object m_synchronizationObject = new object();

        // True once the instance has been disposed.
        private bool m_bDisposed;

        /// <summary>
        /// This member provides a 2 dimensional key to a value.
        /// 1: LocaleID 2: Display Instance ID + DisplayParameters
        ///
        /// The key is a combination of the LocaleID and the DisplayID.
        /// 
        /// The value stored in the dictionary is a DisplayStringIDTable. 
        /// The DisplayStringIDTable optimizes access to the Display String ID
        /// that are associated with each Master Object (for Notification 
        /// purposes) as well as making it easier to reassemble the strings
        /// for these Display String IDs using the placeholder objects that
        /// were setup in the call to LoadDisplayContentAsync( ).
        /// </summary>
        private LocaleIDTable m_localeIDTable;

        /// <summary>
        /// This member provides the connection to the String Service (e.g. the
        /// ObraTra String Server or another entity that implements the ObraTra)
        /// String Server Interface.
        /// </summary>
        private IStringServiceProxy m_iStringServiceProxy;

        /// <summary>
        /// This member is set to true when the response from the String Server has returned for parse parameter.
        /// </summary>
        public bool m_bParseParameterFinished;

        /// <summary>
        /// This event is triggered when parameter has been set to displaymanger.
        /// </summary>
        public event EventHandler EMV_ParameterSetToDisplayMangerEvent;

        #endregion Members

        /// <summary>
        /// This method initializes a new instance of the StringManager class.
        /// </summary>
        /// <param name="displayManager">
        /// The Display Manager (e.g. an instance of the DisplayManager class).
        /// </param>
        public StringManager(DisplayManager displayManager)
        {
            this.m_localeIDTable = new LocaleIDTable();

            this.m_bParseParameterFinished = false;

            // All four completion events are wired once here for the lifetime of the proxy. They
            // are not unhooked in Dispose.
            this.m_iStringServiceProxy = StringServiceClassFactory.CreateInstance(displayManager);

            this.m_iStringServiceProxy.EMV_SubscribeImmediateAsyncCompletedEvent += new EMV_SubscribeImmediateAsyncCompletedCallback(this.EMV_SubscribeImmediateAsyncCompletedCallback);
            this.m_iStringServiceProxy.EMV_ParseParameterAsyncCompletedEvent += new EMV_ParseParameterAsyncCompletedCallback(this.EMV_ParseParameterAsyncCompletedCallback);
            this.m_iStringServiceProxy.EMV_SubscribeDeferredAsyncCompletedEvent += new EMV_SubscribeDeferredAsyncCompletedCallback(this.EMV_SubscribeDeferredAsyncCompletedCallback);
            this.m_iStringServiceProxy.EMV_UpdateAsyncCompletedEvent += new EMV_UpdateAsyncCompletedCallback(this.EMV_UpdateAsyncCompletedCallback);
        }

        /// <summary>
        /// This method finalizes an instance of the StringManager class.
        /// </summary>
        ~StringManager()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// This method releases all of the resources that are used by an instance of the StringManager class.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This method disposes of the contained objects in an instance of the Framework class.
        /// </summary>
        /// <param name="bDisposing">
        /// True if the call is being made from a function that release all of the resources
        /// that are used by an instance of the Framework class. False if the call is being
        /// made from the finalize function.
        /// </param>
        protected virtual void Dispose(bool bDisposing)
        {
            if (this.m_bDisposed == true)
            {
                return;
            }

            // Managed members are released only on an explicit Dispose. The finalizer path touches
            // nothing else.
            if (bDisposing == true)
            {
                if (this.m_localeIDTable != null)
                {
                    this.m_localeIDTable.Dispose();
                    this.m_localeIDTable = null;
                }

                if (this.m_iStringServiceProxy != null)
                {
                    // The proxy is disposed through IDisposable, and the reference is not cleared.
                    // Dispose runs only once because of m_bDisposed.
                    IDisposable iDisposable = this.m_iStringServiceProxy as IDisposable;
                    iDisposable.Dispose();
                }
            }

            this.m_bDisposed = true;
        }

        /// <summary>
        /// This method adds a display to the cache.
        /// </summary>
        /// <param name="nLocaleID">
        /// The LocaleID for the Display to be added into the cache.
        /// </param>
        /// <param name="display">
        /// The Display that is to be added to the cache.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// Display is null.
        /// </exception>
        public void AddDisplay(long nLocaleID, Display display)
        {
            string displayInstanceId;
            DisplayInstanceIDTable displayInstanceIDTable;
            DisplayInstanceIDInformation displayInstanceIDInformation;
            bool bLoadResult;
            ILocalStringService iLocalStringService;
            EMVClientInfo emvClientInfo;

            // The table checks and the immediate subscription run under one lock, so a concurrent
            // Add or Remove for the same display cannot interleave with them.
            lock (this.m_synchronizationObject)
            {
                displayInstanceId = display.DisplayInstanceId;

                // Check to see if the LocaleID has been defined in the DisplayLocaleIDTable.
                // If so, check to see if the Display has already been loaded into the
                // Display Instance ID Table (it might have been added, removed and then
                // added again), and if so, remove it first before adding it back in.
                if (this.m_localeIDTable.GetTableValue(nLocaleID, out displayInstanceIDTable) == true)
                {
                    // Check to see if the Display has been loaded.
                    if (displayInstanceIDTable.GetTableValue(displayInstanceId, display.DisplayParameters, out displayInstanceIDInformation) == true)
                    {
                        displayInstanceIDTable.Remove(displayInstanceId, display.DisplayParameters);
                        displayInstanceIDInformation = null;
                    }
                }
                else
                {
                    displayInstanceIDTable = new DisplayInstanceIDTable();
                    this.m_localeIDTable.Add(nLocaleID, displayInstanceIDTable);
                }

                // A display with no strings content gets no cache entry, so later UpdateDisplay
                // calls for it set NoEVInformationDefined and return.
                if (string.IsNullOrEmpty(display.StringsContent) == false)
                {
                    displayInstanceIDInformation = new DisplayInstanceIDInformation(new List<SID>(), new Dictionary<string, SID>(StringComparer.OrdinalIgnoreCase), new DisplayStringIDTable());

                    // This call initializes the collections that are in the DisplayStringIDTable instance and
                    // parses the XML from display.StringsContent that contains the Display String IDs
                    // and adds them to the collections inside the DisplayStringIDTable instance.
                    bLoadResult = displayInstanceIDInformation.DisplayStringIDTable.Load(nLocaleID, display.StringsContent, displayInstanceIDInformation.ImmediateDisplayStringIDs);
                    // When loading fails, the locale table may already have been created, but no
                    // display entry is added and no subscription is made.
                    if (bLoadResult == false)
                    {
                        Trace.WriteLine("StringManager.AddDisplay( ): The call to DisplayStringIDTable.Load( ) failed.");
                        return;
                    }

                    // Add the Display Instance ID. Although we cannot guarantee that the Display with Display Instance ID
                    // is valid at this instance, we can insure that the display is always in the cache if it has been
                    // valid in the past.
                    displayInstanceIDTable.Add(displayInstanceId, display.DisplayParameters, displayInstanceIDInformation);

                    // Update the display path and display strings content if the iLocalStringService instance available
                    iLocalStringService = this.m_iStringServiceProxy as ILocalStringService;

                    if (iLocalStringService != null)
                    {
                        iLocalStringService.SetDisplayInformation(display.DisplayPath, display.StringsContent, DisplayManager.BaseURL);
                    }

                    emvClientInfo = new EMVClientInfo(nLocaleID, display, displayInstanceIDInformation);
                    this.m_iStringServiceProxy.EMV_SubscribeImmediateAsync(CultureInfo.CurrentCulture.ToString(), nLocaleID, display.DisplayPath, display.DisplayParameters, emvClientInfo);
                }
            }
        }

        /// <summary>
        /// This method check the parameters of a display and pass them to the IStringServiceProxy.
        /// </summary>
        /// <param name="nLocaleID">
        /// The LocaleID for the Display to be added into the cache.
        /// </param>
        /// <param name="display">
        /// The Display that is to be added to the cache.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// Display is null.
        /// </exception>
        public void ParseParameter(long nLocaleID, Display display)
        {
            // This flag is reset outside the lock and set to true only by a successful parse
            // reply. Cancelled or failed parse calls leave it false.
            this.m_bParseParameterFinished = false;

            string displayInstanceId;
            DisplayInstanceIDTable displayInstanceIDTable;
            DisplayInstanceIDInformation displayInstanceIDInformation;
            ILocalStringService iLocalStringService;
            EMVClientInfo emvClientInfo;

            lock (this.m_synchronizationObject)
            {
                displayInstanceId = display.DisplayInstanceId;

                // Check to see if the LocaleID has been defined in the DisplayLocaleIDTable.
                // If so, check to see if the Display has already been loaded into the
                // Display Instance ID Table (it might have been added, removed and then
                // added again), and if so, remove it first before adding it back in.
                if (this.m_localeIDTable.GetTableValue(nLocaleID, out displayInstanceIDTable) == true)
                {
                    // Check to see if the Display has been loaded.
                    if (displayInstanceIDTable.GetTableValue(displayInstanceId, display.DisplayParameters, out displayInstanceIDInformation) == true)
                    {
                        displayInstanceIDTable.Remove(displayInstanceId, display.DisplayParameters);
                        displayInstanceIDInformation = null;
                    }
                }
                else
                {
                    displayInstanceIDTable = new DisplayInstanceIDTable();
                    this.m_localeIDTable.Add(nLocaleID, displayInstanceIDTable);
                }

                if (string.IsNullOrEmpty(display.ParameterFileName) == false || display.ParameterTable != null)
                {
                    // Update the display path and display strings content if the iLocalStringService instance available
                    iLocalStringService = this.m_iStringServiceProxy as ILocalStringService;

                    if (iLocalStringService != null)
                    {
                        iLocalStringService.SetDisplayInformation(display.DisplayPath, display.StringsContent, DisplayManager.BaseURL);
                    }

                    // This information object and the client info built from it are not stored.
                    // Only the display is passed to the proxy, and it comes back to the callback
                    // as UserState.
                    displayInstanceIDInformation = new DisplayInstanceIDInformation(new List<SID>(), new Dictionary<string, SID>(StringComparer.OrdinalIgnoreCase), new DisplayStringIDTable());
                    emvClientInfo = new EMVClientInfo(nLocaleID, display, displayInstanceIDInformation);
                    this.m_iStringServiceProxy.ParseParameter(nLocaleID, display.DisplayPath, display.DisplayParameters, display);
                }
            }
        }

        /// <summary>
        /// This method removes a display from the cache.
        /// </summary>
        /// <param name="nLocaleID">
        /// The LocaleID for the Display to be removed from the cache.
        /// </param>
        /// <param name="display">
        /// The Display that is to be removed from the cache.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// Display is null.
        /// </exception>
        public void RemoveDisplay(long nLocaleID, Display display)
        {
            lock (this.m_synchronizationObject)
            {
                DisplayInstanceIDTable displayInstanceIDTable;
                bool bResult;
                string displayInstanceId;

                // Marking the display first makes any update reply still in flight return without
                // touching it.
                display.EVState = EVDisplayState.NoEVInformationDefined;

                bResult = this.m_localeIDTable.GetTableValue(nLocaleID, out displayInstanceIDTable);

                // If the LocaleID didn't exist, the DisplayInstanceID must also not exist, so
                // there is nothing to remove.
                displayInstanceId = display.DisplayInstanceId;

                // Remove the Display. The String ID Table is freed up for garbage collection.
                if (bResult == true)
                {
                    displayInstanceIDTable.Remove(displayInstanceId, display.DisplayParameters);
                }
            }
        }

        /// <summary>
        /// This method removes all of the Displays for a specific locale from the cache.
        /// </summary>
        /// <param name="nLocaleID">
        /// The LocaleID for which all of the Displays are to be removed from the cache.
        /// </param>
        public void RemoveAllDisplays(long nLocaleID)
        {
            lock (this.m_synchronizationObject)
            {
                DisplayInstanceIDTable displayInstanceIDTable;
                bool bResult;

                bResult = this.m_localeIDTable.GetTableValue(nLocaleID, out displayInstanceIDTable);

                // Remove all of the Displays for this Locale ID.
                if (bResult == true)
                {
                    displayInstanceIDTable.RemoveAll();
                }
            }
        }

        /// <summary>
        /// This method issues an update call to the String Server. If the update call completes
        /// asynchronously, the String Manager will raise Display-specific events to trigger updates
        /// to the Display.
        /// </summary>
        /// <param name="nLocaleID">
        /// The LocaleID for the Display to be updated.
        /// </param>
        /// <param name="display">
        /// The Display that is to be updated.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// Display is null.
        /// </exception>
        public void UpdateDisplay(long nLocaleID, Display display)
        {
            DisplayInstanceIDInformation displayInstanceIDInformation;
            bool bResult;

            // Only the cache lookup is locked. The request goes out after the lock is released, so
            // it is not sent while the lock is held.
            lock (this.m_synchronizationObject)
            {
                bResult = this.GetDisplayInstanceIDInformation(nLocaleID, display, out displayInstanceIDInformation);
                if (bResult == false)
                {
                    // With no cached strings the display is marked as having no string
                    // information, and no request is made.
                    display.EVState = EVDisplayState.NoEVInformationDefined;
                    return;
                }
            }

            EMVClientInfo emvClientInfo = new EMVClientInfo(nLocaleID, display, displayInstanceIDInformation);
            // DateTime.Now is the local time of the request. The reply comes back in
            // EMV_UpdateAsyncCompletedCallback with this client info.
            this.m_iStringServiceProxy.EMV_UpdateAsync(CultureInfo.CurrentCulture.ToString(), nLocaleID, display.DisplayPath, display.DisplayParameters, DateTime.Now, emvClientInfo);
        }

        /// <summary>
        /// this method issues a deferrtal call to the String Server.
        /// </summary>
        /// <param name="nLocaleID">
        /// The LocaleID for the Display.
        /// </param>
        /// <param name="display">
        /// The Display that is to be updated.
        /// </param>
        /// <param name="displayStringIDs">
        /// An array of Display String IDs that need deferrtal service.
        /// </param>
        /// <param name="displayStringIDStatusCodes">
        /// An array of status codes for the Display String IDs.  This value specifies
        /// the deferral request state of initialized strings appearance of each 
        /// Display String IDs.
        /// </param>
        /// 
        /// <param name="initialStrings">
        /// An array of initialize strings. If the string of displayStringIDStatusCodes does not equal to StringManager::RequestDeferredStringStatus::InitialStringReturned for a given display string ID at a location in the array, then there is no initial string returned in this array for given Display String ID.
        /// </param>
        /// 
        public void RequestDeferredStrings(long nLocaleID, Display display, SID[] displayStringIDs, out RequestDeferredStringStatus[] displayStringIDStatusCodes, out string[] initialStrings)
        {
            if (display == null)
            {
                throw new ArgumentNullException("display");
            }

            if (displayStringIDs == null)
            {
                throw new ArgumentNullException("displayStringIDs");
            }

            // An empty ID array yields null outputs rather than empty arrays, and so does a
            // display that is not in the cache.
            if(displayStringIDs.Length == 0)
            {
                displayStringIDStatusCodes = null;
                initialStrings = null;
            }
            else 
            {
                displayStringIDStatusCodes = new RequestDeferredStringStatus[displayStringIDs.Length];
                initialStrings = new string[displayStringIDs.Length];

                ObservableCollection<SID> deferredDisplayStingIDsToRequest = null;
                DisplayInstanceIDInformation displayInstanceIDInformation;

                lock (this.m_synchronizationObject)
                {
                    // The out arrays were allocated before this check but are replaced with null
                    // when the display is missing.
                    if (this.GetDisplayInstanceIDInformation(nLocaleID, display, out displayInstanceIDInformation) == false)
                    {
                        displayStringIDStatusCodes = null;
                        initialStrings = null;
                        return;
                    }

                    for (int i = 0; i < displayStringIDs.Length; i++)
                    {
                        EvaluationMode? evaluationMode;
                        List<StringFragment> listOfStringFragments;

                        if (displayInstanceIDInformation.DisplayStringIDTable.GetTableValue(displayStringIDs[i], out evaluationMode, out listOfStringFragments) == false)
                        {
                            displayStringIDStatusCodes[i] = RequestDeferredStringStatus.InitialStringNotReturned;
                            initialStrings[i] = null;
                            continue;
                        }

                        EvaluationMode? eM = evaluationMode;
                        // Immediate strings are already covered by the immediate subscription, so
                        // no deferred request is made for them.
                        if (eM.GetValueOrDefault() == EvaluationMode.Immediate && eM.HasValue == true)
                        {
                            displayStringIDStatusCodes[i] = RequestDeferredStringStatus.InitialStringNotReturned;
                            initialStrings[i] = null;
                            continue;
                        }

                        string displayStringIDKey = DisplayStringIDTable.FormatTableKey(displayStringIDs[i]);

                        // If a request for the deferred Display String ID has already been set, skip it - don't add it again
                        // because it's already been added. Since it's already been sent to the String Server, we don't need
                        // to send it again.
                        if (displayInstanceIDInformation.DeferredDisplayStringIDsCurrentlyInUse.ContainsKey(displayStringIDKey) == false)
                        {
                            displayInstanceIDInformation.DeferredDisplayStringIDsCurrentlyInUse.Add(DisplayStringIDTable.FormatTableKey(displayStringIDs[i]), displayStringIDs[i]);

                            if (deferredDisplayStingIDsToRequest == null)
                            {
                                deferredDisplayStingIDsToRequest = new ObservableCollection<SID>();
                            }
                            deferredDisplayStingIDsToRequest.Add(displayStringIDs[i]);

                            // get the string - this has to be called under a Lock
                            if (this.ReassembleStringForDisplayStringID(listOfStringFragments, null, out initialStrings[i]) == false)
                            {
                                displayStringIDStatusCodes[i] = RequestDeferredStringStatus.InitialStringNotReturned;
                                initialStrings[i] = null;
                                continue;
                            }
                            else
                            {
                                displayStringIDStatusCodes[i] = RequestDeferredStringStatus.InitialStringReturned;
                            }
                        }
                        else
                        {
                            displayStringIDStatusCodes[i] = RequestDeferredStringStatus.InitialStringNotReturned;
                            initialStrings[i] = null;
                        }
                    }
                }

                // A single deferred subscription carries only the IDs newly added to the in-use
                // set on this call.
                if (deferredDisplayStingIDsToRequest != null && deferredDisplayStingIDsToRequest.Count > 0)
                {
                    EMVClientInfo emvClientInfo = new EMVClientInfo(nLocaleID, display, displayInstanceIDInformation);
                    this.m_iStringServiceProxy.EMV_SubscribeDeferredAsync(CultureInfo.CurrentCulture.ToString(), nLocaleID, display.DisplayPath, display.DisplayParameters, deferredDisplayStingIDsToRequest, emvClientInfo);
                }
            }
        }

        /// <summary>
        /// This method is called when the application developer changes the client
        /// polling rate using a method on ObraTraApp (so it can be sent to the ObraTra
        /// String Server. The value is passed to the ObraTra String Server so it can
        /// be used to calculate the optimal DBPoll Intervals based upon the type of connections
        /// being used to access the ObraTra hosts and the ObraTra hosts that are being accessed.
        /// 
        /// A client polling rate of 0 instructts the ObraTra String Server to automatically
        /// calculate the polling rate.
        /// </summary>
        public void NotifyClientPollingRateChanged(int nClientPollingRate)
        {
            ILocalStringService iLocalStringService = this.m_iStringServiceProxy as ILocalStringService;
            if (iLocalStringService != null)
            {
                // A rate of 0 lets the server choose the rate. Proxies that are not local string
                // services ignore this call.
                iLocalStringService.SetClientPollingRate(nClientPollingRate);
            }
        }

        #region Non-Public Methods
        /// <summary>
        /// This method returns a Display Instance ID Information structure from the cache.
        /// </summary>
        /// <param name="nLocaleID">
        /// The desired locale ID used as the key into the cache.
        /// </param>
        /// <param name="display">
        /// The Display for which the Display Instance ID Information structure is to
        /// be obtained.
        /// </param>
        ///
        /// <param name="displayInstanceIDInformation">
        /// A reference parameter to receive the DisplayInstanceIDInformation.
        /// </param>
        ///
        /// <return>
        /// True if a DisplayInstanceIDInformation structure has been cached for the specified Display
        /// with the specified locale.
        /// False if a DisplayInstanceIDInformation structure has not been cached for the specified Display
        /// with the specified locale.
        /// </return>
        private bool GetDisplayInstanceIDInformation(long nLocaleID, Display display, out DisplayInstanceIDInformation displayInstanceIDInformation)
        {
            DisplayInstanceIDTable displayInstanceIDTable;
            bool bResult;
            string displayInstanceId;

            displayInstanceIDInformation = null;
            bResult = this.m_localeIDTable.GetTableValue(nLocaleID, out displayInstanceIDTable);
            if (bResult == false || displayInstanceIDTable == null)
            {
                return false;
            }

            displayInstanceId = display.DisplayInstanceId;
            return displayInstanceIDTable.GetTableValue(displayInstanceId, display.DisplayParameters, out displayInstanceIDInformation);
        }

        /// <summary>
        /// Make sure title bar is updated, if present.
        /// </summary>
        /// <param name="display"></param>
        /// <param name="displayStringID"></param>
        /// <param name="strText"></param>
        /// <param name="objInDisplay"></param>
        /// <returns></returns>
        private bool UpdateHandledByTitleBar(Display display, SID displayStringID, string strText, object objInDisplay)
        {
            bool bIsTitleBarHandling = false;

            // Special logic to handle updates to the Title Bar.
            // __DISPLAY__.__TITLE__
            if (objInDisplay == null && string.CompareOrdinal(displayStringID.ON, "__DISPLAY__") == 0 && 
                string.CompareOrdinal(displayStringID.PN, "__TITLE__") == 0 )
            {
                // Special processing for the __DISPLAY__.__TITLE__
                // property to enable localization of popup Title Bars.
                bIsTitleBarHandling = true;

                if (display.IsPopup == false || display.Docking != Docking.None)
                {
                    return bIsTitleBarHandling;
                }

                DisplaySettings displaySettings = display.DisplaySettings;
                if (displaySettings != null)
                {
                    // TitleBarText is stored even when the title bar is hidden, so the localized
                    // text is there if the bar is shown later.
                    displaySettings.TitleBarText = strText;
                    if (displaySettings.TitleBar == false)
                    {
                        return bIsTitleBarHandling;
                    }

                    // Simplify logic on UI thread.
                    if (displaySettings.TitleBarText != null && displaySettings.TitleBarText.Length > 0)
                    {
                        PopupDisplay popupDisplay = null;
                        // The first PopupDisplay child of the container panel shows the caption.
                        // If none exists only the settings are updated.
                        foreach (UIElement uiElement in display.ContainerPanel.Children)
                        {
                            popupDisplay = uiElement as PopupDisplay;
                            if (popupDisplay != null)
                            {
                                break;
                            }
                        }

                        if (popupDisplay != null)
                        {
                            popupDisplay._captionText.Visibility = Visibility.Visible;
                            popupDisplay._captionText.Text = displaySettings.TitleBarText;
                        }
                    }
                }
            }
            return bIsTitleBarHandling;
        }

        /// <summary>
        /// Send the string to each master object.  The code compares first whether
        /// it should use the SetString or SetProperty interfaces since they are 
        /// different for MultiState or no MultiState.
        /// </summary>
        /// <param name="display"></param>
        /// <param name="displayStringID"></param>
        /// <param name="text"></param>
        private void NotifyObjectOfUpdate(Display display, SID displayStringID, string text)
        {
            object objInDisplay = display.FindObject(displayStringID.ON);

            if (this.UpdateHandledByTitleBar(display, displayStringID, text, objInDisplay))
            {
            }
            else
            {
                // Single-state subscribers get the property name and text. Multi-state subscribers
                // also get the state S. Objects that implement neither interface are ignored.
                if (displayStringID.IsMulti == false)
                {
                    IStringValueUpdateSingleStateSubscriber iSVUSSS = objInDisplay as
                        IStringValueUpdateSingleStateSubscriber;

                    if (iSVUSSS != null)
                    {
                        iSVUSSS.OnValueChanged(displayStringID.PN, text);
                    }
                }
                else
                {
                    IStringValueUpdateMultiStateSubscriber iSVUMSS = objInDisplay as
                        IStringValueUpdateMultiStateSubscriber;

                    if (iSVUMSS != null)
                    {
                        iSVUMSS.OnValueChanged(displayStringID.PN, displayStringID.S, text);
                    }
                }
            }
        }

        /// <summary>
        /// This function reassembles a string from the List of StringFragments. The encode token
        /// is passed in so that it can be quickly displayed in the UI - assuming the UI is already
        /// in the correct locale.
        /// </summary>
        /// <param name="listOfStringFragments">
        /// A list of StringFragment objects that make up the Display String ID.
        /// </param>
        /// <param name="strUpdatedText">
        /// A reference parameter that represents the updated text.
        /// </param>
        /// <returns>
        /// True if the function successfully reassembles the string.
        /// False otherwise.
        /// </returns>
        private bool ReassembleStringForDisplayStringID(List<StringFragment> listOfStringFragments, SIDR displayStringIDResult, out string strUpdatedText)
        {
            strUpdatedText = null;
            StringBuilder strText = new StringBuilder();

            int nStringFragmentIndex = 0;
            foreach (StringFragment stringFragment in listOfStringFragments)
            {
                StringLiteral sl = stringFragment as StringLiteral;
                if (sl != null)
                {
                    strText.Append(sl.Value);
                }
                else
                {
                    // Each non-literal fragment takes the next slot of the result arrays: SC[n]
                    // and V[n] line up with the n-th non-literal fragment, and literals do not
                    // advance n. For example, with fragments [literal "T=", variable, literal "C",
                    // variable] the variables use slots 0 and 1.
                    if (displayStringIDResult != null && nStringFragmentIndex < displayStringIDResult.SC.Count)
                    {
                        if (displayStringIDResult.SC[nStringFragmentIndex] == SC.Success)
                        {
                            strText.Append(displayStringIDResult.V[nStringFragmentIndex]);
                        }
                        // The value may be set even though the status code is not success; use it when present.
                        else if (!string.IsNullOrEmpty(displayStringIDResult.V[nStringFragmentIndex]))
                        {
                            strText.Append(displayStringIDResult.V[nStringFragmentIndex]);
                        }
                        else
                        {
                            this.AppendServerEvaluatedEmbeddedVariableTokenErrorString(stringFragment, ref strText);
                        }
                    }
                    else
                    {
                        // With no result, which is the case for initial deferred strings and
                        // failed requests, or with fewer status codes than variables, every
                        // remaining variable shows its error string.
                        this.AppendServerEvaluatedEmbeddedVariableTokenErrorString(stringFragment, ref strText);
                    }
                    nStringFragmentIndex++;
                }
            }

            strUpdatedText = strText.ToString();
            return true;
        }

        /// <summary>
        /// This method appends the error string in the ServerEvaluatedEmbeddedVariableToken into
        /// a string that is being build to display a string value. This function is called when
        /// the String Server does not return a value for the embedded variable.
        /// </summary>
        /// <param name="stringFragment">
        /// An object representing a portion of a string that may or may not be able to extracted
        /// from the string and sent to the ObraTra String Server.
        /// </param>
        /// <param name="strText">
        /// The string builder into which values are being appended.
        /// </param>
        private void AppendServerEvaluatedEmbeddedVariableTokenErrorString(StringFragment stringFragment, ref StringBuilder strText)
        {
            // Every non-literal fragment is treated as a ServerEvaluatedEmbeddedVariableToken
            // here.
            ServerEvaluatedEmbeddedVariableToken serverEvaluatedEmbeddedVariableToken = stringFragment as ServerEvaluatedEmbeddedVariableToken;
            strText.Append(serverEvaluatedEmbeddedVariableToken.ErrorString);
        }

        #endregion Non-Public Methods

        #region Callback Subroutines
        /// <summary>
        /// This subroutine is the callback method called by the ObraTraString Service when
        /// when the initialization call (EMV_SubscribeImmediateAsync) returns. This method
        /// handles failures, cancellations and various forms of partial success. But the goal
        /// is always to insure that the User Interface does not keep a Milieu Shield on the
        /// Display.
        /// </summary>
        /// <param name="callStatus">
        /// The state of the call (completed, cancelled or error).
        /// </param>
        /// <param name="statusCode">
        /// An enumeration value denoting the status code of the
        /// String Service call. Will be null if the call failed
        /// with an Exception or if it was cancelled.
        /// </param>
        /// <param name="objClientInfo">
        /// Client information. In the RIA String Service case this will be null because
        /// we are able to use the same Web service proxy object - and the ClientInfo is
        /// not needed.
        /// </param>
        private void EMV_SubscribeImmediateAsyncCompletedCallback(CallStatus callStatus, SSSC? statusCode, object objClientInfo)
        {
            // The display is released in the finally block whatever the outcome of the immediate
            // subscription, including cancellation and error. Values themselves are not applied
            // here.
            EMVClientInfo emvClientInfo = objClientInfo as EMVClientInfo;

            try
            {
                if (callStatus != null)
                {
                    // Check for cancellation.
                    if (callStatus.Cancelled == true)
                    {
                        Trace.WriteLine("EMV_SubscribeImmediateCompleted( ): The call to EMV_SubscribeImmediate( ) was cancelled.");
                        // The EMVState will be set to Available in the Finally Block.
                        return;
                    }

                    if (callStatus.Error != null)
                    {
                        Trace.WriteLine("EMV_SubscribeImmediateCompleted( ): The call to EMV_SubscribeImmediate( ) returned an error. Exception: " + callStatus.Error.Message);
                        // The EMVState will be set to Available in the Finally Block.
                        return;
                    }
                }
            }
            finally
            {
                // The String Manager's EMVState is used to indicate whether the Display
                // is available for display purposes. It is usally used to plan's inhibit/release
                // logic. When a call is made to UpdateDisplayAsync( ) the Display is
                // becomes Inhibited. This routine should always be called, even upon an error, to
                // make sure that the Display is always Released.
                if (emvClientInfo != null && emvClientInfo.Display != null)
                {
                    emvClientInfo.Display.EVState = EVDisplayState.Available;
                }
            }
        }

        /// <summary>
        /// Inform the display class whether received the initialized information from string server or not.
        /// </summary>
        /// <param name="callStatus"></param>
        /// <param name="statusCode"></param>
        /// <param name="objClientInfo"></param>
        /// <param name="statusCodes"></param>
        private void EMV_SubscribeDeferredAsyncCompletedCallback(CallStatus callStatus, SSSC? statusCode, object objClientInfo, ObservableCollection<SC> statusCodes)
        {
            if (callStatus != null)
            {
                // Check for cancellation.
                if (callStatus.Cancelled == true)
                {
                    Trace.WriteLine("EMV_SubscribeDeferredCompleted( ): The call to EMV_SubscribeDeferred( ) was cancelled.");
                }
                // Check for an Error.
                else if (callStatus.Error != null)
                {
                    Trace.WriteLine("EMV_SubscribeDeferredCompleted( ): The call to EMV_SubscribeDeferred( ) returned an error. Exception: " + callStatus.Error.Message);
                }
            }
        }

        private void EMV_ParseParameterAsyncCompletedCallback(CallStatus callStatus, SSSC? statusCode, EMV_ParseParameterCompletedEventArgs args)
        {
            // Check for a completed call.
            if (callStatus != null)
            {
                // Check for cancellation.
                if (callStatus.Cancelled == true)
                {
                    Trace.WriteLine("EMV_ParseParameterAsyncCompletedCallback( ): The call to EMV_ParseParameterAsyncCompletedCallback( ) was cancelled.");
                    return;
                }

                // Check for an Error.
                if (callStatus.Error != null)
                {
                    Trace.WriteLine("EMV_ParseParameterAsyncCompletedCallback( ): The call to EMV_ParseParameterAsyncCompletedCallback( ) returned an error. Exception: " + callStatus.Error.Message);
                    return;
                }
            }

            try
            {
                Display display = null;

                // UserState holds the Display passed to ParseParameter. args.nIndexs and
                // args.strTagNames are read as parallel arrays by position, and a duplicate tag
                // makes Add throw, which is caught and traced below. In that case the flag is not
                // set and the event is not raised.
                display = args.UserState as Display;
                
                // Add DisplayParameters from serber to display.
                int i = 0;
                foreach (int nTag in args.nIndexs)
                {
                    display.ParseParameterTagName.Add(nTag, args.strTagNames[i]);
                    i++;
                }

                // The flag is set before the event is raised, so handlers see parsing as finished.
                this.m_bParseParameterFinished = true;

                if (EMV_ParameterSetToDisplayMangerEvent != null)
                {
                    this.EMV_ParameterSetToDisplayMangerEvent(this, args);
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("EMV_ParseParameterAsyncCompletedCallback(): The call to EMV_ParseParameterAsyncCompletedCallback() returned an error. Exception:" + e.ToString());
            }
        }

        /// <summary>
        /// This method handles the completion of the EMV_UpdateAsync call.
        /// </summary>
        /// <param name="callStatus">
        /// The state of the call (completed, cancelled or error).
        /// </param>
        /// <param name="statusCode">
        /// An enumeration value denoting the status code of the
        /// String Service call. Will be null if the call failed
        /// with an Exception or if it was cancelled.
        /// </param>
        /// <param name="objClientInfo">
        /// Client information - set based upon the arguments set
        /// when the asynchronous call (i.e. EMV_UpdateAsync) was
        /// originally called.
        /// </param>
        /// <param name="values">
        /// An array of HSID results. This parameter will be null
        /// if the String Server failed (NOT the individual calls)
        /// of EMV_Update, or if the call the String Server EMV_Update
        /// was cancelled. 
        /// </param>
        private void EMV_UpdateAsyncCompletedCallback(CallStatus callStatus, SSSC? statusCode, object objClientInfo, ObservableCollection<SIDR> values)
        {
            IObraTra iViewPont = Application.Current as IObraTra;
            if (iViewPont != null)
            {
                if (iViewPont.ShuttingDown == true)
                {
                    return;
                }
            }


            EMVClientInfo emvClientInfo = objClientInfo as EMVClientInfo;
            Display display = null;

            try
            {
                display = emvClientInfo.Display;

                // Check for a completed call.
                if (callStatus != null)
                {
                    // Check for cancellation.
                    if (callStatus.Cancelled == true)
                    {
                        Trace.WriteLine("EMV_UpdateCompleted( ): The call to EMV_Update( ) was cancelled.");
                        this.UpdateDisplayDueToFailedRequest(emvClientInfo);
                        return;
                    }

                    // Check for an Error.
                    if (callStatus.Error != null)
                    {
                        Trace.WriteLine("EMV_UpdateCompleted( ): The call to EMV_Update( ) returned an error. Exception: " + callStatus.Error.Message);
                        this.UpdateDisplayDueToFailedRequest(emvClientInfo);
                        return;
                    }
                }

                IDisplayManagerHost iDisplayManagerHost = null;
                DisplayManager displayManager = null;
                iDisplayManagerHost = Application.Current as IDisplayManagerHost;
                if (iDisplayManagerHost != null)
                {
                    displayManager = iDisplayManagerHost.DisplayManager;

                    if (displayManager != null)
                    {
                        // A reply for a display the DisplayManager no longer holds is ignored. The
                        // finally block still marks the display Available.
                        if (displayManager.HasDisplay(display) == false)
                        {
                            return;
                        }
                    }
                }

                // statusCode is nullable. When callStatus is null the value is read directly, so a
                // missing status code throws InvalidOperationException, which the finally block
                // does not catch.
                switch (statusCode.Value)
                {
                    case SSSC.Success:
                    {
                        ObservableCollection<SIDR> displayStringIDs = values;

                        Dictionary<string, int> valuesStringIDs = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
                        List<List<StringFragment>> stringFragmentsListsForDisplayStringIDs = new List<List<StringFragment>>();

                        ObservableCollection<SID> deferredDisplayStringIDs = null;
                        List<List<StringFragment>> stringFragmentsListsForDeferrdDisplayStringIDs = null;

                        long nLocaleID;

                        lock (this.m_synchronizationObject)
                        {
                            // RemoveDisplay sets this state, so a reply that arrives after the
                            // display was removed is dropped under the lock.
                            if (display.EVState == EVDisplayState.NoEVInformationDefined)
                            {
                                // Just return;
                                return;
                            }

                            nLocaleID = emvClientInfo.LocaleID;
                            DisplayInstanceIDInformation displayInstanceIDInformation = emvClientInfo.DisplayInstanceIDInformation;
                            DisplayStringIDTable displayStringIDTable = displayInstanceIDInformation.DisplayStringIDTable;

                            if (displayStringIDTable == null)
                            {
                                return;
                            }

                            Dictionary<string, SID> deferredDisplayStringIDsCurrentlyInUse = displayInstanceIDInformation.DeferredDisplayStringIDsCurrentlyInUse;

                            // not sure this check is needed. but check it anyway
                            if (displayStringIDs != null)
                            {
                                for (int i = 0; i < displayStringIDs.Count; i++)
                                {
                                    SIDR displayStringIDResult = displayStringIDs[i];

                                    // Create an index of the Display String IDs for which the call to EMV_UpdateAsync succeeded.
                                    valuesStringIDs.Add(DisplayStringIDTable.FormatTableKey(displayStringIDResult.SID), 0);

                                    // GetStringFragments always adds exactly one entry, adding
                                    // null when the ID is not in the table, so this list stays
                                    // parallel to displayStringIDs.
                                    this.GetStringFragments(displayStringIDTable, displayStringIDResult.SID, stringFragmentsListsForDisplayStringIDs);
                                }

                                // Iterate through the Display String IDs that were originally downloaded and see if any of them
                                // were NOT returned as part of this call to EMV_UpdateAsync. Create a parallel collection of the
                                // Display String IDs that were not returned and their associated StringFragment lists. Do not remove
                                // these Display String IDs from the cache yet because new metadata might reference them...later
                                // following the complete of the call to EMV_UpdateAsync
                                foreach (KeyValuePair<string, SID> keyValuePair in deferredDisplayStringIDsCurrentlyInUse)
                                {
                                    if (valuesStringIDs.ContainsKey(keyValuePair.Key) == false)
                                    {
                                        if (deferredDisplayStringIDs == null)
                                        {
                                            deferredDisplayStringIDs = new ObservableCollection<SID>();
                                            stringFragmentsListsForDeferrdDisplayStringIDs = new List<List<StringFragment>>();
                                        }
                                        SID displayStringIDForDeferred = keyValuePair.Value;
                                        deferredDisplayStringIDs.Add(displayStringIDForDeferred);
                                        this.GetStringFragments(displayStringIDTable, displayStringIDForDeferred, stringFragmentsListsForDeferrdDisplayStringIDs);
                                    }
                                }
                            }
                            else if (deferredDisplayStringIDsCurrentlyInUse != null)
                            {
                                deferredDisplayStringIDs = new ObservableCollection<SID>();
                                stringFragmentsListsForDeferrdDisplayStringIDs = new List<List<StringFragment>>();
                                foreach (SID displayStringIDForDeferred in deferredDisplayStringIDsCurrentlyInUse.Values)
                                {
                                    deferredDisplayStringIDs.Add(displayStringIDForDeferred);
                                    this.GetStringFragments(displayStringIDTable, displayStringIDForDeferred, stringFragmentsListsForDeferrdDisplayStringIDs);
                                }
                            }
                        }

                        // The strings have to be reassembled and pushed into the DisplayObjects that contain
                        // the DOVs/DSIDs (outside of a lock, to prevent deadlocks)
                        if (displayStringIDs != null)
                        {
                            for (int i = 0; i < displayStringIDs.Count; i++)
                            {
                                SIDR displayStringIDResult = displayStringIDs[i];
                                SID displayStringID = displayStringIDResult.SID;
                                List<StringFragment> listOfStringFragments = stringFragmentsListsForDisplayStringIDs[i];
                                this.ReassembleStringAndNotifyObject(display, displayStringID, listOfStringFragments, displayStringIDResult);
                            }
                        }

                        if (deferredDisplayStringIDs != null)
                        {
                            for (int i = 0; i < deferredDisplayStringIDs.Count; i++)
                            {
                                SID displayStringID = deferredDisplayStringIDs[i];
                                List<StringFragment> listOfStringFragments = stringFragmentsListsForDeferrdDisplayStringIDs[i];
                                this.ReassembleStringAndNotifyObject(display, displayStringID, listOfStringFragments, null);
                            }

                            this.m_iStringServiceProxy.EMV_SubscribeDeferredAsync(CultureInfo.CurrentCulture.ToString(),
                                nLocaleID,
                                display.DisplayPath, display.DisplayParameters, deferredDisplayStringIDs, emvClientInfo);
                        }
                    }
                        break;
                    default:
                        this.UpdateDisplayDueToFailedRequest(emvClientInfo);
                        break;
                }
            }
            finally
            {
                // The String Manager's EMVState is used to indicate whether the Display
                // is available for display purposes. It is usally used to plan's inhibit/release
                // logic. When a call is made to UpdateDisplayAsync( ) the Display is
                // becomes Inhibited. This routine should always be called, even upon an error, to
                // make sure that the Display is always Released.
                display.EVState = EVDisplayState.Available;
            }
        }

        /// <summary>
        /// This method is called when the update has failed and the display can be updated without
        /// using the STE values.
        /// </summary>
        /// <param name="emvClientInfo">
        /// Client information - set based upon the arguments set
        /// when the asynchronous call (i.e. EMV_UpdateAsync) was
        /// originally called.
        /// </param>
        private void UpdateDisplayDueToFailedRequest(EMVClientInfo emvClientInfo)
        {
            long nLocaleID;
            Display display;
            DisplayInstanceIDInformation displayInstanceIDInformation;
            SID[] immediateDisplayStringIDs; 
            SID[] deferredDisplayStringIDs;
            DisplayStringIDTable displayStringIDTable;

            List<List<StringFragment>> immediateStringFragmentsListsForDisplayStringIDs = new List<List<StringFragment>>();
            List<List<StringFragment>> deferredStringFragmentsListsForDisplayStringIDs = new List<List<StringFragment>>();

            // Snapshots of the immediate and in-use deferred ID sets and their fragment lists are
            // taken under the lock. Notification uses only these copies after the lock is
            // released.
            lock (this.m_synchronizationObject)
            {
                nLocaleID = emvClientInfo.LocaleID;

                display = emvClientInfo.Display;
                displayInstanceIDInformation = emvClientInfo.DisplayInstanceIDInformation;
                displayStringIDTable = displayInstanceIDInformation.DisplayStringIDTable;

                immediateDisplayStringIDs = new SID[displayInstanceIDInformation.ImmediateDisplayStringIDs.Count];
                displayInstanceIDInformation.ImmediateDisplayStringIDs.CopyTo(immediateDisplayStringIDs);

                deferredDisplayStringIDs = new SID[displayInstanceIDInformation.DeferredDisplayStringIDsCurrentlyInUse.Count];
                displayInstanceIDInformation.DeferredDisplayStringIDsCurrentlyInUse.Values.CopyTo(deferredDisplayStringIDs, 0);

                // Need to reassemble all of the immediate and all of the deferred display string ids
                if (immediateDisplayStringIDs != null)
                {
                    foreach (SID displayStringID in immediateDisplayStringIDs)
                    {
                        this.GetStringFragments(displayStringIDTable, displayStringID, immediateStringFragmentsListsForDisplayStringIDs);
                    }
                }

                if (deferredDisplayStringIDs != null)
                {
                    foreach (SID displayStringID in deferredDisplayStringIDs)
                    {
                        this.GetStringFragments(displayStringIDTable, displayStringID, deferredStringFragmentsListsForDisplayStringIDs);
                    }
                }
            }

            if (immediateDisplayStringIDs != null)
            {
                for (int i = 0; i < immediateDisplayStringIDs.Length; i++)
                {
                    SID displayStringID = immediateDisplayStringIDs[i];
                    List<StringFragment> listOfStringFragments = immediateStringFragmentsListsForDisplayStringIDs[i];
                    // With no server values every embedded variable falls back to its error
                    // string, so the display still shows text after a failed or cancelled update.
                    this.ReassembleStringAndNotifyObject(display, displayStringID, listOfStringFragments, null);
                }
            }

            if (deferredDisplayStringIDs != null)
            {
                for (int i = 0; i < deferredDisplayStringIDs.Length; i++)
                {
                    SID displayStringID = deferredDisplayStringIDs[i];
                    List<StringFragment> listOfStringFragments = deferredStringFragmentsListsForDisplayStringIDs[i];
                    this.ReassembleStringAndNotifyObject(display, displayStringID, listOfStringFragments, null);
                }
            }
        }

        /// <summary>
        /// This method extracts the string fragments for a specific Display String ID from a Display String ID Table.
        /// The StringFragments are added to a parallel list to the Display String IDs is also built so that the String
        /// Manager can quickly associate strings built course lists of string fragments with the ON-->PN/MID->properties
        /// for which the EMV call was made.
        /// </summary>
        /// <param name="displayStringIDTable">
        /// This parameter is the Display String ID table that was previously built by parsing the XML that is returned from
        /// the call to LoadDisplayContentAsync( ).
        /// </param>
        /// <param name="displayStringID">
        /// This parameter specifies the Display String ID of the string fragments to be retrieved. The string fragments
        /// are stored in a DisplayStringTable, which is in turn stored in a DisplayInstanceIDTable structure that is
        /// then stored in a DisplayInstanceIDInformation structure accessible via the StringManager.
        /// </param>
        /// <param name="stringFragmentsListsForDisplayStringIDs">
        /// As this method is called for each Display String ID and accompanying response from the call to EMV_Update,
        /// a list of the Display String IDs is created as well as an accompanying parallel list of lists of string fragments
        /// for each Display String ID. This way strings can be later reassembled with the information from the StringFragments.
        /// </param>
        private void GetStringFragments(DisplayStringIDTable displayStringIDTable, SID displayStringID, List<List<StringFragment>> stringFragmentsListsForDisplayStringIDs)
        {
            EvaluationMode? evaluationMode;
            List<StringFragment> listOfStringFragments;
            // A missing ID still adds a null entry, which keeps the list parallel.
            // ReassembleStringAndNotifyObject skips null lists.
            if (displayStringIDTable.GetTableValue(displayStringID, out evaluationMode, out listOfStringFragments) == true)
            {
                stringFragmentsListsForDisplayStringIDs.Add(listOfStringFragments);
            }
            else
            {
                stringFragmentsListsForDisplayStringIDs.Add(null);
                string strMsg = string.Format("GetStringFragments( ): Cannot locate object '{0}' in Display String ID Table.", displayStringID.ON);
                Trace.WriteLine(strMsg);
            }
        }

        /// <summary>
        /// This method reassembles the string for the Display String ID and then notifies the Display Object that the
        /// string has changed. In fact, the String Manager does not talk to the Display Object directly - it talks to the
        /// owning Framework object.
        /// </summary>
        /// <param name="display">
        /// The DisplayInstance whose strings are to be processed.
        /// </param>
        /// <param name="displayStringID">
        /// The Display String ID to be processed.
        /// </param>
        /// <param name="listOfStringFragments">
        /// The List of String Fragments to be processed.
        /// </param>
        /// <param name="displayStringIDResult">
        /// SIDr result of a string update
        /// </param>
        private void ReassembleStringAndNotifyObject(Display display, SID displayStringID, List<StringFragment> listOfStringFragments, SIDR displayStringIDResult)
        {
            if (listOfStringFragments != null)
            {
                string strUpdatedText;
                bool bResult = this.ReassembleStringForDisplayStringID(listOfStringFragments, displayStringIDResult, out strUpdatedText);
                if (bResult == false)
                {
                    return;
                }
                else
                {
                    FrameworkElement containerPanel = display.ContainerPanel;

                    // A display without a container panel gets no notification.
                    if (containerPanel != null) 
                    {
                        // Notification must run on the UI thread of the container. Off that thread
                        // it is queued with BeginInvoke and runs later, after this method returns.
                        if (containerPanel.Dispatcher.CheckAccess() == false)
                        {
                            Action<Display, SID, string> a = this.NotifyObjectOfUpdate;
                            containerPanel.Dispatcher.BeginInvoke(a, new object[] { display, displayStringID, strUpdatedText });
                        }
                        else
                        {
                            this.NotifyObjectOfUpdate(display, displayStringID, strUpdatedText);
                        }
                    }
                }
            }
        }
        
        #endregion Callback Subroutines

        #region Public Properties

        /// <summary>
        /// This members is
        /// an object that
        /// implements the
        /// IStringServiceProxy.
        /// </summary>
        public IStringServiceProxy iStringServiceProxy
        {
            get
            {
                return this.m_iStringServiceProxy;
            }
        }
        #endregion Public Properties

        #region Public Enejums
        /// <summary>
        /// This enumeration is used to denote the deferral request status for the initial value of a particular 
        /// Display String ID. 
        /// </summary>
        public enum RequestDeferredStringStatus
        {
            InitialStringReturned,
            InitialStringNotReturned
        }

        #endregion Public Enums


        /// <summary>
        /// Set the time out period.
        /// </summary>
        /// <param name="nOperationTimeout"></param>
        internal void SetOperationTimeout(int nOperationTimeout)
        {
            // The timeout is forwarded only while a proxy exists.
            if (this.m_iStringServiceProxy != null)
	            this.m_iStringServiceProxy.SetWebRequestCommandTimeout(nOperationTimeout);
        }

    }
}
