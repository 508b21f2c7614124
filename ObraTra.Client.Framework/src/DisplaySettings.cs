/*
 * Holds the per-display settings as plain properties on a Control: scaling, sizing, position,
 * title bar, commands and highlight colours. Its constructor sets defaults that property setters
 * applied later can overwrite. EnableScaling remembers the first value it was given separately
 * from the current one, and the write-only Position string is turned into the IsAbsolutePosition
 * flag.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using ObraTra.Client.Util;
using ObraTra.Client.API;

namespace ObraTra.Client.Framework
{
    public class DisplaySettings : Control
    {
        private bool m_EnableScaling;
        /// <summary>
        /// Stays null until EnableScaling is first assigned, and after that it never changes, even
        /// when EnableScaling is set again.
        /// </summary>
        private bool? m_OriginalEnableScaling = null;
        private bool m_isAbsolutePosition;


        public string Id { get; set; }
        public int UpdateRate { get; set; }

        public bool SizeToMain { get; set; }
        public bool AllowMultipleRunningCopies { get; set; }

        public bool OriginalEnableScaling
        {
            get
            {
                // Casting the nullable to bool throws InvalidOperationException if EnableScaling
                // has never been set, so this must only be read after a value has been assigned.
                return (bool)m_OriginalEnableScaling;
            }
        }
        public bool EnableScaling
        {
            set
            {
                //store the first set, this is the it comes into the application from the xml
                if (m_OriginalEnableScaling == null)
                    m_OriginalEnableScaling = value;

                m_EnableScaling = value;
            }
            get
            {
                return m_EnableScaling;
            }
        }
        public string WhenResized { get; set; }
        public bool PreserveAspectRatio { get; set; }

        /// <summary>
        /// Turns off every focus and field highlight by default: focus highlight is disabled, hover
        /// highlighting is off, and every colour string is "transparent".
        /// </summary>
        private void InitializeInteractiveBehavior()
        {
            this.DisableFocusHighlight = true;
            this.HighlightWhenCursorPassesOver = false;
            this.FocusHighlightColor = "transparent";
            this.InteractiveHighlightColor = "transparent";
            this.FieldNotSelectedTextColor = "transparent";
            this.FieldInErrorNotSelectedTextColor = "transparent";
            this.FieldInErrorSelectedTextColor = "transparent";
            this.FieldInErrorNotSelectedFillColor = "transparent";
            this.FieldInErrorSelectedFillColor = "transparent";
            this.FieldSelectedTextColor = "transparent";
            this.FieldSelectedFillColor = "transparent";
            this.FieldNotSelectedFillColor = "transparent";

        }
        public string FocusHighlightColor { get; set; }
        public bool DisableFocusHighlight { get; set; }
        public bool HighlightWhenCursorPassesOver { get; set; }
        public string InteractiveHighlightColor { get; set; }
        public string FieldNotSelectedTextColor { get; set; }
        public string FieldNotSelectedFillColor { get; set; }
        public string FieldSelectedTextColor { get; set; }
        public string FieldSelectedFillColor { get; set; }
        public string FieldInErrorNotSelectedTextColor { get; set; }
        public string FieldInErrorNotSelectedFillColor { get; set; }
        public string FieldInErrorSelectedTextColor { get; set; }
        public string FieldInErrorSelectedFillColor { get; set; }
        public string StartupCommand { get; set; }
        public string ShutdownCommand { get; set; }
        public int DisplayType { get; set; }

        public bool TitleBar { get; set; }
        public string TitleBarText { get; set; }
        public bool SystemMenu { get; set; }
        public bool HasTagProperties { get; set; }
        public bool SizeToMainWindow { get; set; }
        public string Position
        {
            set
            {
                // Only "specifyPositionInPixels", compared case-insensitively under the current
                // culture, sets absolute positioning; any other value, null included, clears it.
                // PositionX and PositionY are separate properties.
                m_isAbsolutePosition = String.Compare("specifyPositionInPixels", value, StringComparison.CurrentCultureIgnoreCase) == 0;
            }
        }
        public bool IsAbsolutePosition
        {
            get
            {
                return m_isAbsolutePosition;
            }
        }
        public int PositionX { get; set; }
        public int PositionY { get; set; }

        public static System.Windows.Media.Brush InputBehaviourFocusColor
        {
            // Opaque pure green. A new brush is created on every read, so callers never share or
            // modify a common instance.
            get { return new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 00, 255, 00)); }
        }

        /// <summary>
        /// The defaults keep the aspect ratio and hide highlights; other bools stay false and ints
        /// stay 0 until they are set.
        /// </summary>
        public DisplaySettings()
        {
            PreserveAspectRatio = true;
            InitializeInteractiveBehavior();
        }
    }
}
