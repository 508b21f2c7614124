/*
 * Defines list items that describe a display to open, and a list selector that opens them.
 * Selection keeps CurrentlySelectedItem in step. Enter builds a "Display" command from the
 * selected item, with the display name in quotes, an optional /X and /Y position and an optional
 * /P file or /T list parameter, and passes it to CommandProcessor.ExecuteCmd. The control is
 * disabled at load when WallPaper is set, and both Initialize and SetErrorState fall back to the
 * first item.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using ObraTra.Client.Framework;

namespace ObraTra.Client.Controls
{
    public class DisplayListStateData : ListStateData
    {
        public DisplayListStateData()
        {
        }

        public string Display { get; set; }	
        public string DisplayLeftPosition { get; set; }	
        /// <summary>
        /// When true, DisplayLeftPosition and DisplayTopPosition are added as /X and /Y.
        /// </summary>
        public bool DisplayPosition { get; set; }	
        public string DisplayTopPosition { get; set; }
        /// <summary>
        /// Chooses between ParameterFile, sent as /P, and ParameterList, sent as /T; only the
        /// chosen one is used.
        /// </summary>
        public bool ParameterIsFile { get; set; }	
        public string ParameterList { get; set; }	
        public string ParameterFile { get; set; }	
    }

    /// <summary>
    /// For display List Selector only.
    /// </summary>
    public class DisplayListSelectorControl : ListControl
    {
        #region constructor

        public DisplayListSelectorControl()
        {
            // Enable the control in the first time
            this.Loaded += new RoutedEventHandler(DisplayListSelectorControl_Loaded);
        }

        #endregion

        #region Events

        private void DisplayListSelectorControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Enabled unless WallPaper is set.
            IsEnabled = !base.WallPaper;
        }

        #endregion

        #region Methods

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.SelectedIndex = 0;
        }
        
        protected override void ListControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            base.ListControl_SelectionChanged(sender, e);

            // A cleared selection stores null.
            CurrentlySelectedItem = (ListStateData)this.SelectedItem;
        }

        /// <summary>
        /// Overridden method from ListBox class; Called when any key is pressed.
        /// </summary>
        protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Key == System.Windows.Input.Key.Enter)
            {
                // Enter with nothing selected, or with an item that is not a DisplayListStateData,
                // sends nothing, because SendCommand ignores null.
                SendCommand(this.SelectedItem as DisplayListStateData);
            }
        }

        protected override void Initialize()
        {
            // Needs at least one item; an empty list throws here.
            this.SelectedItem = CurrentlySelectedItem = (ListStateData)Items[0];
        }

        protected override void SetErrorState()
        {
            this.SelectedItem = CurrentlySelectedItem = (ListStateData)Items[0];
        }

        private void SendCommand(DisplayListStateData displayListStateData)
        {
            // if there is an item selected
            if (displayListStateData != null)
            {
                // The flag picks the field, and an empty picked field gives no parameter even if
                // the other field is set. For example, ParameterIsFile true with file "a" gives
                // "/Pa", and false with list "x" gives "/Tx".
                string parameter = displayListStateData.ParameterIsFile
                                        ? string.IsNullOrEmpty(displayListStateData.ParameterFile)
                                        ? string.Empty
                                        : "/P" + displayListStateData.ParameterFile
                                        : string.IsNullOrEmpty(displayListStateData.ParameterList)
                                        ? string.Empty
                                        : "/T" + displayListStateData.ParameterList;

                string command;
                // Example: display "Main", position on, left "10", top "20" and no parameter give
                // Display "Main" /X10 /Y20 followed by a trailing space, because the empty
                // parameter keeps its separator.
                if (displayListStateData.DisplayPosition == false)
                {
                    command = string.Format(CultureInfo.InvariantCulture,
                                            "Display \"{0}\" {1}", displayListStateData.Display, parameter);
                }
                else
                {
                    command = string.Format(CultureInfo.InvariantCulture,
                                            "Display \"{0}\" /X{1} /Y{2} {3}", displayListStateData.Display,
                                            displayListStateData.DisplayLeftPosition,
                                            displayListStateData.DisplayTopPosition,
                                            parameter);
                }

                // execute command
                ObraTra.Client.Framework.CommandProcessor.ExecuteCmd(command, this);
            }
        }
        #endregion
    }
}
