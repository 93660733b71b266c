/*
 * Code-behind for the date part of a rule editor. It labels the seven weekday buttons with the
 * first letter of each localized day name, refreshing them through a weak language-change
 * subscription. It passes the header checkbox state to the rule and to the expander's CheckHeader
 * command. When a date picker or hour drop-down closes, it writes back into that control the value
 * held by the CRuleExt data context.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using SELDAREX_Localizing;
using SELDAREX_Localizing.Languages;
using ZenvoTec.ViewModels.Preferences.Rules;

namespace RalmeVik.Forward.RulesManagment.NewRules.Dates
{
    public partial class DatesFiltersRules
    {
        public DatesFiltersRules()
        {
            InitializeComponent();
            Catel.WeakEventListener<DatesFiltersRules, LangHelper, EventArgs>
                .SubscribeToWeakGenericEvent(this, null, "OnChangedLanguage",
                LangHelper_OnChangedLanguage);
            // Called once at construction so the buttons have labels before any language change.
            LangHelper_OnChangedLanguage(this, null);
        }


        public void LangHelper_OnChangedLanguage(object sender, EventArgs e)
        {
            // Substring(0, 1) needs a non-empty localized name. Example: "Monday" gives "M", while
            // in English both Tuesday and Thursday show "T".
            MondayButton.Content = SELDAREX_Localizing.Languages.Language.Monday.Substring(0, 1);
            ThursdayButton.Content = SELDAREX_Localizing.Languages.Language.Thursday.Substring(0, 1);
            WednesdayButton.Content = SELDAREX_Localizing.Languages.Language.Wednesday.Substring(0, 1);
            TuesdayButton.Content = SELDAREX_Localizing.Languages.Language.Tuesday.Substring(0, 1);
            FridayButton.Content = SELDAREX_Localizing.Languages.Language.Friday.Substring(0, 1);
            SaturdayButton.Content = SELDAREX_Localizing.Languages.Language.Saturday.Substring(0, 1);
            SundayButton.Content = SELDAREX_Localizing.Languages.Language.Sunday.Substring(0, 1);

        }

        #region events Control On check Event

        private void MyExpander_OnCheckEvent(object o, EventArgs e)
        {
            if (o != null)
            {
                // The checkbox's DataContext is cast to CRuleExt. A null context casts to null and
                // is skipped below.
                var tag = ((CRuleExt)((FrameworkElement)o).DataContext);
                if (tag != null)
                {
                    // An indeterminate (null) checkbox state counts as unchecked, and CheckHeader
                    // then receives the updated rule.
                    tag.IsDateFiltered = ((CheckBox)o).IsChecked ?? false;
                    expanderDates.CheckHeader.Execute(tag);

                }

            }
        }

        #endregion

        #region events DatePicker


        private void DatePicker_CalendarClosed(object sender, RoutedEventArgs e)
        {
            // Re-reads the start day from the control's CRuleExt data context and shows it in the
            // picker.
            dtStart.SelectedDate = ((CRuleExt)DataContext).DateStartDay;
        }

        private void dtEnd_CalendarClosed(object sender, RoutedEventArgs e)
        {
            // Same as for the start picker, using the rule's DateEndDay.
            dtEnd.SelectedDate = ((CRuleExt)DataContext).DateEndDay;
        }

        #endregion events DatePicker

        #region change hour
        private void cbxStartHour_DropDownClosed(object sender, EventArgs e)
        {
            // Puts the rule's DateStartHour back as the selected item after the drop-down closes.
            cbxStartHour.SelectedItem = ((CRuleExt)DataContext).DateStartHour;
        }

        private void cbxEndHour_DropDownClosed(object sender, EventArgs e)
        {
            // Same for the end hour, using DateEndHour.
            cbxEndHour.SelectedItem = ((CRuleExt)DataContext).DateEndHour;
        }
        #endregion
    }


}
