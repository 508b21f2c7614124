/*
 * Shows diagnostic status messages in a list box, newest first, and trims old ones from the
 * bottom. Either Initialize overload runs the ListPanel setup and then subscribes
 * Diag_StatusUpdate to Diag.StatusUpdate. Each event inserts the status at index 0, and once the
 * count passes MaxBuffer a block is cut from the end.
 */
namespace ObraTra.Client.Trend
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// This is a typical small list box, that has a limited main buffer
    /// when additional buffer records are inserted, records above the MaxBuffer value
    /// are removed
    /// </summary>
    public class DiagnosticsPanel : ListPanel
    {
        public override string ViewClassTypeName
        {
            get { return "FactoryTalk.Trend.UI.DiagnosticsPanelView"; }
        }

        long _maxBuffer = 500;
        public long MaxBuffer
        {
            get { return _maxBuffer; }
            set { _maxBuffer = value; }
        }

        long _removeCount = 50;
        public long RemoveCount
        {
            get { return _removeCount; }
            set { _removeCount = value; }
        }

        public override void Initialize(ITrendControl itui, int ordinal)
        {
            base.Initialize(itui, ordinal);

            Diag.StatusUpdate += new EventHandler<DiagStatusUpdateEventArgs>(Diag_StatusUpdate);
        }

        private void Diag_StatusUpdate(object sender, DiagStatusUpdateEventArgs e)
        {
            ListBox.Items.Insert(0, e.Status);

            long prevCount = ListBox.Items.Count;
            if (ListBox.Items.Count > _maxBuffer)
            {
                // With 501 items, MaxBuffer 500 and RemoveCount 50, i runs from 500 down to 452,
                // so 49 of the oldest items go and 452 remain; removing from the highest index
                // down keeps the lower indexes valid.
                for (int i = (int)prevCount - 1; i > prevCount - _removeCount; i--)
                {
                    ListBox.Items.RemoveAt(i);
                }
            }
        }

        public override void Initialize(IViewManager ivm, ITrendControl itui)
        {
            base.Initialize(ivm, itui);

            Diag.StatusUpdate += new EventHandler<DiagStatusUpdateEventArgs>(Diag_StatusUpdate);
        }
    }
}
