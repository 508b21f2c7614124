using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ObraTra.Client.API;
using ObraTra.Client.Framework;
using ObraTra.Util;

namespace ObraTra.Client.Controls
{
    /// <summary>
    /// Opens the display named in Display with optional position and parameters. Any of these can
    /// be taken from live tag values.
    /// </summary>
    public class GotoButton : NavigationButtonME, ITagValueUpdateSubscriber
    {

        #region Constructors

        /// <summary>
        /// Registered without metadata, so this flag defaults to false, as does UseVariableDisplay.
        /// </summary>
        public static readonly DependencyProperty UseVariableDisplayPositionProperty =
            DependencyProperty.Register("UseVariableDisplayPosition", typeof(bool),
            typeof(GotoButton), null);

        public static readonly DependencyProperty UseVariableDisplayProperty =
            DependencyProperty.Register("UseVariableDisplay", typeof(bool),
            typeof(GotoButton), null);

        public GotoButton()
        {
        }

        #endregion

        #region Properties

        private string display;
        /// <summary>
        /// Gets or sets the display.
        /// </summary>
        /// <value>The display.</value>
        public string Display
        {
            get { return display; }
            set { display = value; }
        }

        private string displayLeftPosition;
        /// <summary>
        /// Gets or sets the display left position.
        /// </summary>
        /// <value>The display left position.</value>
        public string DisplayLeftPosition
        {
            get { return displayLeftPosition; }
            set { displayLeftPosition = value; }
        }

        private bool displayPosition;
        /// <summary>
        /// Gets or sets a value indicating whether [display position].
        /// </summary>
        /// <value><c>true</c> if [display position]; otherwise, <c>false</c>.</value>
        public bool DisplayPosition
        {
            get { return displayPosition; }
            set { displayPosition = value; }
        }

        private string displayTopPosition;
        /// <summary>
        /// Gets or sets the display top position.
        /// </summary>
        /// <value>The display top position.</value>
        public string DisplayTopPosition
        {
            get { return displayTopPosition; }
            set { displayTopPosition = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the display position is
        /// taken from values stored in variables.
        /// </summary>
        public bool UseVariableDisplayPosition
        {
            get
            {
                return (bool)GetValue(UseVariableDisplayPositionProperty);
            }
            set
            {
                SetValue(UseVariableDisplayPositionProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the ButtonME should go to the 
        /// display identified in the Display property, or whether that property
        /// is simply populated with a value stored in a variable.
        /// </summary>
        public bool UseVariableDisplay
        {
            get
            {
                return (bool)GetValue(UseVariableDisplayProperty);
            }
            set
            {
                SetValue(UseVariableDisplayProperty, value);
            }
        }

        private bool parameterIsFile;
        /// <summary>
        /// Gets or sets a value indicating whether [parameter is file].
        /// </summary>
        /// <value><c>true</c> if [parameter is file]; otherwise, <c>false</c>.</value>
        public bool ParameterIsFile
        {
            get { return parameterIsFile; }
            set { parameterIsFile = value; }
        }

        private string parameterList;
        /// <summary>
        /// Gets or sets the parameter list.
        /// </summary>
        /// <value>The parameter list.</value>
        public string ParameterList
        {
            get { return parameterList; }
            set { parameterList = value; }
        }

        private string parameterFile;
        /// <summary>
        /// Gets or sets the parameter file.
        /// </summary>
        /// <value>The parameter file.</value>
        public string ParameterFile
        {
            get { return parameterFile; }
            set { parameterFile = value; }
        }

        public string ButtonShape
        {
            get { return this.Shape; }
            set { this.Shape = value; }
        }
        #endregion Properties

        #region Command
        protected override void ExecuteCommand()
        {
            // just return if is wiremesh
            if (IsWireframed()) return;

            String parameters = "";
            // Only one parameter source is used: a file with /P or a list with /T. An empty or
            // null value adds nothing.
            if (ParameterIsFile)
            {
                parameters = String.IsNullOrEmpty(ParameterFile) ? String.Empty : "/P" + ParameterFile;
            }
            else
            {
                parameters = String.IsNullOrEmpty(ParameterList) ? String.Empty : "/T" + ParameterList;
            }

            string command = string.Empty;

            // Either flag adds /X and /Y. The left and top strings are used as stored; a null
            // value leaves an empty switch.
            if (DisplayPosition || UseVariableDisplayPosition)
            {
                // The display name is quoted but the positions and parameters are not. For
                // example, "Main" at X 10, Y 20 with list "a,b" gives: Display "Main" /X10 /Y20
                // /Ta,b
                command = string.Format(CultureInfo.InvariantCulture, "Display \"{0}\" /X{1} /Y{2} {3}", Display, DisplayLeftPosition, DisplayTopPosition, parameters);
            }
            else
            {
                // With no parameters the command ends in a trailing space, e.g. Display "Main"
                // followed by a space.
                command = string.Format(CultureInfo.InvariantCulture, "Display \"{0}\" {1}", Display, parameters);
            }

            CommandProcessor.ExecuteCmd(command, this);
        }


        #endregion
        
        #region ITagValueUpdateSubscriber

        public virtual bool IsRequireConnection
        {
            get { return true; }
        }

        /// <summary>
        /// Items whose Quality is not 192 are skipped without notice. A value is stored only when
        /// its matching Use flag is set, and it replaces the designer value until the next update.
        /// A failure on one item is logged and the loop moves on to the next.
        /// </summary>
        public virtual void OnValueChanged(List<ObraTraDataItem> dataItems)
        {
            ObraTraDataItem dataItem = null;
            for (int i = 0; i < dataItems.Count; i++)
            {
                dataItem = dataItems[i];
                if (dataItem != null && dataItem.Quality == CommonClientAPIUtilities.OPC_QUALITY_GOOD)
                {
                    try
                    {
                        // A null tag value becomes an empty string.
                        string varValue = Convert.ToString(dataItem.Value, CultureInfo.InvariantCulture);
                        // Property names must match exactly, including case. Any other name is
                        // ignored.
                        switch (dataItem.PropertyName)
                        {
                        case "Display Name":

                            if (UseVariableDisplay)
                            {
                                this.Display = varValue;
                            }
                            break;

                        case "Top Position":

                            if (UseVariableDisplayPosition)
                            {
                                this.DisplayTopPosition = varValue;
                            }
                            break;

                        case "Left Position":

                            if (UseVariableDisplayPosition)
                            {
                                this.DisplayLeftPosition = varValue;
                            }
                            break;

                        default:
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        TraceAndDiagnosticsHelper.LogMessage("GotoButton.OnValueChanged() failed:"+ex.Message, RNADiagSeverity.Error);
                    }
                }
            }
        }

        #endregion
    }
}
