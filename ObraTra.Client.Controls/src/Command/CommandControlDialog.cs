/*
 * Lets the user type a command line into a text box and run it on the current display when Enter
 * is pressed, but only if the text is not empty. The constructor binds the text box to this window
 * and takes the display manager and display from the runtime. The tag button opens
 * CommandWizardDialog, and an OK result from it fills in the text. On Enter the text is pushed
 * into CommandString with validation switched on, which runs
 * CommandControlValidation.ValidateInput. Only if the text box then shows no validation error is
 * the command passed to Display.Execute, with a status message before the call and another if it
 * fails.
 */
#pragma warning disable 1591

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using ObraTra.Client.Framework;
using ObraTra.Client.Toolkit.Controls;
using ObraTra.Client.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using ObraTra.Client.Framework.ObraTraStringService;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using ObraTra.Util;
using System.ComponentModel.DataAnnotations;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;

namespace ObraTra.Client.Controls.Command
{
    public partial class CommandControlDialog : ObraTra.Client.Toolkit.Controls.Window
    {
        string m_cmdString;
        /// <summary>
        /// Starts true so that text stored through the binding while typing, or set from the
        /// wizard, is not validated; only the Enter handler turns it off, and only for one update.
        /// </summary>
        private bool m_ignoreValidation = true;

        public CommandControlDialog()
        {
            this.InitializeComponent();
            this.CommandLine.KeyUp += new KeyEventHandler(CommandLine_KeyUp);
            this.TagButton.Click += new RoutedEventHandler(this.TagButton_Click);
            this.ShowMaximizeButton = false;
            // Any binding on the text box that has no source of its own resolves against this
            // window, so its CommandString property is the source the text is written to.
            this.CommandLine.DataContext = this;
            // The dialog runs its commands on the main display of the runtime that opens it.
            this.DisplayManager = ObraTra.Client.Framework.DisplayManager.Current;
            this.Display = this.DisplayManager.CurrentDisplay;
        }

        private void TagButton_Click(object sender, RoutedEventArgs e)
        {
            CommandWizardDialog dlg = new CommandWizardDialog();

            // Browse has to run before the wizard loads, because the wizard's Loaded handler hands
            // the service client built here to its tag browser.
            dlg.Browse(this.DisplayManager);
            dlg.CenterOnScreen();

            dlg.ShowModal();
            dlg.Closed += new EventHandler(commandWizard_Closed);
        }

        /// <summary>
        /// Copies the wizard's composed command, such as "Set Tag1", into the text box only when
        /// the wizard closed with OK; Cancel leaves the text as it was.
        /// </summary>
        void commandWizard_Closed(object sender, EventArgs e)
        {
            CommandWizardDialog dlg = sender as CommandWizardDialog;

            if(dlg.DialogResult == MessageBoxResult.OK)
            {
                this.CommandLine.Text = dlg.CommandLine;
            }
        }

        private void CommandLine_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                //First validate the Tag
                m_ignoreValidation = false;
                // With validation on, UpdateSource writes the text into CommandString, whose
                // setter calls Validator.ValidateProperty; empty text fails ValidateInput, so the
                // setter throws ValidationException instead of storing it. The flag is restored
                // right after, so later updates are stored unchecked.
                BindingExpression be = this.CommandLine.GetBindingExpression(TextBox.TextProperty);
                be.UpdateSource();
                m_ignoreValidation = true;
                // Execution goes ahead only when the text box carries no validation error after
                // that update.
                if (Validation.GetHasError(CommandLine) == false)
                {
                    string operationID = DisplayManager.GetOperationInstanceID();
                    DisplayManager.StatusBar.AddStatusItem(new ObraTra.Client.Toolkit.Controls.Status(MessageType.Information, this.Name + ": About to call Command Web Service: " + this.CommandLine.Text, null));

                    try
                    {
                        // Any exception from the display is caught and reported as an error status
                        // item rather than passed on; CommandString holds the text just stored, so
                        // the message names the command that failed.
                        Display.Execute(this.CommandLine.Text);
                    }
                    catch (Exception ex)
                    {
                        DisplayManager.StatusBar.AddStatusItem(new ObraTra.Client.Toolkit.Controls.Status(MessageType.Error, this.Name + ": failed to write input value: '" + CommandString + "' due to the following exception: '" + ex.Message + "'", null));
                    }
                }
            }

        }
        private ObraTra.Client.Framework.DisplayManager m_dispMgr;
        public ObraTra.Client.Framework.DisplayManager DisplayManager
        {
            get { return m_dispMgr; }
            set { m_dispMgr = value; }
        }

        private ObraTra.Client.Framework.Display m_disp;
        public ObraTra.Client.Framework.Display Display
        {
            get { return m_disp; }
            set { m_disp = value; }
        }

        [System.ComponentModel.DataAnnotations.DisplayAttribute(Name = "Command Line Control")]
        [CustomValidationAttribute(typeof(CommandControlValidation), "ValidateInput")]
        public string CommandString
        {
            get
            {
                return m_cmdString;
            }
            // Validation runs only while m_ignoreValidation is false, and in that case the value
            // is stored only if ValidateProperty returns without throwing.
            set
            {
                //Make sure that we don't flag an intermediate 
                if (m_ignoreValidation == false)
                {
                    System.ComponentModel.DataAnnotations.ValidationContext context = new ValidationContext(this, null, null);
                    context.MemberName = "CommandString";
                    //throws a ValidationException if value is not valid
                    Validator.ValidateProperty(value, context);
                }

                m_cmdString = value;
            }
        }



    }

    public class CommandControlValidation
    {
        /// <summary>
        /// Fails null or empty text with a message and passes any other text, so "" is rejected
        /// while " " or "Set Tag1" succeed.
        /// </summary>
        public static ValidationResult ValidateInput(string value, ValidationContext context)
        {
            string validationMessage = null;
            CommandControlDialog instance = context.ObjectInstance as CommandControlDialog;
            if (string.IsNullOrEmpty(value))
            {
                validationMessage = "Please enter a valid command to send!";
            }

            if (!string.IsNullOrEmpty(validationMessage))
            {
                return new ValidationResult(validationMessage);
            }
            else
            {
                return ValidationResult.Success;
            }

        }
    }
}

#pragma warning restore 1591
