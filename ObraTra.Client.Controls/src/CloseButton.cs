/*
 * A navigation button that, when clicked and not wireframed, may write an integer to the data
 * layer and then always issues the "Abort me" command. ExecuteCommand runs from the base class's
 * OnClick. It calls WriteCloseValue only when WriteOnClose is set and ReadOnly is clear.
 * WriteCloseValue sends one write item through the display manager and display that the base class
 * captured when the control loaded. A failed write is reported on the status bar and does not stop
 * the abort. The two write-completion callbacks are empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using ObraTra.Client.API;
using ObraTra.Client.Framework;
using LDWebService = ObraTra.Client.Util.LDWebService;

namespace ObraTra.Client.Controls
{
    public class CloseButton : NavigationButtonME, ITagStatusSubscriber
    {

        #region Constructors

        public CloseButton():base()
        {
            
        }

        #endregion

        #region Properties

        private bool writeOnClose;
        /// <summary>
        /// Gets or sets a value indicating whether [write on close].
        /// </summary>
        /// <value><c>true</c> if [write on close]; otherwise, <c>false</c>.</value>
        public bool WriteOnClose
        {
            get { return writeOnClose; }
            set { writeOnClose = value; }
        }

        private int closeValue;
        /// <summary>
        /// Gets or sets the close value.
        /// </summary>
        /// <value>The close value.</value>
        public int CloseValue
        {
            get { return closeValue; }
            set { closeValue = value; }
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

            // Both conditions are needed for the write; either way the abort command below still
            // runs after the write attempt returns.
            if (WriteOnClose && !ReadOnly)
            {
                WriteCloseValue();
            }
            
            // The format string has no placeholders, so this is the literal text with no culture
            // effect.
            var commandString = string.Format(CultureInfo.InvariantCulture, "Abort me");

            CommandProcessor.ExecuteCmd(commandString, this);
        }

        /// <summary>
        /// Writes the close value.
        /// </summary>
        private void WriteCloseValue()
        {
            string operationId = DisplayManager.GetOperationInstanceID();

            var writeValues = new System.Collections.ObjectModel.ObservableCollection<LDWebService.WRI>();
            // Only one item is sent, addressed by the control's Name and property "Value"; for
            // example, Name "Btn1" with CloseValue 5 writes 5 to Btn1's "Value".
            writeValues.Add(new LDWebService.WRI
            {
                ObjectReference = new LDWebService.OR
                {
                    IID = this.Name,
                    PID = "Value",
                },
                OperationInstanceID = operationId,
                Value = this.CloseValue
            });

            // The exception is caught here so that a failed write still lets ExecuteCommand go on
            // to the abort command.
            try
            {
                m_displayManager.WriteValues(m_display, writeValues);
            }
            catch (Exception ex)
            {
                m_displayManager.StatusBar.WriteErrorMessage(string.Format(CultureInfo.CurrentCulture, "{0}: failed to write input value: '{1}' due to the following exception: '{2}'", Name, CloseValue, ex.Message), null);
            }
        }

        #endregion

        #region ITagStatusSubscriber

        /// <summary>
        /// Write results are not inspected, so a failure reported here has no effect on the button.
        /// </summary>
        public void OnWriteComplete(List<DataItemWriteValueCompletionStatus> statusList)
        {
        }

        /// <summary>
        /// This defaults to false, so writes on close are allowed unless ReadOnly is set.
        /// </summary>
        bool readOnly;
        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; }
        }

        public void OnWriteValuesComplete(List<DataItemWriteValueCompletionStatus> statusList)
        {
        }

        #endregion
    }

}
