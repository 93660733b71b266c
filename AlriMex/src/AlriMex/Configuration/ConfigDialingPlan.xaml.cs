/*
 * Edits a dialing plan received from the dialing-plan controller and copies the plan's three
 * prefixes onto every rule after each edit. The prefix boxes, the country combo, the internal
 * length box and the rules grid all write straight into the held CDialingPlan object. They also
 * raise a change flag that the controller can read through HasChanged and clear with Saved. The
 * test button first sends the edited plan to the controller, then shows how the controller
 * normalises a sample number.
 */
#region Using Directives

using DorreNo;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SelleNia;
using TWS_Interfaces;
using ZenvoTec.Datas;

#endregion Using Directives

namespace AlriMex.Configuration
{
    public partial class ConfigDialingPlan : UserControl, IDialingPlanView
    {
        /// <summary>
        /// Plan being edited. It is filled only by the DialingPlan setter, and the edit handlers
        /// write into it directly.
        /// </summary>
        private CDialingPlan _dialingPlan = null;
        /// <summary>
        /// Set by the edit handlers and cleared only by Saved.
        /// </summary>
        private bool _hasChanged = false;

        public ConfigDialingPlan()
        {
            try
            {
                InitializeComponent();

                CContext.Controllers.DialingPlan.View = this;
                // If any step throws and no plan has been assigned through the DialingPlan setter
                // yet, the control is disabled, so the user cannot reach the handlers that
                // dereference _dialingPlan.
                CContext.Controllers.DialingPlan.Get(null);
            }
            catch (System.Exception)
            {
                if (_dialingPlan == null)
                    IsEnabled = false;
            }
        }

        #region IDialingPlanView Membres

        public bool HasChanged
        {
            get { return _hasChanged; }
        }

        public CDialingPlan DialingPlan
        {
            get { return _dialingPlan; }
            // The field is assigned before the controls are filled, so any handler raised by these
            // assignments updates the new plan. A null value throws at the first property read.
            set
            {
                _dialingPlan = value;
                textBoxExternalPrefix.Text = _dialingPlan.ExternalPrefix;
                textBoxInternalLength.Text = _dialingPlan.InternalLength.ToString();
                textBoxInternationalPrefix.Text = _dialingPlan.InternationalPrefix;
                comboBoxLocalCountryPrefix.SelectedValue = _dialingPlan.LocalCountryPrefix;
                // The grid binds to the plan's own rule collection, so row edits change the plan
                // in place.
                dataGridRules.DataContext = _dialingPlan.DialingPlanRules;
                refreshRules();
            }
        }

        public void Saved()
        {
            _hasChanged = false;
        }

        #endregion IDialingPlanView Membres

        /// <summary>
        /// Each rule gets the plan's international, external and local country prefixes. Rules
        /// therefore always carry the values now in the plan. An empty rule list makes this a
        /// no-op.
        /// </summary>
        private void refreshRules()
        {
            foreach (CDialingPlanRule rule in _dialingPlan.DialingPlanRules)
            {
                rule.InternationalPrefix = _dialingPlan.InternationalPrefix;
                rule.ExternalPrefix = _dialingPlan.ExternalPrefix;
                rule.LocalCountryPrefix = _dialingPlan.LocalCountryPrefix;
            }
        }

        /// <summary>
        /// Input that int.Parse rejects, such as "", "12a" or a value above Int32.MaxValue, is
        /// swallowed. The plan then keeps its previous length and the flag is not set. For example,
        /// "4" stores 4. The length is not copied onto rules, so no refresh is needed.
        /// </summary>
        private void textBoxInternalLength_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                _dialingPlan.InternalLength = int.Parse(textBoxInternalLength.Text);
                _hasChanged = true;
            }
            catch
            {
            }
        }

        private void comboBoxLocalCountryPrefix_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared selection gives null and is ignored, so the plan keeps its last country
            // prefix.
            if (comboBoxLocalCountryPrefix.SelectedValue != null)
            {
                _dialingPlan.LocalCountryPrefix = comboBoxLocalCountryPrefix.SelectedValue.ToString();
                refreshRules();
                _hasChanged = true;
            }
        }

        private void textBoxExternalPrefix_TextChanged(object sender, TextChangedEventArgs e)
        {
            _dialingPlan.ExternalPrefix = textBoxExternalPrefix.Text;
            refreshRules();
            _hasChanged = true;
        }

        private void textBoxInternationalPrefix_TextChanged(object sender, TextChangedEventArgs e)
        {
            _dialingPlan.InternationalPrefix = textBoxInternationalPrefix.Text;
            refreshRules();
            _hasChanged = true;
        }

        private void dataGridRules_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // A cancelled row edit leaves the flag as it was.
            if (e.EditAction == DataGridEditAction.Commit)
                _hasChanged = true;
        }

        /// <summary>
        /// The rules are refreshed after each cell edit but not marked as changed. The change is
        /// recorded only when the row edit is committed.
        /// </summary>
        private void dataGridRules_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            refreshRules();
        }

        private void dataGridRules_UnloadingRow(object sender, DataGridRowEventArgs e)
        {
            // Any row unload sets the flag, whatever the reason for the unload.
            _hasChanged = true;
        }

        private void buttonTest_Click(object sender, RoutedEventArgs e)
        {
            // mettre à jour le plan de numérotation dans le contrôleur
            CContext.Controllers.DialingPlan.Set(null, _dialingPlan);

            // The plan is pushed to the controller first, so the test uses the unsaved edits. This
            // does not clear _hasChanged.
            textBoxResult.Text = CContext.Controllers.DialingPlan.NormalizeNumberFromCallerToPbx(null,textBoxTest.Text);
        }

        private void labelToogleDialingPlanRules_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The grid's current visibility decides the state of all five controls, so they are
            // always shown or hidden together.
            if (dataGridRules.Visibility == Visibility.Visible)
            {
                textBlockDialingRules.Visibility = Visibility.Collapsed;
                dataGridRules.Visibility = Visibility.Collapsed;
                textBoxTest.Visibility = Visibility.Collapsed;
                textBoxResult.Visibility = Visibility.Collapsed;
                buttonTest.Visibility = Visibility.Collapsed;
            }
            else
            {
                textBlockDialingRules.Visibility = Visibility.Visible;
                dataGridRules.Visibility = Visibility.Visible;
                textBoxTest.Visibility = Visibility.Visible;
                textBoxResult.Visibility = Visibility.Visible;
                buttonTest.Visibility = Visibility.Visible;
            }
        }
    }
}
