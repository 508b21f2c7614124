/*
 * Shows a draggable panel for editing up to three sort fields on a MultiSortSettings object that
 * serves as its data context. Show fills the combo boxes once and makes the panel visible. OK
 * hides the panel, marks the settings enabled and raises MultiSortChanged with that same object.
 * Cancel only hides the panel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using ObraTra.Client.Util;

namespace ObraTra.Client.Alarm
{
    public partial class SortDialog : UserControl
    {
        public delegate void OnMultiSortChanged ( MultiSortSettings sortSettings );

        public event OnMultiSortChanged MultiSortChanged;

        /// <summary>
        /// Creates a new instance of the SortDialog
        /// </summary>
        public SortDialog ()
        {
            InitializeComponent ();
            m_dragger.Attach ( this );
        }

        private FrameworkElementDragger     m_dragger = new FrameworkElementDragger ();

        public void Show ( MultiSortSettings sortSettings )
        {
            // Items are added only on the first Show, so repeated calls don't duplicate entries.
            EnsureComboPopulated ( m_sortField1 );
            EnsureComboPopulated ( m_sortField2 );
            EnsureComboPopulated ( m_sortField3 );

            base.DataContext        = sortSettings;
            Visibility              = Visibility.Visible;
        }

        private static void EnsureComboPopulated ( ComboBox combo )
        {
            if ( combo.Items.Count == 0 )
            {
                // Index 0 is None, which the selection handler treats as clearing the fields after
                // it.
                combo.Items.Add ( SortFields.None.ToString ());
                combo.Items.Add ( SortFields.Ack.ToString ());
                combo.Items.Add ( SortFields.State.ToString ());
                combo.Items.Add ( SortFields.Date.ToString ());
                combo.Items.Add ( SortFields.Message.ToString ());
                combo.Items.Add ( SortFields.Priority.ToString ());
            }
        }

        private void m_btnOk_Click ( object sender, RoutedEventArgs e )
        {
            Visibility = Visibility.Collapsed;
            // The settings are read back from DataContext, so Show must have run first for the
            // cast to yield an object rather than null.
            MultiSortSettings sortSettings  = base.DataContext as MultiSortSettings;

            // Confirming with OK always turns multi-sort on, whatever fields were chosen.
            sortSettings.IsEnabled = true;
            if ( !ReferenceEquals ( MultiSortChanged, null )) { MultiSortChanged ( sortSettings ); }
        }

        private void m_btnCancel_Click ( object sender, RoutedEventArgs e )
        {
            Visibility = Visibility.Collapsed;
        }

        private void m_sortField_SelectionChanged ( object sender, SelectionChangedEventArgs e )
        {
            ComboBox     sortCombo   = sender as ComboBox;
            if ( !ReferenceEquals ( sortCombo, null ))
            {
                // Choosing None in a field resets the later fields to None. Field 2 clears field
                // 3, and field 1 clears fields 2 and 3. Field 3 has no later fields, so choosing
                // None there changes nothing else.
                if ( sortCombo.SelectedIndex == 0 )
                {
                    if ( ReferenceEquals ( sortCombo, m_sortField2 ))     { m_sortField3.SelectedIndex = 0; }
                    else if ( ReferenceEquals ( sortCombo, m_sortField1 ))
                    {
                        m_sortField2.SelectedIndex = 0;
                        m_sortField3.SelectedIndex = 0;
                    }
                }
            }
        }
    }
}
