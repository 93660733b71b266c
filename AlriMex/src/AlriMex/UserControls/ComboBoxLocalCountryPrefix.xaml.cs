/*
 * Wraps an inner ComboBox, re-raising its SelectionChanged to outside listeners with the inner box
 * as sender and passing SelectedValue straight through to it.
 */
using System.Windows;
using System.Windows.Controls;

namespace AlriMex.UserControls
{
    /// <summary>
    /// Interaction logic for ComboBoxLocalCountryPrefix.xaml
    /// </summary>
    public partial class ComboBoxLocalCountryPrefix : UserControl
    {
        public event SelectionChangedEventHandler SelectionChanged;

        public ComboBoxLocalCountryPrefix()
        {
            InitializeComponent();
            comboBox.SelectionChanged += new SelectionChangedEventHandler(comboBox_SelectionChanged);
        }

        private void comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The local copy keeps a handler removed on another thread between the null check and
            // the call from causing a null dereference.
            SelectionChangedEventHandler handler = SelectionChanged;
            if (handler != null)
                handler(sender, e);
        }

        public object SelectedValue
        {
            get
            {
                return comboBox.SelectedValue;
            }
            set
            {
                comboBox.SelectedValue = value;
            }
        }
    }
}
