/*
 * Builds a message dialog that shows content with an icon and a chosen set of buttons, and reports
 * which button closed it. Both constructors go through Initialize, which hooks the open and close
 * handlers, makes each button store its MessageBoxResult and close the window, and then sets the
 * buttons, the icon and title, and the content. When the window closes, the stored Result is
 * handed to OnDialogBoxClosed if a handler is set. The static Show and ShowModal helpers
 * construct, center and display the dialog, then return it so callers can attach a callback or
 * read Result.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace ObraTra.Client.Toolkit.Controls
{
    public partial class DialogBox : Window
    {
        /// <summary>
        /// Read only inside DialogBox_Closed, so it must be assigned before the window closes to
        /// receive the result.
        /// </summary>
        public DialogBoxCloseDelegate OnDialogBoxClosed;
        public DialogBoxOpenDelegate OnDialogBoxOpened;
        

        public DialogBox()
        {
            InitializeComponent();
            // Default dialog: no content, no icon, the title "Empty", and Cancel, No and Yes
            // collapsed.
            Initialize(null, MessageType.None, DialogBoxButtons.Ok);
        }

        public DialogBox(object content, MessageType icon, DialogBoxButtons buttons)
        {
            InitializeComponent();
            Initialize(content, icon, buttons);
        }

        private void Initialize(object content, MessageType icon, DialogBoxButtons buttons)
        {
            this.Closed += DialogBox_Closed;
            this.Opened += DialogBox_Opened;

            // Each button sets Result before calling Close, so Result already holds the right
            // value when DialogBox_Closed passes it on.
            btnCancel.Click += (s, e) => { this.Result = MessageBoxResult.Cancel; this.Close(); };
            btnNo.Click += (s, e) => { this.Result = MessageBoxResult.No; this.Close(); };
            btnYes.Click += (s, e) => { this.Result = MessageBoxResult.Yes; this.Close(); };
            btnOK.Click += (s, e) => { this.Result = MessageBoxResult.OK; this.Close(); };

            // Keeps the requested icon kind available to callers through the read-only Type
            // property.
            this.Type = icon;
            this.DisplayButtons(buttons);
            this.DisplayIcon(icon);
            this.AddContent(content);
        }

        /// <summary>
        /// Focuses the first visible default in the order OK, Yes, then the close element if it
        /// exists; for YesNo, OK is collapsed, so Yes gets focus, and if none is visible, focus is
        /// left alone.
        /// </summary>
        private void DialogBox_Opened(object sender, EventArgs e){
            if (btnOK.Visibility == Visibility.Visible)
                this.btnOK.Focus();
            else if (btnYes.Visibility == Visibility.Visible)
                this.btnYes.Focus();
            else if (_elementClose != null && _elementClose.Visibility == Visibility.Visible)
                this._elementClose.Focus();
        }

        /// <summary>
        /// Sets visibility only for the buttons each case names, so a value outside the four cases
        /// leaves every button as it is.
        /// </summary>
        private void DisplayButtons(DialogBoxButtons buttons)
        {
            switch (buttons)
            {
                case DialogBoxButtons.Ok:
                    btnCancel.Visibility = Visibility.Collapsed;
                    btnNo.Visibility = Visibility.Collapsed;
                    btnYes.Visibility = Visibility.Collapsed;
                    break;
                case DialogBoxButtons.OkCancel:
                    btnCancel.Visibility = Visibility.Visible;
                    btnNo.Visibility = Visibility.Collapsed;
                    btnYes.Visibility = Visibility.Collapsed;
                    break;
                case DialogBoxButtons.YesNo:
                    btnCancel.Visibility = Visibility.Collapsed;
                    btnNo.Visibility = Visibility.Visible;
                    btnYes.Visibility = Visibility.Visible;
                    btnOK.Visibility = Visibility.Collapsed;

                    break;
                case DialogBoxButtons.YesNoCancel:
                    btnCancel.Visibility = Visibility.Visible;
                    btnNo.Visibility = Visibility.Visible;
                    btnYes.Visibility = Visibility.Visible;
                    btnOK.Visibility = Visibility.Collapsed;
                    break;
            }


        }

        /// <summary>
        /// Shows the matching icon and uses the type's name as the window title; only the None case
        /// collapses all six icons, and it titles the window "Empty".
        /// </summary>
        private void DisplayIcon(MessageType icon)
        {
            switch (icon)
            {

                case MessageType.Error:
                    iconError.Visibility = Visibility.Visible;
                    this.Title = "Error";
                    break;
                    

                case MessageType.Information:
                    iconInformation.Visibility = Visibility.Visible;
                    this.Title = "Information";
                    break;

                case MessageType.Question:
                    iconQuestion.Visibility = Visibility.Visible;
                    this.Title = "Question";
                    break;

                case MessageType.Warning:
                    iconWarning.Visibility = Visibility.Visible;
                    this.Title = "Warning";
                    break;

                case MessageType.ObraTra:
                    iconObraTra.Visibility = Visibility.Visible;
                    this.Title = "ObraTra";
                    break;
                  

                case MessageType.Forbidden:
                    iconForbidden.Visibility = Visibility.Visible;
                    this.Title = "Forbidden";
                    break;
                    

                case MessageType.None:
                    iconError.Visibility = Visibility.Collapsed;
                    iconInformation.Visibility = Visibility.Collapsed;
                    iconQuestion.Visibility = Visibility.Collapsed;
                    iconWarning.Visibility = Visibility.Collapsed;
                    iconObraTra.Visibility = Visibility.Collapsed;
                    iconForbidden.Visibility = Visibility.Collapsed;
                    this.Title = "Empty";
                    break;
            }
        }
        /// <summary>
        /// Passes the stored Result to the callback when one is set, then unsubscribes itself so it
        /// runs at most once for this subscription.
        /// </summary>
        private void DialogBox_Closed(object sender, EventArgs e)
        {
            if (OnDialogBoxClosed != null)
            {
                OnDialogBoxClosed(this.Result);
            }

            Closed -= DialogBox_Closed;
        }

        /// <summary>
        /// A string is wrapped in a black, vertically centred, wrapping TextBlock, so "Save
        /// changes?" becomes a TextBlock; any other object, null included, is assigned to
        /// DialogContent as it is.
        /// </summary>
        public void AddContent(object content)
        {
            var text = content as string;
            if (text != null)
            {
                TextBlock block = new TextBlock
                {
                    Foreground = new SolidColorBrush(Colors.Black),
                    Text = text,
                    TextWrapping = TextWrapping.Wrap,
                    VerticalAlignment = System.Windows.VerticalAlignment.Center
                };
                DialogContent.Content = block;
            }
            else
            {
                DialogContent.Content = content;
            }
        }

        #region Properties
        /// <summary>
        /// Keeps its default value if the window closes without one of the four buttons being
        /// clicked.
        /// </summary>
        public MessageBoxResult Result { get; set; }
        public MessageType Type { get; private set; }
        #endregion

        #region Statics
        /// <summary>
        /// Returns right after displaying the dialog, so Result is not yet set; attach
        /// OnDialogBoxClosed to the returned dialog to receive it.
        /// </summary>
        public static DialogBox Show(object content, MessageType icon, DialogBoxButtons buttons)
        {
            var dialog = new DialogBox(content, icon, buttons);
            dialog.CenterOnScreen();
            dialog.Show();
            return dialog;
        }

        /// <summary>
        /// Same steps as Show, except the dialog is displayed through ShowModal.
        /// </summary>
        public static DialogBox ShowModal(object content, MessageType icon, DialogBoxButtons buttons)
        {
            var dialog = new DialogBox(content, icon, buttons);
            dialog.CenterOnScreen();
            dialog.ShowModal();
            return dialog;
        }
        #endregion

        /// <summary>
        /// Callback signature used by OnDialogBoxClosed; it receives the button result.
        /// </summary>
        public delegate void DialogBoxCloseDelegate(MessageBoxResult result);
        public delegate void DialogBoxOpenDelegate();
    }
}
