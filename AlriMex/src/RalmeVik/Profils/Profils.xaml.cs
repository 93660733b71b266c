/*
 * The profiles preferences view. It keeps the tab control's selection in step with the profile
 * selected in ProfilesParameter. It opens a rule editor popup when another part of the program
 * sends the NewRule or EditRule message, and shows an error popup for DeletePhoneError. In the
 * editor, onCheck validates the rule when OK is pressed; onEditOrCreateRule then applies the
 * pending forward target and runs the save command. The editor, its validation and its save all
 * work on ProfilesParameter.EditRule through ViewModelLocator.
 */
using System;
using System.Linq;
using System.Text;


using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TWS_Database;
using DalvaTro;
using DalvaTro.PopUp;
using GalaSoft.MvvmLight.Messaging;

using RalmeVik.Forward.RulesManagment.NewRules;
using ZenvoTec;
using ZenvoTec.Utils.CustomEventArgs;
using TWS_Logger;
using ZenvoTec.Utils;
using System.Text.RegularExpressions;
using ZenvoTec.ViewModels.Preferences;
using ZenvoTec.ViewModels.Preferences.Profils;
using ZenvoTec.ViewModels.Preferences.Rules;


namespace RalmeVik.Profils
{
    public partial class Profils : UserControl
    {
        /// <summary>
        /// Shared lock for selection handling. C# locks are re-entrant, so a nested
        /// SelectionChanged raised on the same thread by setting SelectedItem still runs.
        /// </summary>
        private static object locker = new object();
        /// <summary>
        /// Points to the most recently constructed view; each construction overwrites it.
        /// </summary>
        public static Profils Instance;
        private Confirmation _confirmation;

        public Profils()
        {
            InitializeComponent();
            Instance = this;

            // Each token maps a NotificationMessage sent elsewhere to one handler here: both rule
            // tokens open the editor with a different title.
            Messenger.Default.Register<NotificationMessage>(this, "EditRule", onEditRule);
            Messenger.Default.Register<NotificationMessage>(this, "NewRule", onNewRule);
            Messenger.Default.Register<NotificationMessage>(this, "DeletePhoneError", onDeletePhoneError);
        }

        private void onDeletePhoneError(NotificationMessage obj)
        {
            try
            {
                // The error popup is built once and then reused, so every later DeletePhoneError
                // shows the same popup and message.
                if (_confirmation == null)
                {
                    _confirmation = new Confirmation(TWS_Localizing.Languages.Language.Error,
                                                     TWS_Localizing.Languages.Language.DeletePhoneError,
                                                     true,
                                                     false);
                    _confirmation.ParentElement = DalvaTro.GenericWindow.CGenericWindow.GetContent("MainWindowPreferences");
                }
                _confirmation.Show();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                lock (locker)
                {
                    CLogger.Info("Profils - TabControl_SelectionChanged");
                    if (sender != null)
                    {
                        CLogger.Info("Profils - TabControl_SelectionChanged : sender != null");
                        TabControl tc = (TabControl)sender;

                        // Equal counts, such as one tab removed and one added, mean the user
                        // switched tabs, so that tab's profile becomes the selected one. Unequal
                        // counts lead to the branch below, which steers the selection back to the
                        // selected or active profile.
                        if (e.AddedItems.Count == e.RemovedItems.Count)
                        {
                            CLogger.Info("Profils - TabControl_SelectionChanged : AddedItems = Item selected");

                            FrameworkElement selectedTabItem = (FrameworkElement)tc.SelectedItem;
                            if (selectedTabItem != null && selectedTabItem.DataContext != null)
                            {
                                // The tab's DataContext is the CProfileExt set by
                                // CProfilToTabItemConverter, and its Guid identifies the profile.
                                ViewModelLocator.Preferences.ProfilesParameter.SetSelectedProfil(((CProfileExt)(selectedTabItem.DataContext as CProfileExt)).Guid);
                            }
                        }
                        else if (tc.SelectedIndex != -1)
                        {
                            CLogger.Info("Profils - TabControl_SelectionChanged : tc.SelectedIndex != -1");

                            string  sguid = ViewModelLocator.Preferences.ProfilesParameter.GetSelectedOrActiveProfileGuid();

                            // Finds the tab whose profile has that guid. SelectedItem is
                            // reassigned only when a different tab is showing, which avoids
                            // raising SelectionChanged again for the current tab. If no tab
                            // matches, the selection stays as it is.
                            foreach (MyTabItemsTop mt in tc.ItemsSource)
                            {
                                if (((CProfileExt)mt.DataContext).Guid == sguid)
                                {
                                    // SelectedIndex is not -1 here, so SelectedItem is expected to
                                    // hold a tab with a CProfileExt context.
                                    if (((CProfileExt)((FrameworkElement)tc.SelectedItem).DataContext).Guid != ((CProfileExt)mt.DataContext).Guid)
                                    {
                                        tc.SelectedItem = mt;
                                        break;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private void onNewRule(NotificationMessage mess)
        {
            try
            {
                showRuleEditor(TWS_Localizing.Languages.Language.CreateRule);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private void onEditRule(NotificationMessage mess)
        {
            try
            {
                showRuleEditor(TWS_Localizing.Languages.Language.EditRule);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Set by showRuleEditor to the title of the editor opened last.
        /// </summary>
        string _currentTitle;

        private void showRuleEditor(string title)
        {
            try
            {
                _currentTitle = title;

                EditOrCreateRuleControl c = new EditOrCreateRuleControl();

                // CancelOk popup: onCheck is assigned as CheckWhenOk, and onEditOrCreateRule
                // receives the result with the editor control passed back as UserState.
                ConfirmationCaller.EPopupAction epa = ConfirmationCaller.EPopupAction.CancelOk;
                ConfirmationCaller ccRules = new ConfirmationCaller(MainWindowPreferences.Instance.LayoutRoot
                                                                  , c
                                                                  ,  epa
                                                                  , Double.NaN
                                                                  , title
                                                                  , onEditOrCreateRule
                                                                  , c);
               

                ccRules.CheckWhenOk = onCheck;
                // Minimum popup width; NaN was passed as the width in the constructor above.
                ccRules.MinWidth = 580;

                // The save button is enabled only while the editor's DataContext reports IsCanSave
                // as true.
                Binding b1 = new Binding();
                b1.Source = c.DataContext;
                b1.Path = new PropertyPath("IsCanSave");

                // Depends on the popup containing an element named ButtonSave; if none is found,
                // SetBinding throws and the catch below logs it, leaving the popup unshown.
                Button b = (Button)ccRules.FindName("ButtonSave");
                b.SetBinding(Button.IsEnabledProperty, b1);


                ccRules.Show();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Validates ProfilesParameter.EditRule and returns a CResult whose ErrorMessage is left
        /// unset when the rule passes. Each failed check throws, so only the first problem is
        /// reported, in this order: name, number, numeric form, forbidden prefix.
        /// </summary>
        TWS_Database.CResult onCheck()
        {
            CResult res = new CResult();
            try
            {
                if (string.IsNullOrEmpty(ViewModelLocator.Preferences.ProfilesParameter.EditRule.Name))
                {
                    throw new RulesException(TWS_Localizing.LangHelper.GetString("RulesErrorMessageTitle"));
                }
                if (string.IsNullOrEmpty(ViewModelLocator.Preferences.ProfilesParameter.EditRule.ForwardNumber))
                {
                    throw new RulesException(TWS_Localizing.LangHelper.GetString("RulesErrorMessageNumberEmpty"));
                }

                // Free text must be a number, unless a contact was picked or the display text is
                // one of the voicemail or external-number choices.
                if (ViewModelLocator.Preferences.ProfilesParameter.EditRule.ForwardPerson == null &&
                    ViewModelLocator.Preferences.ProfilesParameter.EditRule.ForwardNumberExt != TWS_Localizing.Languages.Language.VoiceMail && 
                    ViewModelLocator.Preferences.ProfilesParameter.EditRule.ForwardNumberExt != TWS_Localizing.Languages.Language.SimpleVoiceMail && 
                    ViewModelLocator.Preferences.ProfilesParameter.EditRule.ForwardNumberExt != TWS_Localizing.Languages.Language.OutNumber &&
                    CUtils.IsNumber(ViewModelLocator.Preferences.ProfilesParameter.EditRule.ForwardNumber) == false)
                {
                    throw new RulesException(TWS_Localizing.LangHelper.GetString("RulesErrorMessageIsNotANumber"));
                }

                // Semicolon-separated prefixes; empty entries, such as from a trailing ';', are
                // skipped. Example: with "00;09", an extracted number 0912345 starts with "09" and
                // is rejected.
                string fobiddenPrefixes = CPreferencesManager.GetParameter<string>("RulesForbiddenPrefixNumber");
                if (!string.IsNullOrWhiteSpace(fobiddenPrefixes))
                {
                    string[] allFob = fobiddenPrefixes.Split(';');
                    string  tempFN  = CUtils.ExtractNumber(ViewModelLocator.Preferences.ProfilesParameter.EditRule.ForwardNumber, true);
                    if (allFob.Any(u => !string.IsNullOrEmpty(u) && tempFN.StartsWith(u)))
                    {
                        throw new RulesException(TWS_Localizing.LangHelper.GetString("RulesErrorMessageNumberForbidden"));
                    }
                }
            }
            catch (RulesException ex)
            {
                CLogger.Warn(ex.Message);
                res.ErrorMessage = ex.Message;
            }
            catch (Exception ex)
            {
                // Unexpected errors also block the save, with the exception text shown as the
                // message.
                CLogger.Error(ex);
                res.ErrorMessage = ex.Message;
            }
            return res;
        }

        /// <summary>
        /// Runs when the editor popup closes; nothing happens on Cancel.
        /// </summary>
        public void onEditOrCreateRule(object sender, ConfirmationEventArgs e)
        {
            try
            {
                if (e.IsOk)
                {
                    EditOrCreateRuleControl eorc = e.UserState as EditOrCreateRuleControl;

                    //mise a jour du forward avec les numéros sinon il faut appuyer sur entré ou cliqué sur rechercher
                    if (eorc.generalRuleInfo.autoCompleteBoxForward.contactACB.SelectedItem != null)
                    {
                        // A chosen suggestion is applied through the box's own selection command,
                        // just as picking it by hand would be.
                        eorc.generalRuleInfo.autoCompleteBoxForward.SelectedCommand.Execute(eorc.generalRuleInfo.autoCompleteBoxForward.contactACB.SelectedItem);
                    }
                    else if (Regex.IsMatch(eorc.generalRuleInfo.autoCompleteBoxForward.contactACB.Text, @"^[0-9\+\*\#\(\)\[\]\.\- ]+$"))
                    {
                        CRuleFilterContact rcc          = new CRuleFilterContact();
                        rcc.PhoneNumber                 = eorc.generalRuleInfo.autoCompleteBoxForward.contactACB.Text;
                        eorc.generalRuleInfo.autoCompleteBoxForward.SelectedCommand.Execute(rcc);
                    }

                    // The save runs after the forward target is applied, so the saved rule
                    // includes it.
                    ViewModelLocator.Preferences.ProfilesParameter.Command_SaveRule.Execute(null);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
    }

    /// <summary>
    /// Marks validation failures so onCheck can tell them apart from unexpected errors and log them
    /// as warnings.
    /// </summary>
    public class RulesException : Exception
    {
        public RulesException(string message) : base(message) { }
    }
}
