/*
 * Turns one macro command line into a classified command. The constructor trims the text and
 * replaces every $...$ tag token with a value from the display. ParseCommand then splits it into a
 * command word and parameter text, and SetCommandType picks a VPCommandType. Display commands need
 * a second step, SetDisplay, which resolves the parameters into an area path and a new Display,
 * and CreateDisplayCommand(string, string) does both steps. The other factories skip parsing: one
 * rebuilds a display command from an existing Display for previous/next navigation, and the other
 * stores raw text whose tags are resolved on each read of SubstitutedCommand.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Resources;
using System.Globalization;
using ObraTra.Client.Toolkit;
using System.Windows.Markup;
using System.ComponentModel;
using System.Windows.Browser;
using ObraTra.Client.API;
using ObraTra.Client.StringServer;


namespace ObraTra.Client.Framework {
    /// <summary>
    /// Command executed by a macro
    /// </summary>
    public class VPCommmand {

        private const string PARAMETER_T = " /T";
        private const string PARAMETER_P = " /P";

        private const char DOLLAR_CHAR = '$';

        /// <summary>
        /// Holds the trimmed text with tags already replaced, except for substitutable commands,
        /// which keep their tokens.
        /// </summary>
        private string m_RawCommand;

        private string m_Cmd;

        /// <summary>
        /// Starts empty, so Parameters is empty rather than null for comments, '=' assignments and
        /// commands without arguments.
        /// </summary>
        private string m_Params = string.Empty;

        /// <summary>
        /// Set only for commands rebuilt from an existing Display.
        /// </summary>
        private bool m_Old;

        private VPCommandType m_Type;

        private Display m_Display;

        private string m_Area;

        private VPCommandStatus m_Status;

        private MacroProcessor m_Macro;

        public string RawCommand {
            get { return m_RawCommand; }
        }

        public bool Old {
            get { return m_Old; }
        }



        internal VPCommandStatus Status {
            get => m_Status;
            set => m_Status = value;
        }

        public Display Display {
            get { return m_Display; }
        }

        public MacroProcessor Macro {
            get => m_Macro;
            set => m_Macro = value;
        }

        public string Area {
            get {
                // An explicitly assigned area takes priority over the display's AreaName; with
                // neither set the result is null.
                if (null != m_Area) {
                    return m_Area;
                }
                else if (null != m_Display) {
                    return m_Display.AreaName;
                }
                else
                    return null;
            }
            set {
                m_Area = value;
            }
        }

        
    
        public static VPCommmand CreateDisplayCommand(string urlCommand, string area) {
            if (null == urlCommand)
                return null;
            // The "display " prefix makes the constructor classify the text as a Display command
            // before SetDisplay resolves it against area. Because no display is passed, any $...$
            // token in the URL becomes Error.
            VPCommmand command = new VPCommmand("display " + urlCommand, null);
            command.SetDisplay(area);
            return command;
        }

        public static VPCommmand CreateSubstitutableCommand(string command, Display display) {
            // Nothing is trimmed or parsed here; the type marks the raw text for substitution
            // later.
            return new VPCommmand() { m_Display = display, m_RawCommand = command, m_Type = VPCommandType.RequiresSubstitution };
        }


        /// <summary>
        /// Get the command with tags replaced by actual values
        /// </summary>
        public string SubstitutedCommand {
            get {

                // Without a display the raw text is returned as is; otherwise substitution runs
                // again on every read rather than once.
                if (null == m_Display) {
                    return m_RawCommand;
                }
                else {
                    return m_Display.SubstituteParameters(m_RawCommand);
                }
            }
        }

        /// <summary>
        /// Substitute tags with actual tag values
        /// </summary>
        private void SubstituteTags() {
            string tag;

            // Each pass replaces every occurrence of the first token found: "set $Tank$ $Tank$"
            // becomes "set 5 5" in one pass when the display yields 5. The loop stops once no pair
            // of '$' remains.
            while (null != (tag = GetFirstTagParameter())) {
                if (null == m_Display) {
                    m_RawCommand = m_RawCommand.Replace(tag, Framework.TagSubscriber.Error);
                }
                else {
                    m_RawCommand = m_RawCommand.Replace(tag, m_Display.GetSubstitutedTagValue(tag));
                }
            }

        }

        /// <summary>
        /// Find the first tag variable of command
        /// </summary>
        private string GetFirstTagParameter() {

            // Returns the token with both dollar signs, for example "$Tank1$" from "x $Tank1$ y".
            // A lone '$' has no closing partner, so end is -1 and null is returned.
            int begin = m_RawCommand.IndexOf(DOLLAR_CHAR);

            if (0 > m_RawCommand.IndexOf(DOLLAR_CHAR)) return null;

            int end = m_RawCommand.IndexOf(DOLLAR_CHAR, begin + 1);

            if (begin >= end) return null;

            return m_RawCommand.Substring(begin, end - begin + 1);

        }

       
        /// <summary>
        /// Create a "display" command to substitute the "previous"/"next" command
        /// </summary>
        public static VPCommmand CreateDisplayCommand(Display display, string currentArea) {

            // Blank or missing displays produce no command.
            if (display == null || display.IsBlank) return null;

            VPCommmand command = new VPCommmand();
            command.m_Display = display;

            command.m_Type = VPCommandType.Display;
            command.m_Cmd = "display";
            command.m_Old = true;

            // Within the same area only the display name is written, quoted if it contains a
            // space. Across areas the form is Area::Name, quoted if either part has a space, for
            // example "Plant::Main View" followed by the display's parameters.
            if (string.Equals(currentArea, display.AreaName, StringComparison.OrdinalIgnoreCase)) {
                if (display.DisplayName.Contains(" ")) {
                    command.m_Params = string.Format(CultureInfo.InvariantCulture, @"""{1}"" {2}", display.AreaName, display.DisplayName, display.DisplayParameters);
                }
                else {
                    command.m_Params = string.Format(CultureInfo.InvariantCulture, @"{1} {2}", display.AreaName, display.DisplayName, display.DisplayParameters);
                }
            }
            else {
                if (display.DisplayName.Contains(" ") || display.AreaName.Contains(" ")) {
                    command.m_Params = string.Format(CultureInfo.InvariantCulture, @"""{0}::{1}"" {2}", display.AreaName, display.DisplayName, display.DisplayParameters);
                }
                else {
                    command.m_Params = string.Format(CultureInfo.InvariantCulture, @"{0}::{1} {2}", display.AreaName, display.DisplayName, display.DisplayParameters);
                }
            }

            return command;
        }

        #region Constructors

        private VPCommmand() {
        }

        /// <summary>
        /// Construct a command from a string read from macro file
        /// </summary>
        public VPCommmand(string commmand, Display display) {

            // Trimming first lets the empty check and ParseCommand's first-character test see the
            // real text; empty input stays Invalid and is never parsed.
            m_RawCommand = commmand.Trim();
            m_Display = display;

            if (string.IsNullOrEmpty(m_RawCommand)) {
                m_Type = VPCommandType.Invalid;
                return;
            }

            // process and tags
            SubstituteTags();

            // Parsing runs after substitution, so a tag value can itself supply the command word.
            ParseCommand();

        }
        #endregion

        public void ParseCommand() {

            // Requires a non-empty m_RawCommand, since its first character picks the branch.
            switch (m_RawCommand[0]) {
                case '!':
                    m_Type = VPCommandType.Comment;
                    break;
                case '"':
                    // A quoted name is a macro call, and parameters are taken only when at least
                    // two characters follow the closing quote. For the text "Start" x, end is 6
                    // and the length is 9, which is more than 8, so the parameters are x. A
                    // missing closing quote makes the command Invalid.
                    int end = m_RawCommand.IndexOf('"', 1);
                    if (0 < end) {
                        m_Cmd = m_RawCommand.Substring(1, end - 1).Trim();
                        if (m_RawCommand.Length > end + 2) {
                            m_Params = m_RawCommand.Substring(end + 1).Trim();
                        }
                        m_Type = VPCommandType.Macro;
                    }
                    else {
                        m_Type = VPCommandType.Invalid;
                    }
                    break;
                default:
                    // Any '=' anywhere makes the whole line an assignment with command "=" and
                    // empty parameters; this is checked before splitting into words.
                    if (m_RawCommand.Contains("="))
                    {
                        m_Cmd = "=";
                    }
                    else
                    {
                        // The first space-separated word, lowercased, becomes the command and the
                        // trimmed rest becomes the parameters: "Display Main /T" gives display and
                        // Main /T.
                        m_Cmd = m_RawCommand.Split(' ')[0].Trim().ToLower(CultureInfo.CurrentCulture);
                        if (m_Cmd.Length < m_RawCommand.Length)
                        {
                            m_Params = m_RawCommand.Substring(m_Cmd.Length).Trim();
                        }
                    }
                    SetCommandType();
                    break;
            }
        }

        internal void SetDisplayForAbort() {
            // Only abort commands are affected. An abort naming another target clears m_Display,
            // while empty parameters or "me" keep the current one, and every abort is marked
            // Completed at once.
            if (VPCommandType.Abort == m_Type) {

                // don't kill the current one
                if (!string.IsNullOrEmpty(m_Params) && 0 != string.Compare(m_Params, "me", StringComparison.OrdinalIgnoreCase))
                {
                    m_Display = null;
                }
                    

                Status = VPCommandStatus.Completed;
            }
        }

        internal void SetDisplay(string currentArea) {
            if (VPCommandType.Display == m_Type) {

                // fullpath
                string fullpath;
                string parameters = string.Empty;
                string[] parts;

                // A quoted path runs to the closing quote, and an unquoted path ends at the first
                // " /" switch: "Plant::Main /T Tank" gives path Plant::Main and parameters /T
                // Tank.
                if (m_Params.StartsWith("\"", StringComparison.OrdinalIgnoreCase)) {

                    int end = m_Params.IndexOf('"', 1);
                    if (0 < end) {
                        fullpath = m_Params.Substring(1, end - 1).Trim();
                        if (m_Params.Length > end + 2) {
                            parameters = m_Params.Substring(end + 1).Trim();
                        }
                    }
                    else {
                        m_Type = VPCommandType.Invalid;
                        return;
                    }
                }
                else {
                    parts = m_Params.Split(new string[] { " /" }, StringSplitOptions.RemoveEmptyEntries);
                    fullpath = parts.Length == 0 ? "" : parts[0];

                    if (m_Params.Length > fullpath.Length + 1) {
                        parameters = m_Params.Substring(fullpath.Length + 1).Trim();
                    }
                }

                // Without "::" the name lives in currentArea, and an empty area part also uses
                // currentArea. An area starting with '/' replaces currentArea, and any other area
                // is appended, so Sub under /Plant or /Plant/ becomes /Plant/Sub. Text after a
                // second "::" is ignored.
                parts = fullpath.Split(new string[] { "::" },StringSplitOptions.None);
                if (1 == parts.Length) {
                    m_Display = new Display(parts[0], currentArea, parameters);
                }
                else {
                    if (string.IsNullOrEmpty(parts[0])) {
                        m_Display = new Display(parts[1], currentArea, parameters);
                    }
                    else {
                        if (parts[0].StartsWith("/", StringComparison.OrdinalIgnoreCase))
                        {
                            currentArea = parts[0];
                        }
                        else
                        {
                            currentArea += currentArea.EndsWith("/", StringComparison.OrdinalIgnoreCase) ? parts[0] : "/" + parts[0];
                        }
                        m_Display = new Display(parts[1], currentArea, parameters);
                    }
                }
            }
        }

        public VPCommandType CommandType {
            get { return m_Type; }
        }

        public string Parameters {
            get {
                return m_Params;
            }
        }

        public string Command {
            get { return m_Cmd; }
        }

        public string GetUrlString(string currentArea) {

            switch (m_Type) {
                case VPCommandType.Display:
                    // When the area before "::" matches currentArea, ignoring case, it is dropped:
                    // with currentArea Plant, the parameters Plant::Main /T yield Main /T|. Other
                    // areas keep the full text, and non-display commands yield an empty string.
                    int pos = m_Params.IndexOf("::", StringComparison.OrdinalIgnoreCase);

                    if (0 <= pos && string.Equals(currentArea, m_Params.Substring(0, pos).Trim(), StringComparison.OrdinalIgnoreCase))
                    {
                        return string.Format("{0}|", m_Params.Substring(pos + 2));
                    }
                    else
                    {
                        return string.Format("{0}|", m_Params);
                    }
            }

            return string.Empty;
        }


        private void SetCommandType() {
            // Keywords in the first group are recognised but not run, and any word not listed is
            // treated as the name of a macro to call. Matching is exact, but the unquoted parse
            // path has already lowercased m_Cmd.
            switch (m_Cmd) {
                case "acknowledge":
                case "acknowledgeall":
                case "alarmacceptedits":
                case "alarmoff":
                case "alarmon":
                case "alarmlognewfile":
                case "alarmlogon":
                case "alarmlogoff":
                case "alarmlogremark":
                case "alarmlogsendtoodbc":
                case "alarmprinton":
                case "alarmprintoff":
                case "appabort":
                case "appstart":
                case "appactivate":
                case "beep":
                case "datalogchangerate":
                case "datalogmergetoprimary":
                case "datalognewfile":
                case "datalogoff":
                case "datalogon":
                case "datalogrenamefile":
                case "datalogsnapshot":
                case "datalogswitchback":
                case "ddeexecute":
                case "define":
                case "derivedoff":
                case "derivedon":
                case "displayclientclose":
                case "displayclientopen":
                case "download":
                case "downloadall":
                case "equal":
                case "eventoff":
                case "eventon":
                case "flushcache":
                case "handshakeoff":
                case "handshakeon":
                case "help":
                case "identify":
                case "if":
                case "invoke":
                case "key":
                case "language":
                case "login":
                case "logout":
                case "nextposition":
                case "nextwindow":
                case "openrslogix5000":
                case "password":
                case "pause":
                case "playwave":
                case "position":
                case "prevposition":
                case "prevwindow":
                case "printdisplay":
                case "pullforward":
                case "pushback":
                case "reciperestore":
                case "recipesave":
                case "remark":
                case "sendkeys":
                case "&":
                case "setfocus":
                case "silence":
                case "silenceall":
                case "suppressoff":
                case "suppressoffall":
                case "suppresson":
                case "undefine":
                case "upload":
                case "uploadall":
                case "displaynavigationhistory":
                case "displaypreviousscreen":
                case "displaynextscreen":
                    m_Type = VPCommandType.Ignore;
                    break;


                case "display":
                    m_Type = VPCommandType.Display;
                    break;

                case "abort":
                    m_Type = VPCommandType.Abort;
                    break;

                case "set":
                case "&set":
                case "toggle":
                case "ramp":
                case "=":
                    m_Type = VPCommandType.Execute;
                    break;

                 default:
                    m_Type = VPCommandType.Macro;
                    break;
            }
        }
    }
}
