/*
 * Binds a list selector to a tag so that each list item stands for an integer state. Incoming
 * good-quality tag values are rounded and looked up in a table built from the comma-separated
 * StateValues text, which gives the item position to show through SetState; a value with no
 * position goes to the error state. When the user picks an item, its Value is written back as the
 * "Value" property of the object named after this control. The write happens at once on a
 * selection change, or only on Enter when WriteOnEnter is set. ReadOnly, which is forced on at
 * load when WallPaper is set, blocks mouse hover, button release, hit testing of the scroll viewer
 * and tab stops.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using ObraTra.Client.Util.LDWebService;
using System.Globalization;
using System.Collections.Generic;
using ObraTra.Client.API;
using ObraTra.Client.Framework;
using ObraTra.Client.StringServer;

namespace ObraTra.Client.Controls
{
    public class ControlListSelector : ListControl, ITagValueUpdateSubscriber, ITagStatusSubscriber
    {
        /// <summary>
        /// Maps each integer state value from StateValues to its zero-based position in the list;
        /// for example, "10,20,30" gives 10→0, 20→1 and 30→2. The table is filled in the Loaded
        /// handler, so a state change before then finds it empty and goes to the error state.
        /// </summary>
        private Dictionary<int, int> m_stateIndexLookup;
        private bool m_readOnly = false;

        #region Constructor

        public ControlListSelector()
        {
            Loaded += new System.Windows.RoutedEventHandler(ControlListSelector_Loaded);
            m_stateIndexLookup = new Dictionary<int, int>();
        }

        #endregion

        #region Events

        private void ControlListSelector_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            ApplyTemplate();
            InitializeStateArrays();

            // WallPaper can only turn ReadOnly on here; when it is false, a ReadOnly value set
            // earlier stays as it was.
            if (WallPaper)
            {
                ReadOnly = WallPaper;
            }
        }

        #endregion

        #region Methods

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Reapplies the ReadOnly setting each time the template is applied, so a value set
            // earlier also reaches the template's scroll viewer.
            ToggleUserInteraction(!ReadOnly);
        }
        
        /// <summary>
        /// Overriden method from ListBox, called when mouse go over the selector.
        /// Added the readonly check
        /// </summary>
        protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
        {
            // In read-only mode the base handler is skipped, so hover handling does not happen.
            if (!ReadOnly) base.OnMouseEnter(e);
        }

        protected override void OnMouseLeftButtonUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            // Skipping the base handler keeps a read-only control from reacting to mouse button
            // releases.
            if (!ReadOnly) base.OnMouseLeftButtonUp(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The base handler runs first, so SelectedIndex already reflects any selection change
            // it made before Enter is checked.
            base.OnKeyDown(e);
            // Enter writes only when WriteOnEnter is set and something is selected; a
            // SelectedIndex of -1 writes nothing.
            if (e.Key == Key.Enter && WriteOnEnter && SelectedIndex >= 0)
            {
                SendStateValue(Items[SelectedIndex] as ListStateData);
            }
        }

        protected override void ListControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            base.ListControl_SelectionChanged(sender, e);
            // Without WriteOnEnter every user selection change is written at once; with it, writes
            // wait for Enter in OnKeyDown.
            if (!WriteOnEnter)
            {
                // Skips the write when the new index equals m_currentStateIndex, and when the
                // index is -1, as after the selection is cleared.
                if (SelectedIndex != m_currentStateIndex && SelectedIndex >= 0)
                {
                    SendStateValue(Items[SelectedIndex] as ListStateData);
                }
            }
        }

        protected override void Initialize()
        {
            SelectedIndex = 0;
            CurrentlySelectedItem = null;
        }

        /// <summary>
        /// Setting m_currentStateIndex to -1 means any later selection at index 0 or above differs
        /// from it, so it is written when WriteOnEnter is off.
        /// </summary>
        protected override void SetErrorState()
        {
            CurrentlySelectedItem = null;
            m_currentStateIndex = -1;
        }

        /// <summary>
        /// Defaults to false, which writes on every selection change.
        /// </summary>
        public bool WriteOnEnter
        {
            set;
            get;
        }

        /// <summary>
        /// Builds a one-item write request that names this control's Name as IID and "Value" as
        /// PID, tags it with the display's operation instance ID, and sends it through the display
        /// manager. Failures are reported on the status bar and not rethrown.
        /// </summary>
        protected void SendStateValue(ListStateData state)
        {
            // Read before the try, so a null state, such as an item that is not a ListStateData,
            // throws to the caller instead of reaching the status bar.
            double value = state.Value;

            string instanceID = DisplayManager.GetOperationInstanceID();
            System.Collections.ObjectModel.ObservableCollection<WRI> writeValues = new System.Collections.ObjectModel.ObservableCollection<WRI>();
            writeValues.Add(new WRI { ObjectReference = new OR { IID = this.Name, PID = "Value" }, OperationInstanceID = instanceID, Value = value });

            try
            {
                m_displayManager.WriteValues(m_display, writeValues);
            }
            catch (Exception ex)
            {
                m_displayManager.StatusBar.WriteErrorMessage(Name + ": failed to write input value: '" + value.ToString(CultureInfo.CurrentCulture) + "' due to the following exception: '" + ex.Message + "'", null);
            }
        }
        
        /// <summary>
        /// Splits StateValues on commas and records each integer with its position. Empty entries
        /// are skipped but still take up a position, so "5,,7" gives 5→0 and 7→2. An entry that
        /// fails to parse, or a repeated value that makes Dictionary.Add throw, is only written to
        /// debug output, so for duplicates the first position wins.
        /// </summary>
        private void InitializeStateArrays()
        {
            if (StateValues != null)
            {
                string[] stateValues = this.StateValues.Split(',');
                int index = 0;
                foreach (string curStr in stateValues)
                {
                    if (!string.IsNullOrEmpty(curStr))
                    {
                        try
                        {
                            // Parsed with invariant number format, so the list reads the same in
                            // every culture.
                            int stateValue = Convert.ToInt32(curStr, NumberFormatInfo.InvariantInfo);
                            m_stateIndexLookup.Add(stateValue, index);
                        }
                        catch (Exception ex)
                        {
                            System.Diagnostics.Debug.WriteLine(ex.Message);
                        }
                    }
                    // Advances for every entry, including empty and unparsable ones, so positions
                    // stay aligned with item order.
                    index++;
                }
            }
        }

        /// <summary>
        /// A value missing from the table, or a position past the items actually present, goes to
        /// the error state; for example, with four state values but only three items, the value at
        /// position 3 is treated as an error.
        /// </summary>
        private void ChangeState(int newStateValue)
        {
            int newStateIndex;
            bool found = m_stateIndexLookup.TryGetValue(newStateValue, out newStateIndex);

            if (found && newStateIndex < Items.Count && newStateIndex >= 0)
            {
                SetState(newStateIndex);
            }
            else
            {
                SetErrorState();
            }
        }

        /// <summary>
        /// Allowing interaction restores hit testing and takes the tab stop from KeyNavigation;
        /// blocking turns both off. The null checks cover calls made before the template has
        /// supplied a scroll viewer, such as from the ReadOnly setter.
        /// </summary>
        private void ToggleUserInteraction(bool allow)
        {
            if (allow)
            {
                if (m_scrollViewer != null)
                {
                    m_scrollViewer.IsHitTestVisible = true;
                }
                IsTabStop = this.KeyNavigation;
            }
            else
            {
                if (m_scrollViewer != null)
                {
                    m_scrollViewer.IsHitTestVisible = false;
                }
                IsTabStop = false;
            }
        }
                
        #endregion

        #region ITagValueSubscriber Members

        public void OnValueChanged(List<ObraTraDataItem> dataItems)
        {
            // In WallPaper mode incoming values never change the shown state.
            if (WallPaper)
            {
                return;
            }

            // This control only supports state, the value must be
            // good and integer
            ObraTraDataItem dataItem = CommonClientAPIUtilities.GetDataItemForDefaultProperty(dataItems);
            // Values of any other quality leave the current state as it is.
            if ((dataItem != null) && (dataItem.Quality == CommonClientAPIUtilities.OPC_QUALITY_GOOD))
            {
                try
                {
                    string valueStr = dataItem.Value.ToString();

                    // The value goes through its string form and is parsed with the current
                    // culture. Text that is not numeric, or a number outside the int range, throws
                    // and is only logged, so the state stays unchanged.
                    double doubleValue = double.Parse(valueStr, NumberFormatInfo.CurrentInfo);
                    // Rounds to the nearest integer with Math.Round's default rounding to even;
                    // 2.6 becomes 3 and 2.5 becomes 2.
                    int newStateValue = Convert.ToInt32(Math.Round(doubleValue));
                    ChangeState(newStateValue);
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Debug.WriteLine(ex.Message);
                }
            }
        }

        #endregion

        #region ITagStatusSubscriber Members

        public bool IsRequireConnection
        {
            get { return true; }
        }
        #endregion

        #region IODataSubscriber Members

        /// <summary>
        /// Write completion results are ignored.
        /// </summary>
        public void OnWriteComplete(List<DataItemWriteValueCompletionStatus> statusList)
        {
        }

        #endregion

        #region IReadOnlySupport Members

        /// <summary>
        /// Sets the readonly state of the control, disallows user interaction
        /// with the control when it is true and allows user interaction when it is false
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return m_readOnly;
            }
            set
            {
                m_readOnly = value;
                // Takes effect immediately, including on the tab stop.
                ToggleUserInteraction(!m_readOnly);
            }
        }

        #endregion

        public void OnWriteValuesComplete(List<DataItemWriteValueCompletionStatus> statusList)
        {
        }
    }
}
