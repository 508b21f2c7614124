/*
 * Collects VPCommmand objects for one page request and drives them through a staged,
 * callback-driven pipeline. ProcessQueue is the re-entry point: it starts the parameter file
 * download, macro downloads and display type checks, and each completion handler calls it again
 * until GetQueueStatus reports nothing pending. CompleteQueueProcessing then sends the Execute
 * commands, and CompleteDisplayProcessing applies aborts and orders the main and popup displays.
 * It then either renavigates the browser with the finished commands in the URL, or downloads,
 * initializes and shows the remaining displays through InitDisplays and ShowScreen.
 * ProcessQueueFromURL is a separate entry that checks and downloads each queued display directly,
 * and most stages swap in a rebuilt m_Queue rather than editing it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Permissions;
using System.Text;
using System.Windows.Browser;
using System.Windows.Controls;
using ObraTra.Client.API;
using ObraTra.Client.Toolkit;
using ObraTra.Client.Toolkit.Controls;

namespace ObraTra.Client.Framework
{
    public class CommandQueue
    {
        /// <summary>
        /// ProcessQueue acts on two values: NotStartedMacrosOrDisplays starts pending work, and
        /// None finishes the batch. InProgress means it waits for the next callback.
        /// </summary>
        private enum QueueStatus { None, NotStartedMacrosOrDisplays, InProgress, DoneWithErrors, Ready }
        
        /// <summary>
        /// URL-decoded area used for names that carry no area: abort targets, SetDisplay on display
        /// commands, command URL strings and the area= value of the renavigation URL.
        /// </summary>
        private string m_CurrentArea;
        /// <summary>
        /// Commands in request order, both pending and finished. Many methods replace this with a
        /// freshly built Queue instead of editing it, so a reference taken earlier can point at a
        /// queue that is no longer current.
        /// </summary>
        private Queue<VPCommmand> m_Queue = new Queue<VPCommmand>();
        /// <summary>
        /// Display that issued the commands; the string constructors leave it null. It is handed to
        /// the parameter file processor, removed by ProcessAbortMe and checked for write
        /// authorization in UpdateByMacroContent.
        /// </summary>
        private Display m_Display;
        /// <summary>
        /// Created once by StartParameterFileDownload. While it is null, a queued
        /// RequiresSubstitution command counts as not started.
        /// </summary>
        private ParameterFileProcessor m_ParamProcessor;
        /// <summary>
        /// Set by ProcessQueue; CheckDisplay_OnException uses it to tell a ProcessQueue batch from
        /// a ProcessQueueFromURL one.
        /// </summary>
        private bool m_InProgress;
        #region constructors

        /// <summary>
        /// Builds a single macro command from URL-encoded request values by quoting the decoded
        /// name ahead of the decoded parameters. For example, macroName "Plant%20Start" with
        /// parameters "x=1" gives the text "\"Plant Start\" x=1".
        /// </summary>
        public CommandQueue(string macroName, string areaName, string parameters)
        {
            this.m_CurrentArea = HttpUtility.UrlDecode(areaName);
            VPCommmand macroCmd = new VPCommmand(String.Format(CultureInfo.InvariantCulture, "\"{0}\" {1}", 
                HttpUtility.UrlDecode(macroName), HttpUtility.UrlDecode(parameters)), null);
            // When the text names no area, the area argument is used as passed, not the decoded
            // m_CurrentArea.
            if (null == macroCmd.Area) macroCmd.Area = areaName;
            this.m_Queue.Enqueue(macroCmd);
        }

        public CommandQueue(string newCommands, string area)
        {
            m_CurrentArea = HttpUtility.UrlDecode(area);
            if (null != newCommands)
            {
                // The text is decoded and trimmed as a whole, then split on '|' with empty pieces
                // dropped, so "A|B||C" yields A, B and C. The pieces themselves are not trimmed.
                string[] cmds = HttpUtility.UrlDecode(newCommands).Trim().Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                string command;
                VPCommmand cmd;
                for (int i = 0; i < cmds.Length; ++i)
                {
                    command = cmds[i];
                    // CreateDisplayCommand gets the raw area argument, and a null result is
                    // skipped.
                    cmd = VPCommmand.CreateDisplayCommand(command, area);
                    if (null != cmd) this.m_Queue.Enqueue(cmd);
                }
            }
        }

        public CommandQueue(Display display)
        {
            this.m_Display = display;
            // A command from outside any display runs in the page's area.
            this.m_CurrentArea = null != display ? display.AreaName : FrameworkUtils.GetArea();
            foreach (var d in DisplayManager.Current.AllDisplays())
            {
                // Each display already held by DisplayManager gets a command, so the queue
                // reflects what is on screen before new commands are added.
                var cmd = VPCommmand.CreateDisplayCommand(d, this.m_CurrentArea);
                if (null == cmd) continue;
                // Marked Completed so GetQueueStatus treats these commands as finished and
                // Commands2Url carries them into a renavigation URL.
                cmd.Status = VPCommandStatus.Completed;
                this.m_Queue.Enqueue(cmd);
            }
        }
        #endregion

        /// <summary>
        /// Filters by type: invalid, comment and ignore commands are dropped, and every other type
        /// is queued in arrival order.
        /// </summary>
        public void EnqueueCommand(VPCommmand cmd)
        {
            switch (cmd.CommandType)
            {
                case VPCommandType.Invalid:
                case VPCommandType.Comment:
                    break;//ignore invalid commands and comment commands.
                case VPCommandType.Ignore:
                    break;
                // ProcessAbort later aborts by name when the command's Display is null, and
                // otherwise aborts the queue's own display.
                case VPCommandType.Abort:
                    this.m_Queue.Enqueue(cmd);
                    cmd.SetDisplayForAbort();
                    break;
                default:
                    this.m_Queue.Enqueue(cmd);
                    break;
            }
        }
        /// <summary>
        /// Wraps each split piece in a VPCommmand bound to the display and passes it through the
        /// EnqueueCommand type filter.
        /// </summary>
        private void Enqueue(IEnumerable<string> commands, Display display)
        {
            foreach (string command in commands)
            {
                this.EnqueueCommand(new VPCommmand(command, display));
            }
        }

        /// <summary>
        /// Entry for raw command text, which may hold several commands separated by newlines or ';'
        /// and '#' parameter references.
        /// </summary>
        public void Enqueue(string command, Display display)
        {
            if (string.IsNullOrEmpty(command)) return;
            // Without a display there are no parameters to substitute: the text is taken as it is.
            if (null != display && 0 <= command.IndexOf('#'))
            {
                // Substitution can happen now when the display has no parameter file or its table
                // is already loaded. The substituted text is then split like plain text.
                if (string.IsNullOrEmpty(display.ParameterFileName) || display.ParameterTable != null)
                {
                    this.Enqueue(SplitCommand(display.SubstituteParameters(command)),display);
                }
                else
                {
                    // Otherwise the whole unsplit text waits as one RequiresSubstitution command.
                    // GetQueueStatus sees it, ProcessQueue starts the file download, and
                    // OnParameterFileDownloaded expands it in its place.
                    this.EnqueueCommand(VPCommmand.CreateSubstitutableCommand(command, display));
                }
            }
            else
            {
                // Text with no '#', or with no display, is split without substitution.
                this.Enqueue(SplitCommand(command),display);
            }
        }

        /// <summary>
        /// Splits first on newlines, then on ';', and trims each piece: "A; B\nC" yields "A", "B"
        /// and "C". The trims also remove a trailing '\r' from CRLF text. Empty pieces, as from
        /// "A;;B", are yielded as empty strings. Evaluation is lazy, one piece per iteration.
        /// </summary>
        private static IEnumerable<string> SplitCommand(string command)
        {
            string[] lines = command.Trim().Split(new char[] { '\n' });
            foreach (string line in lines)
            {
                string[] strs = line.Trim().Split(new char[] { ';' });
                foreach (string s in strs)
                {
                    yield return s.Trim();
                }
            }
        }

        /// <summary>
        /// Runs at most once, because RequireParamFileDownload turns false once m_ParamProcessor is
        /// set. Both callbacks given to the processor end in ProcessQueue.
        /// </summary>
        private void StartParameterFileDownload() 
        {
            if (this.RequireParamFileDownload)
            {
                this.m_ParamProcessor = new ParameterFileProcessor(this.m_Display,
                    this.OnParameterFileDownloadException, this.OnParameterFileDownloaded);
                this.m_ParamProcessor.StartDownload();
            }
        }
        private void OnParameterFileDownloaded()
        {
            // The callback may arrive off the UI thread. It re-posts itself to the dispatcher and
            // returns, so the queue work and ProcessQueue run on the UI thread.
            if (!DisplayManager.IsUIThread)
            {
                DisplayManager.Current.DisplayRoot.Dispatcher.BeginInvoke(
                    new Action(this.OnParameterFileDownloaded));
                return;
            }
            Queue<VPCommmand> q;
            lock (this.m_Queue)
            {
                q = this.m_Queue;
                // Swapped before the loop because Enqueue writes into m_Queue. Each deferred
                // command is thereby replaced in place by the split pieces of its
                // SubstitutedCommand, while other commands are copied across in order.
                this.m_Queue = new Queue<VPCommmand>();
                while (0 < q.Count)
                {
                    VPCommmand cmd = q.Dequeue();
                    if (VPCommandType.RequiresSubstitution == cmd.CommandType)
                    {
                        this.Enqueue(SplitCommand(cmd.SubstitutedCommand), cmd.Display);
                    }
                    else
                    {
                        this.m_Queue.Enqueue(cmd);
                    }
                }
            }
            // With no RequiresSubstitution command left, the next status check can move on to
            // macros, displays or completion.
            this.ProcessQueue();
        }
        /// <summary>
        /// Reports the failure, then carries on as if the download had succeeded. The deferred
        /// commands are still expanded from SubstitutedCommand, so GetQueueStatus does not stay at
        /// InProgress because of them.
        /// </summary>
        private void OnParameterFileDownloadException(Exception ex)
        {

            ShowDialogMessage("Parameter file download failed [" + this.m_Display.ParameterFileName + "]: \n" + ex.Message, MessageType.Error);
            this.OnParameterFileDownloaded();
        }
        /// <summary>
        /// Scans the whole queue. A RequiresSubstitution command with no processor, a macro command
        /// with no MacroProcessor, or a NotStarted display returns NotStartedMacrosOrDisplays at
        /// once. Otherwise, a remaining substitution or macro command or an InProgress display
        /// gives InProgress, and anything else gives None. Example: [Display Completed, Macro with
        /// processor] gives InProgress.
        /// </summary>
        private QueueStatus GetQueueStatus 
        {
            get
            {
                QueueStatus res = QueueStatus.None;
                lock (this.m_Queue)
                {
                    foreach (VPCommmand cmd in this.m_Queue)
                    {
                        if (VPCommandType.RequiresSubstitution == cmd.CommandType)
                        {
                             if (null == this.m_ParamProcessor) return QueueStatus.NotStartedMacrosOrDisplays;
                            res = QueueStatus.InProgress;
                        }
                        if (VPCommandType.Macro == cmd.CommandType)
                        {
                            if (null == cmd.Macro) return QueueStatus.NotStartedMacrosOrDisplays;
                            res = QueueStatus.InProgress;
                        }
                        if (VPCommandType.Display == cmd.CommandType)
                        {
                            switch (cmd.Status)
                            {
                                case VPCommandStatus.NotStarted:
                                    return QueueStatus.NotStartedMacrosOrDisplays;
                                case VPCommandStatus.InProgress:
                                    res = QueueStatus.InProgress;
                                    break;
                            }
                        }
                    }
                }
                return res;
            }
        }
        
        /// <summary>
        /// Set by ProcessQueue and not cleared by any method here.
        /// </summary>
        public bool InProgress
        {
            get { return this.m_InProgress; }
        }
        
        /// <summary>
        /// Keeps only the commands whose display is neither initialized nor Failed, then downloads
        /// each of those displays. Results come back through OnDisplayDownloaded or
        /// OnDisplayException into ProcessOnDisplayAction, which schedules InitDisplays once
        /// nothing is pending.
        /// </summary>
        public void ProcessQueueForPopUp()
        {
            Queue<VPCommmand> previousQueue = this.m_Queue;
            this.m_Queue = new Queue<VPCommmand>();
            foreach (var c in previousQueue)
            {
                if (!c.Display.Initialized && VPCommandStatus.Failed != c.Status)
                {
                    this.m_Queue.Enqueue(c);
                }
                
            }

            foreach (VPCommmand cmd in this.m_Queue)
            {
                Display display = cmd.Display;
                display.OnDownloaded += this.OnDisplayDownloaded;
                display.OnException += this.OnDisplayException;
                // The status is set before Download so that ProcessOnDisplayAction counts this
                // display as pending. A synchronous throw marks it Failed, which counts as
                // finished.
                try
                {
                    cmd.Status = VPCommandStatus.InProgress;
                    display.Download();
                }
                catch
                {
                    cmd.Status = VPCommandStatus.Failed;
                }
            }
        }
        /// <summary>
        /// Alternative entry that does not go through ProcessQueue. Each queued display is marked
        /// InProgress and has its type checked, and OnDisplayCheckedFromURL then downloads it or
        /// records the failure. Unless the server is a panel view, the display's parameter content
        /// is parsed first.
        /// </summary>
        public void ProcessQueueFromURL()
        {
            Display display;
            foreach (VPCommmand cmd in this.m_Queue)
            {
                display = cmd.Display;
                if (!DisplayManager.Current.IsObraTraServerAPanelView)
                {
                    DisplayManager.Current.ParseParameterContent(display);
                }
                display.OnDisplayChecked += this.OnDisplayCheckedFromURL;
                display.OnException += this.CheckDisplay_OnException;
                try
                {
                    cmd.Status = VPCommandStatus.InProgress;
                    display.CheckDisplayType();
                }
                catch
                {
                    cmd.Status = VPCommandStatus.Failed;
                }
            }
        }
        private void OnDisplayCheckedFromURL(Display sender)
        {
            // A display whose command has already left the queue is ignored.
            VPCommmand cmd = this.GetDisplayCommand(sender);
            if (cmd != null)
            {
                Display display = cmd.Display;
                // The check handlers are detached before downloading, so a later download error
                // reaches OnDisplayException rather than CheckDisplay_OnException.
                display.OnDisplayChecked -= this.OnDisplayCheckedFromURL;
                display.OnException -= this.CheckDisplay_OnException;
                // When the page's main display (undocked, not a popup) cannot be shown, the info
                // panel tells so in its place; other displays report it in a dialog.
                if (display.IsMissing && Docking.None == display.Docking && !display.IsPopup)
                {
                    DisplayManager.Current.ShowNotFound(display.AreaName, display.DisplayName);
                    // Marked Failed so that InitDisplays drops it and the other displays are not
                    // held up.
                    this.ProcessOnDisplayAction(display, VPCommandStatus.Failed);
                }
                else if (display.IsMissing)
                {
                    // A missing or unauthorized display that is not the main one goes through
                    // OnDisplayException, which marks it Failed and shows the exception text in a
                    // dialog.
                    this.OnDisplayException(display, new RamlNotFoundException(display.DisplayName, display.AreaName));
                }
                else if (!display.IsViewAuthorized && Docking.None == display.Docking && !display.IsPopup)
                {
                    DisplayManager.Current.ShowForbidden(display.DisplayName, display.AreaName);
                    this.ProcessOnDisplayAction(display, VPCommandStatus.Failed);
                }
                else if (!display.IsViewAuthorized)
                {
                    this.OnDisplayException(display, new DisplayNotViewAuthorized(display.DisplayName, display.AreaName));
                }
                else
                {
                    // The check passed; the download result reaches ProcessOnDisplayAction through
                    // these two handlers.
                    display.OnDownloaded += this.OnDisplayDownloaded;
                    display.OnException += this.OnDisplayException;
                    try
                    {
                        display.Download();
                    }
                    catch
                    {
                        cmd.Status = VPCommandStatus.Failed;
                    }
                }
            }
        }
        /// <summary>
        /// Marks the display's command Failed first, which may complete the batch, and then shows
        /// the exception text in a modal dialog.
        /// </summary>
        private void OnDisplayException(Display sender, Exception ex) 
        {
            this.ProcessOnDisplayAction(sender, VPCommandStatus.Failed);
            ShowDialogMessage(ex.ToString(), MessageType.Error);
        }
        private void OnDisplayDownloaded(Display sender)
        {
            this.ProcessOnDisplayAction(sender, VPCommandStatus.Completed);
        }
        /// <summary>
        /// Sets the status on every command holding this display and checks all the others. When
        /// none of them is InProgress or NotStarted, InitDisplays is posted to the dispatcher so it
        /// runs later on the UI thread. Example: with A Completed and B InProgress, B's download
        /// sets B Completed and, since A is finished, schedules InitDisplays.
        /// </summary>
        private void ProcessOnDisplayAction(Display display, VPCommandStatus setStatus)
        {
            bool allDone = true;
            foreach (VPCommmand cmd in this.m_Queue)
            {
                if (display == cmd.Display)
                {
                    cmd.Status = setStatus;
                }
                else
                {
                    if (VPCommandStatus.InProgress == cmd.Status ||
                        VPCommandStatus.NotStarted == cmd.Status)
                    {
                        allDone = false;
                    }
                }
            }

            if (allDone)
            {
                DisplayManager.Current.DisplayRoot.Dispatcher.BeginInvoke(new Action(this.InitDisplays));
            }
        }

        /// <summary>
        /// Last stage for downloaded displays. Failed ones are dropped and each remaining display
        /// is initialized, with DisplayOnInitialized waiting for all of them. With nothing left, a
        /// warning goes to the status bar and the content is put on screen directly.
        /// </summary>
        public void InitDisplays()
        {
            CommandProcessor.AddBlankDisplay();

            this.RemoveDisplaysWithFailedStatus();//to avoid client side errors when a display fails to donwload

            if (this.m_Queue.Count == 0)
            {
                DisplayManager.Current.StatusBar.WriteWarningMessage("No commands to process",
                    "There are no commands to process.  Either the type of command(s) are not supported or there was an issue with accessing the display(s).");
                CommandProcessor.ContentOnScreen();
            }
            else
            {
                // Iterates a snapshot, so handlers that replace or drain m_Queue while content
                // initializes do not disturb the loop.
                VPCommmand[] cmds = this.m_Queue.ToArray();
                for (int i = 0; i < cmds.Length; ++i)
                {
                    Display display = cmds[i].Display;
                    display.OnInitialized += this.DisplayOnInitialized;
                    display.InitializeDownloadedContent();
                }
            }
        }
        /// <summary>
        /// Called once per initialized display. It returns early until every queued command's
        /// display reports Initialized, then applies dock replacements and shows the screen.
        /// </summary>
        private void DisplayOnInitialized(Display sender)
        {
            foreach (VPCommmand cmd in this.m_Queue)
            {
                if (!cmd.Display.Initialized)
                {
                    return;
                }
            }

            this.ProcessReplaces();
            this.ShowScreen();
        }
        private void ProcessReplaces()
        {
            // Visits each docking value from Left through Bottom inclusive, relying on the order
            // of the Docking enum.
            for (Docking di = Docking.Left; !(Docking.Bottom < di); ++di)
            {
                this.ProcessReplaces(di);
            }
        }
        /// <summary>
        /// Searches from the end for the last command at this docking whose
        /// DisplaySettings.DisplayType is 0, and lets RemoveAllDocks trim the queue around it. The
        /// loop stops at index 1, so the first command is never chosen.
        /// </summary>
        private void ProcessReplaces(Docking docking)
        {
            VPCommmand[] cmds = this.m_Queue.ToArray();
            for (int i = cmds.Length - 1; 0 < i; --i)
            {
                Display display = cmds[i].Display;
                if (docking == display.Docking && 0 == display.DisplaySettings.DisplayType)
                {
                    this.RemoveAllDocks(display);
                    return;
                }
            }
        }
        /// <summary>
        /// Rebuilds the queue around display d. Other commands at d's docking that come before d's
        /// first command are dropped, and those after it stay; repeats of d after its first command
        /// are dropped. Example: [L1, X, L2=d, L3], all docked Left except X, gives [X, L2, L3].
        /// </summary>
        private void RemoveAllDocks(Display d)
        {
            Queue<VPCommmand> q = this.m_Queue;
            this.m_Queue = new Queue<VPCommmand>();
            bool replaceFound = false;
            foreach (VPCommmand cmd in q)
            {
                if (cmd.Display == d)
                {
                    if (replaceFound) continue;
                    replaceFound = true;
                }
                else if (cmd.Display.Docking == d.Docking && !replaceFound) continue;
               
                this.m_Queue.Enqueue(cmd);
            }
        }
        /// <summary>
        /// Drains the queue, handing each Completed display to
        /// CommandProcessor.OnDockDisplayDownloaded and discarding every other command. Then the
        /// processor is reset, the content shown and the timers started; the historian timer is
        /// skipped in panel view.
        /// </summary>
        private void ShowScreen()
        {
            while (0 < this.m_Queue.Count)
            {
                VPCommmand cmd = this.m_Queue.Dequeue();
                if (VPCommandStatus.Completed == cmd.Status)
                {
                    CommandProcessor.OnDockDisplayDownloaded(cmd.Display);
                }
            }
            CommandProcessor.Reset();
            CommandProcessor.ContentOnScreen();
            DisplayManager.Current.StartTimer();//all timers MUST be started from the MAIN display
            DisplayManager.Current.StartAutoRefreshTimer();
            if (!DisplayManager.Current.IsObraTraServerAPanelView)
            {
                DisplayManager.Current.StartHistorianTimer();
            }
        }

        /// <summary>
        /// Keeps only display, abort, macro and execute commands, in their order.
        /// </summary>
        private void RemoveNotSupported()
        {
            Queue<VPCommmand> prev = this.m_Queue;
            this.m_Queue = new Queue<VPCommmand>();
            foreach (VPCommmand c in prev)
            {
                switch (c.CommandType)
                {
                    case VPCommandType.Display:
                    case VPCommandType.Abort:
                    case VPCommandType.Macro:
                    case VPCommandType.Execute:
                        //macro and display commands will be processed
                        this.m_Queue.Enqueue(c);
                        break;
                    default:
                        //drop all other types of commands
                        break;
                }
            }
        }
        /// <summary>
        /// Handles abort commands one at a time, always taking the first remaining one. Each
        /// ProcessAbort variant rebuilds the queue without the abort command itself, which is what
        /// ends this loop.
        /// </summary>
        private void ProcessAborts(ref bool needToNavigate)
        {
            VPCommmand cmd;
            while (null != (cmd = this.GetFistCommand(VPCommandType.Abort)))
            {
                this.ProcessAbort(cmd, ref needToNavigate);
            }
        }
        private void ProcessAbort(VPCommmand abortCommand, ref bool needToNavigate)
        {
            string param = abortCommand.Parameters;
            // A '*' prefix aborts everything, including docks when "/d" appears anywhere in the
            // parameters in any letter case. Aborting everything always requires renavigation.
            if (param.StartsWith("*", StringComparison.Ordinal))
            {//abort ALL
                needToNavigate = true;
                this.ProcessAbortAll(abortCommand, (0 <= param.IndexOf("/d", StringComparison.OrdinalIgnoreCase)));
            }
            else
            {
                if (null == abortCommand.Display)
                {//abort specific display
                    this.ProcessAbortByName(abortCommand, ref needToNavigate);
                }
                else
                {//abort us
                    this.ProcessAbortMe(abortCommand, ref needToNavigate);
                }
            }
        }
        /// <summary>
        /// Strips quotes and qualifies a bare name with m_CurrentArea, so "Main" in area Plant
        /// becomes "Plant::Main". Only display commands queued before the abort are candidates. One
        /// matches when its "Area::Name" occurs anywhere in the target, ignoring case, and it is
        /// removed from both the queue and DisplayManager. Removing a non-popup requires
        /// renavigation.
        /// </summary>
        private void ProcessAbortByName(VPCommmand abortCmd, ref bool needToNavigate)
        {
            string toAbort = abortCmd.Parameters.Replace("\"", "");
            if (0 > toAbort.IndexOf("::", StringComparison.Ordinal))
            {
                toAbort = this.m_CurrentArea + "::" + toAbort;
            }

            Queue<VPCommmand> prev = this.m_Queue;
            this.m_Queue = new Queue<VPCommmand>();
            // Stays true until the abort itself is reached, limiting the abort to commands queued
            // before it; later commands are kept untouched.
            bool turnPage = true;
            while (0 < prev.Count)
            {
                VPCommmand cmd = prev.Dequeue();
                if (cmd == abortCmd)
                {
                    // The abort command is not copied back, which lets ProcessAborts terminate.
                    turnPage = false;
                }
                else
                {
                    if (turnPage && VPCommandType.Display == cmd.CommandType && null != cmd.Display)
                    {
                        if (0 <= toAbort.IndexOf(cmd.Display.AreaName + "::" + cmd.Display.DisplayName, StringComparison.OrdinalIgnoreCase))
                        {
                            if (!cmd.Display.IsPopup) needToNavigate = true;
                            DisplayManager.Current.RemoveDisplay(cmd.Display);
                            continue;
                        }
                    }
                    this.m_Queue.Enqueue(cmd);
                }
            }
        }
        /// <summary>
        /// Removes the m_Display commands queued before the abort from the queue and removes the
        /// display from DisplayManager. A non-popup requires renavigation.
        /// </summary>
        private void ProcessAbortMe(VPCommmand abortCmd, ref bool needToNavigate)
        {
            Queue<VPCommmand> prev = this.m_Queue;
            this.m_Queue = new Queue<VPCommmand>();
            bool turnPage = true;
            while (0 < prev.Count)
            {
                VPCommmand cmd = prev.Dequeue();
                if (cmd == abortCmd)
                {
                    turnPage = false;
                }
                else if (turnPage && VPCommandType.Display == cmd.CommandType && this.m_Display == cmd.Display)
                {
                    if (!this.m_Display.IsPopup) needToNavigate = true;
                    DisplayManager.Current.RemoveDisplay(this.m_Display);
                }
                else this.m_Queue.Enqueue(cmd);
            }
        }
        /// <summary>
        /// Applies to display commands queued before the abort. With includeDocks, all of them are
        /// dropped. Otherwise undocked displays are removed from DisplayManager and dropped, docked
        /// ones stay, and commands with no Display stay only when their parameters contain "/d".
        /// </summary>
        private void ProcessAbortAll(VPCommmand abort, bool includeDocks)
        {
            Queue<VPCommmand> prev = this.m_Queue;
            this.m_Queue = new Queue<VPCommmand>();
            bool turnPage = true;
            while (0 < prev.Count)
            {
                VPCommmand cmd = prev.Dequeue();
                if (cmd == abort)
                {
                    turnPage = false;
                }
                else
                {
                    if (turnPage && VPCommandType.Display == cmd.CommandType)
                    {
                        if (includeDocks) continue;//DO NOT add this display to the queue
                                                   //this display is a DOCK and it will be removed
                        if (null != cmd.Display)
                        {
                            if (Docking.None == cmd.Display.Docking)
                            {
                                DisplayManager.Current.RemoveDisplay(cmd.Display);
                                continue;//DO NOT add this display to the queue
                            }
                        }
                        else
                        {
                            if (0 > cmd.Parameters.IndexOf("/d", StringComparison.OrdinalIgnoreCase)) continue;
                        }
                    }
                    this.m_Queue.Enqueue(cmd);
                }
            }
        }
        /// <summary>
        /// Returns the first command of the given type in queue order, or null when there is none.
        /// </summary>
        private VPCommmand GetFistCommand(VPCommandType type)
        {
            foreach (VPCommmand cmd in this.m_Queue)
            {
                if (type == cmd.CommandType) return cmd;
            }
            return null;
        }
        
        /// <summary>
        /// Re-entry point, called at the start and again by each completion handler.
        /// NotStartedMacrosOrDisplays starts everything not yet begun, None hands over to
        /// CompleteQueueProcessing, and InProgress does nothing until the next callback.
        /// </summary>
        public void ProcessQueue()
        {
            this.m_InProgress = true;
            switch (this.GetQueueStatus)
            {
                case QueueStatus.NotStartedMacrosOrDisplays:
                    this.StartParameterFileDownload();

                    // StartMacro sets cmd.Macro, so these commands are not yielded again on later
                    // passes.
                    foreach (VPCommmand cmd in this.MacroCommands())
                    {
                        this.StartMacro(cmd);
                    }
                    // Only NotStarted displays are yielded, and marking them InProgress keeps
                    // later passes from checking them twice. SetDisplay is called with
                    // m_CurrentArea before cmd.Display is used. The outcome returns through
                    // OnDisplayChecked or CheckDisplay_OnException.
                    foreach (VPCommmand cmd in this.DisplayCommands(true))
                    {
                        cmd.SetDisplay(this.m_CurrentArea);
                        cmd.Display.OnException += this.CheckDisplay_OnException;
                        cmd.Display.OnDisplayChecked += this.OnDisplayChecked;
                        cmd.Status = VPCommandStatus.InProgress;
                        cmd.Display.CheckDisplayType();
                    }
                    break;
                case QueueStatus.None:
                    this.CompleteQueueProcessing();
                    break;
            }
        }

        /// <summary>
        /// Shows or hides a transparent Grid named "ModalWait" with a wait cursor inside the
        /// display area. Showing twice adds only one grid, and hiding when none exists does
        /// nothing. Calls made off the UI thread are posted to the dispatcher.
        /// </summary>
        private void ToggleDisplayWait(bool showWait)
        {
            if (!DisplayManager.IsUIThread)
            {
                DisplayManager.Current.DisplayRoot.Dispatcher.BeginInvoke(new Action<bool>(ToggleDisplayWait), showWait);
            }
            else
            {
                if (DisplayManager.Current.DisplayArea != null)
                {
                    // Looked up among the children: WPF's FindName does not see names set at run time.
                    Grid findGrid = DisplayManager.Current.DisplayArea.Children.OfType<Grid>().FirstOrDefault(g => g.Name == "ModalWait");
                    if (showWait)
                    {
                        if (findGrid == null)
                        {
                            findGrid = new Grid();
                            findGrid.Name = "ModalWait";
                            findGrid.Cursor = System.Windows.Input.Cursors.Wait;
                            // A Transparent brush, unlike a null background, makes the grid
                            // hit-testable, so it receives mouse input over the area it covers.
                            findGrid.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Transparent);
                            DisplayManager.Current.DisplayArea.Children.Add(findGrid);
                        }
                    }
                    else
                    {
                        if (findGrid != null)
                        {
                            findGrid.Cursor = null;
                            DisplayManager.Current.DisplayArea.Children.Remove(findGrid);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// All Execute commands are joined with ';' and sent in one call, through the display of the
        /// first of them. Display handling then resumes in CompleteDisplayProcessing when
        /// OnProcessExecuteCompleted fires, or directly if there was nothing to execute.
        /// </summary>
        private void CompleteQueueProcessing()
        {
            // Subscribed before anything executes, so a completion raised during the call is not
            // missed. CompleteDisplayProcessing unsubscribes itself.
            DisplayManager.Current.OnProcessExecuteCompleted += CompleteDisplayProcessing;
            ToggleDisplayWait(true);
            string execCommands = string.Empty;
            Display execDisplay = null;
            Queue<VPCommmand> previousCommands = this.m_Queue;
            this.m_Queue = new Queue<VPCommmand>();
            foreach (var previousCommand in previousCommands)
            {
                if (previousCommand.CommandType == VPCommandType.Execute)
                {
                    if (previousCommand.Display != null)
                    {
                        if (null == execDisplay) execDisplay = previousCommand.Display;
                        // Each raw command gets a trailing ';', so two commands a and b give
                        // "a;b;".
                        execCommands = execCommands + previousCommand.RawCommand + ";";
                    }
                    else
                    {
                        // An Execute command with no display is reported and left out of the
                        // rebuilt queue.
                        DisplayManager.Current.StatusBar.WriteWarningMessage("Failed to process command: " + previousCommand.RawCommand, "Cannot process command: " + previousCommand.RawCommand + " because it is not associated to a display.");
                    }
                }
                else
                {
                    this.m_Queue.Enqueue(previousCommand);
                }
            }
           
            if (!string.IsNullOrEmpty(execCommands))
            {
                try
                {
                    execDisplay.Execute(execCommands);
                }
                catch (Exception ex)
                {
                    // On a throw, the error goes to the status bar and the overlay is removed.
                    // Display processing is not resumed from here.
                    DisplayManager.Current.StatusBar.WriteErrorMessage("Failed to execute commands: " + execCommands, ex.Message);
                    ToggleDisplayWait(false);
                }
            }
            else
            {// only execute commands caused no execution handler/ no navigation/ no displays to show
                CompleteDisplayProcessing();
            }


        }
        /// <summary>
        /// Unsubscribes first, so a later execute completion does not run this again. Aborts are
        /// applied and ProcessMains orders the displays. If an abort or a new display calls for it,
        /// the page is renavigated with the resulting commands; otherwise the remaining displays
        /// are downloaded in place. ProcessQueueCompleted runs in both cases.
        /// </summary>
        private void CompleteDisplayProcessing()
        {
            DisplayManager.Current.OnProcessExecuteCompleted -= CompleteDisplayProcessing;
            ToggleDisplayWait(false);
            bool hasAbort = false;
            this.ProcessAborts(ref hasAbort);
            this.ProcessMains();

            if (hasAbort || this.NeedToNavigate())
            {
                this.Renavigate();
            }
            else
            {
                this.ProcessQueueForPopUp();
                CommandProcessor.Reset();
            }

            CommandProcessor.ProcessQueueCompleted();
        }
        /// <summary>
        /// Drops display commands with Failed status and keeps every other command in its order.
        /// </summary>
        private void RemoveDisplaysWithFailedStatus() 
        {
            Queue<VPCommmand> all = this.m_Queue;
            Queue<VPCommmand> newOnes = new Queue<VPCommmand>();
            this.m_Queue = new Queue<VPCommmand>();
            while (0 < all.Count)
            {
                VPCommmand cmd = all.Dequeue();
                if (VPCommandType.Display != cmd.CommandType ||
                    (VPCommandType.Display == cmd.CommandType && VPCommandStatus.Failed != cmd.Status))
                {
                    newOnes.Enqueue(cmd);
                }
            }
            while (0 < newOnes.Count)
            {
                this.m_Queue.Enqueue(newOnes.Dequeue());
            }
        }

        /// <summary>
        /// Keeps one main display. Among Completed display commands without " /d" in their
        /// parameters, the last non-popup goes to the front and earlier non-popups are dropped.
        /// Popups move to the end, except those before the kept main, which are dropped. Example:
        /// [A, P1, B, X, P2], with A and B mains and X an execute, gives [B, X, P2]. Because of the
        /// leading space, parameters that begin with "/d" are not excluded.
        /// </summary>
        private void ProcessMains()
        {
            Queue<VPCommmand> prev = this.m_Queue;
            Queue<VPCommmand> popups = new Queue<VPCommmand>();
            this.m_Queue = new Queue<VPCommmand>();
            VPCommmand firstMain = null;
            while (0 < prev.Count)
            {
                VPCommmand cmd = prev.Dequeue();
                if (VPCommandType.Display == cmd.CommandType && 
                    VPCommandStatus.Completed == cmd.Status && 
                    0 > cmd.Parameters.IndexOf(" /d",StringComparison.OrdinalIgnoreCase))
                { // display, initiated nowaited, loaded and not "always dock"
                    if (cmd.Display.IsPopup)
                    {
                        popups.Enqueue(cmd);
                    }
                    else
                    {
                        firstMain = cmd;
                        popups = new Queue<VPCommmand>();
                    }
                }
                else
                {
                    this.m_Queue.Enqueue(cmd);
                }
            }

            if (null != firstMain)
            {
                prev = this.m_Queue;
                this.m_Queue = new Queue<VPCommmand>();
                this.m_Queue.Enqueue(firstMain);
                while (0 < prev.Count)
                {
                    this.m_Queue.Enqueue(prev.Dequeue());
                }
            }

            while (0 < popups.Count)
            {
                this.m_Queue.Enqueue(popups.Dequeue());
            }
        }

        /// <summary>
        /// True when some Completed display command that is not Old is either a non-popup or a
        /// docked popup. Any such command makes CompleteDisplayProcessing renavigate instead of
        /// downloading popups.
        /// </summary>
        private bool NeedToNavigate()
        {
            foreach (var c in this.m_Queue)
            {
                if (VPCommandType.Display == c.CommandType && VPCommandStatus.Completed == c.Status && !c.Old &&
                    (!c.Display.IsPopup || (c.Display.IsPopup && c.Display.Docking != Docking.None)))
                    return true;
            }
            return false;
        }

        
        /// <summary>
        /// Splits the text at the first "::": "Plant::Startup" gives area Plant and name Startup.
        /// "::Startup" and a bare name fall back to the command's Area, and a bare name is not
        /// trimmed. Creating the MacroProcessor sets cmd.Macro, which GetQueueStatus and
        /// MacroCommands read as started. Results return through OnMacroDownloaded or
        /// OnMacroCommandException.
        /// </summary>
        private void StartMacro(VPCommmand cmd)
        {
            string currCmd = cmd.Command;
            int ix = currCmd.IndexOf("::", StringComparison.Ordinal);
            string macroName;
            string macroArea;
            if (0 < ix)
            {//contains area
                macroName = currCmd.Substring(ix + 2).Trim();
                macroArea = currCmd.Substring(0, ix).Trim();
            }
            else if (0 == ix)
            {//not given, show current
                macroName = currCmd.Substring(2).Trim();
                macroArea = cmd.Area;
            }
            else
            {
                macroName = currCmd;
                macroArea = cmd.Area;
            }
            cmd.Macro = new MacroProcessor(macroName, macroArea, cmd.Parameters, this.OnMacroCommandException, this.OnMacroDownloaded);
        }

        private void OnDisplayChecked(Display sender)
        {
            if (!DisplayManager.IsUIThread)
            {
                DisplayManager.Current.DisplayRoot.Dispatcher.BeginInvoke(new Action<Display>(this.OnDisplayChecked), sender);
                return;
            }
            // The check is over: a later download or load error must not re-enter ProcessQueue.
            sender.OnException -= this.CheckDisplay_OnException;
            // A display whose command has already left the queue is ignored, and ProcessQueue is
            // not re-run for it.
            VPCommmand cmd = this.GetDisplayCommand(sender);
            if (null != cmd)
            {
                // A missing or unauthorized display is marked Failed with a dialog; otherwise the
                // command becomes Completed. Either way it stops being NotStarted or InProgress,
                // so GetQueueStatus can move on.
                if (cmd.Display.IsMissing)
                {
                    cmd.Status = VPCommandStatus.Failed;
                    ShowDialogMessage(new RamlNotFoundException(sender.DisplayName, sender.AreaName).ToString(), MessageType.Error);
                }
                else if (!cmd.Display.IsViewAuthorized)
                {
                    cmd.Status = VPCommandStatus.Failed;
                    ShowDialogMessage(new DisplayNotViewAuthorized(sender.DisplayName, sender.AreaName).ToString(), MessageType.Forbidden);
                }
                else
                {
                    cmd.Status = VPCommandStatus.Completed;
                }
                this.ProcessQueue();
            }
        }
        /// <summary>
        /// Marks the failing display's command Failed and shows the formatted error before
        /// continuing, always on the UI thread.
        /// </summary>
        private void CheckDisplay_OnException(Display sender, Exception ex)
        {
            if (!DisplayManager.IsUIThread)
            {
                DisplayManager.Current.DisplayRoot.Dispatcher.BeginInvoke(new Action<Display, Exception>(this.CheckDisplay_OnException), sender, ex);
                return;
            }
            VPCommmand cmd = this.GetDisplayCommand(sender);
            if (null != cmd)
            {
                cmd.Status = VPCommandStatus.Failed;
                ShowDialogMessage(String.Format(Resource.DisplayExceptionMsg, sender.AreaName, sender.DisplayName, ex.Message), MessageType.Error);
                // Only ProcessQueue sets m_InProgress; ProcessQueueFromURL's displays go on as a
                // failed download does.
                if (this.m_InProgress) this.ProcessQueue();
                else this.ProcessOnDisplayAction(sender, VPCommandStatus.Failed);
            }
        }
        /// <summary>
        /// Returns the first command holding this display, or null once its command has left the
        /// queue.
        /// </summary>
        private VPCommmand GetDisplayCommand(Display display)
        {
            foreach (VPCommmand cmd in this.m_Queue)
            {
                if (display == cmd.Display)
                {
                    return cmd;
                }
            }
            return null;
        }

        /// <summary>
        /// Lazily yields macro commands that still lack a MacroProcessor. Changing the underlying
        /// queue during enumeration makes its enumerator throw.
        /// </summary>
        private IEnumerable<VPCommmand> MacroCommands()
        {
            foreach (VPCommmand cmd in this.m_Queue)
            {
                if (VPCommandType.Macro == cmd.CommandType)
                {
                    if (null == cmd.Macro) yield return cmd;
                }
            }
        }

        /// <summary>
        /// True only before the download has started, and only while some RequiresSubstitution
        /// command is queued.
        /// </summary>
        private bool RequireParamFileDownload
        {
            get
            {
                if (null == this.m_ParamProcessor)
                {
                    foreach (VPCommmand cmd in this.m_Queue)
                    {
                        if (VPCommandType.RequiresSubstitution == cmd.CommandType)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// With notStartedOnly set, yields only NotStarted display commands; otherwise yields every
        /// display command. Evaluation is lazy, as in MacroCommands.
        /// </summary>
        private IEnumerable<VPCommmand> DisplayCommands(bool notStartedOnly)
        {
            foreach (VPCommmand cmd in this.m_Queue)
            {
                if (VPCommandType.Display == cmd.CommandType && 
                    (!notStartedOnly || (notStartedOnly && VPCommandStatus.NotStarted == cmd.Status)))
                {
                    yield return cmd;
                }
            }
        }
        
        /// <summary>
        /// Shows a browser alert; off the UI thread, it posts itself to the dispatcher.
        /// </summary>
        public static void ShowAlertMessage(string message)
        {
            if (DisplayManager.Current.DisplayRoot.Dispatcher.CheckAccess())
            {
                HtmlPage.Window.Alert(message);
            }
            else
            {
                DisplayManager.Current.DisplayRoot.Dispatcher.BeginInvoke(new Action<string>(ShowAlertMessage), message);
            }
        }

        /// <summary>
        /// Shows a fixed-size, centered modal dialog with an OK button. Off the UI thread, the call
        /// is posted to the dispatcher and returns at once.
        /// </summary>
        public static void ShowDialogMessage(string message, MessageType type)
        {
            if (DisplayManager.Current.DisplayRoot.Dispatcher.CheckAccess())
            {
                DialogBox sme = new DialogBox(message, type, DialogBoxButtons.Ok);
                sme.IsResizable = false;
                sme.CenterOnScreen();
                sme.ShowModal();
            }
            else
            {
                DisplayManager.Current.DisplayRoot.Dispatcher.BeginInvoke(new Action<string, MessageType>(ShowDialogMessage), message, type);
            }
        }
        
        /// <summary>
        /// Reloads the page with the Completed commands in the cmd value plus the legacy values, as
        /// in BaseURL + "ObraTra.aspx?area=Plant&amp;cmd=...&amp;prev=...". When the URL exceeds
        /// MAXIMUM_URL_LENGTH, nothing navigates: an error dialog is shown and CommandProcessor is
        /// reset.
        /// </summary>
        private void Renavigate()
        {
            string s = String.Format(CultureInfo.InvariantCulture, "{0}ObraTra.aspx?area={1}&cmd={2}{3}", DisplayManager.BaseURL, this.m_CurrentArea, this.Commands2Url(), this.LegacyParameters2Url());
            if (ObraTra.Common.Constants.MAXIMUM_URL_LENGTH < s.Length)
            {
                ShowDialogMessage(String.Format(Resource.MaxUrlErrorMsg, ObraTra.Common.Constants.MAXIMUM_URL_LENGTH), MessageType.Error);
                CommandProcessor.Reset();
            }
            else
            {
                Renavigate(new Uri(s));
            }
        }

        private void Renavigate(Uri uri)
        {
            // Browser navigation through HtmlPage has to happen on the UI thread, so other threads
            // post this call to the dispatcher.
            if (DisplayManager.IsUIThread)
            {
                HtmlPage.Window.Navigate(uri);
            }
            else
            {
                DisplayManager.Current.DisplayRoot.Dispatcher.BeginInvoke(new Action<Uri>(this.Renavigate), uri);
            }
            
        }

        /// <summary>
        /// Joins GetUrlString of every Completed command, passing m_CurrentArea to each.
        /// </summary>
        private string Commands2Url()
        {
            StringBuilder res = new StringBuilder();
            foreach (VPCommmand cmd in this.m_Queue)
            {
                if (VPCommandStatus.Completed == cmd.Status)
                {
                    res.Append(cmd.GetUrlString(this.m_CurrentArea));
                }
            }
            // Trims one trailing character from the joined text. An empty result is left
            // untouched, so Remove never gets a negative index.
            if (0 != res.Length) res.Remove(res.Length - 1, 1);
            return res.ToString();
        }
        /// <summary>
        /// Appends the previous display's name and parameters when a current display exists, and
        /// the aspect-ratio and scaling settings when they are set, each as an &amp;name=value
        /// pair.
        /// </summary>
        private string LegacyParameters2Url()
        {
            StringBuilder res = new StringBuilder();
            if (null != DisplayManager.Current.CurrentDisplay)
            {
                res.Append("&prev=");
                res.Append(DisplayManager.Current.CurrentDisplay.DisplayName);
                res.Append("&preparam=");
                res.Append(DisplayManager.Current.CurrentDisplay.DisplayParameters);
            }
            if (null != DisplayManager.RetainAspectRatio)
            {
                res.Append("&retainAspectRatio=");
                res.Append(DisplayManager.RetainAspectRatio);
            }
            if (null != DisplayManager.ScaleToScreen)
            {
                res.Append("&scaleToScreen=");
                res.Append(DisplayManager.ScaleToScreen);
            }
            return res.ToString();
        }
        
        /// <summary>
        /// Treats the failed macro as downloaded, so UpdateByMacroContent takes its command out of
        /// the queue and ProcessQueue continues; the failure is then reported.
        /// </summary>
        private void OnMacroCommandException(MacroProcessor macro, Exception ex) 
        {
            OnMacroDownloaded(macro);
            ShowDialogMessage("Unable to run macro'" + macro.MacroName + "'. Macro cannot be found.", MessageType.Error);
        }

        private void OnMacroDownloaded(MacroProcessor macro)
        {
            // Posts itself to the UI thread when needed, so the queue rebuild and ProcessQueue run
            // there.
            if (!DisplayManager.IsUIThread)
            {
                DisplayManager.Current.DisplayRoot.Dispatcher.BeginInvoke(new Action<MacroProcessor>(this.OnMacroDownloaded), macro);
                return;
            }
            this.UpdateByMacroContent(macro);
            this.ProcessQueue();
        }

        /// <summary>
        /// Rebuilds the queue with the command owning this macro replaced, in place, by the macro's
        /// lines. Each line goes through Enqueue, so it is split and substituted against m_Display
        /// like any other text. Example: content ["A", "B;C"] turns [X, M, Y] into [X, A, B, C, Y].
        /// </summary>
        public void UpdateByMacroContent(MacroProcessor macro)
        {
            lock (this.m_Queue)
            {
                Queue<VPCommmand> prev = this.m_Queue;
                this.m_Queue = new Queue<VPCommmand>();
                while (0 < prev.Count)
                {
                    VPCommmand cmd = prev.Dequeue();
                    if (cmd.Macro == macro)
                    {
                        string[] commands = macro.GetContent();
                        cmd.Macro = null;

                        foreach (var newCC in commands)
                        {
                            // This is checking to see if a macro with non-informational commands was run when the VP security prevented access 
                            if (m_Display == null || !m_Display.IsWriteAuthorized)
                            {
                                string disAction = String.Empty;
                                FrameworkUtils.ParseActions(newCC, ref disAction);
                                // With no display or no write authorization, a line that leaves
                                // disAction empty after ParseActions is reported in the status bar
                                // and skipped.
                                if ((String.IsNullOrEmpty(disAction)))
                                {
                                    DisplayManager.Current.StatusBar.WriteInfoMessage((String.Format(Resource.CommandNotExecuted, newCC)), null);
                                    continue;
                                }
                            }
                            this.Enqueue(newCC, this.m_Display);
                        }
                    }
                    else
                    {
                        this.m_Queue.Enqueue(cmd);
                    }
                }
            }
        }

    }
}
