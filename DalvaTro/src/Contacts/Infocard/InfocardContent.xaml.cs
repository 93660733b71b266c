/*
 * Hosts a contact's infocard: a row of toggle buttons, each of which shows one detail panel in
 * gridContent. On load, checkButton hides buttons that have nothing to show and picks the opening
 * tab from InfocardCache or from the contact's data. It then calls makePage, which leaves only the
 * chosen toggle checked and disabled, builds each panel once and reuses it, and records the tab in
 * the cache. On unload, Release starts the cache's expiry countdown and saves the contact-lists
 * panel if it was opened.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using ZenvoTec;
using ZenvoTec.ViewModels;
using ZenvoTec.Utils.CustomEventArgs;
using GalaSoft.MvvmLight.Messaging;
using ZenvoTec.ViewModels.CallerModels.Contacts;
using TWS_Database;
using ZenvoTec.Utils;

namespace DalvaTro.Contacts.Infocard
{
    public partial class InfocardContent
    {
        /// <summary>
        /// Each panel is created the first time its tab is selected and then kept for the life of
        /// this control, so switching back reuses the same instance and its state.
        /// </summary>
        private InfocardAlerter _infocardAlerter;
        private InfocardInformation _infocardInformation;
        private InfocardInternet _infocardInternet;
        private InfocardHotkey _infocardHotkey;
        private InfocardPresence _infocardPresence;
        private InfocardContactsLists _infocardContactsLists;
        private InfocardPhones _infocardPhones;

        #region constructor and destructor
        /// <summary>
        /// Constructor
        /// </summary>
        public InfocardContent()
        {
            InitializeComponent();

            this.Loaded += InfocardContent_Loaded;
            this.Unloaded += InfocardContent_Unloaded;
        }


        /// <summary>
        /// libere les ressources
        /// </summary>
        public void Release()
        {
            // Starts the 45-second countdown after which the remembered tab is forgotten.
            // Reopening the same contact before then goes through makePage to InfocardCache.Add,
            // which stops the countdown.
            InfocardCache.Activate(((CContactExt)DataContext).PersonGuid);
            // This is null when the lists tab was never opened in this control, and then there is
            // nothing to save.
            if (_infocardContactsLists != null)
            {
                _infocardContactsLists.Save();
            }
        }
        #endregion

        #region InfocardContent_Loaded / InfocardContent_Unloaded
        void InfocardContent_Loaded(object sender, System.Windows.RoutedEventArgs e)
        { 
            checkButton();

            this.RendererTranslate();
        }


        private void InfocardContent_Unloaded(object sender, System.Windows.RoutedEventArgs e)
        { 
            Release();
        }
        #endregion

        private void checkButton()
        {
            var context = (CContactExt)DataContext;

            int containerClientPhone = context.PhonesExt.Count(); //device present in exitant client
            int containerDevicesPhone = context.Devices.Count(); //device of the contact
            int containerEmail = context.Emails.Count();
            int containerUrl = context.Urls.Count();
            int containerAdresse = context.Addresses.Count();

            // Phones is hidden only when both the contact's phones and its devices are empty.
            // Internet is hidden only when emails, URLs and addresses are all empty.
            if (containerClientPhone == 0 && containerDevicesPhone == 0)
                btnPhones.Visibility = Visibility.Collapsed;

            if (containerEmail == 0 && containerUrl == 0 && containerAdresse == 0)
                btnInternet.Visibility = Visibility.Collapsed;

            if (!ViewModelLocator.Authorisation.TWS_ALERTER)
                btnAlerter.Visibility = Visibility.Collapsed;

            // Returns the name of the toggle shown last for this person, or null or blank when
            // there is none or it has expired.
            String whatToOpen = InfocardCache.Get(context.PersonGuid);

            if (!String.IsNullOrWhiteSpace(whatToOpen))
            {
                // The stored name is resolved as an element name. If it does not resolve to a
                // ToggleButton, no tab is selected here.
                var btn = FindName(whatToOpen);
                if (btn is ToggleButton)
                {
                    (btn as ToggleButton).IsChecked = true;
                    makePage(((ToggleButton)btn).Name);
                }
            }
            else
            {
                // On a first opening the priority is alerter (when requested and authorised), then
                // phones, then internet, then infos. For example, a contact with no phones or
                // devices but one email opens btnInternet.
                ToggleButton toon = btnPhones;
                if (context.OpenAlerter && ViewModelLocator.Authorisation.TWS_ALERTER)
                {
                    toon = btnAlerter;
                }
                else if (containerClientPhone > 0 || containerDevicesPhone > 0)
                {
                    toon = btnPhones;
                }
                else if (containerEmail > 0 || containerUrl > 0 || containerAdresse > 0)
                {
                    toon = btnInternet;
                }
                else
                {
                    toon = btnInfos;
                }
                toon.IsChecked = true;
                makePage(toon.Name);
            }

            if (context.IsEditable)
            {
                btnEdit.Visibility = Visibility.Visible;
                Separator.Visibility = Visibility.Visible;
            }

            // Presence applies only to contacts that are users, and the hotkey tab is hidden on
            // MAC.
            if (!context.IsUser)
            {
                btnPresence.Visibility = Visibility.Collapsed;
            }
            if (CSettings.PlatformOS == EPlatformOS.MAC)
            {
                btnHotKey.Visibility = Visibility.Collapsed;
            }
        }

        #region Button  Handler
        private void ToggleButton_Click(object sender, RoutedEventArgs e)
        {
            ToggleButton currentButton = sender as ToggleButton;
            // Each toggle's element name is the key that makePage switches on, so renaming a
            // button in XAML changes which case it reaches.
            makePage(currentButton.Name);
        }
        #endregion

        private void makePage(String btnName)
        {
            CContactExt context = (CContactExt)DataContext;
            // Only one panel is hosted at a time. Clearing first also detaches a cached panel
            // before it is added again, since an element can have only one parent.
            gridContent.Children.Clear();

            // Every toggle is reset to unchecked and enabled, and then the selected one is checked
            // and disabled, so the active tab cannot be clicked again.
            btnAlerter.IsChecked = false;
            btnAlerter.IsEnabled = true;

            btnPhones.IsChecked = false;
            btnPhones.IsEnabled = true;

            btnInfos.IsChecked = false;
            btnInfos.IsEnabled = true;

            btnInternet.IsChecked = false;
            btnInternet.IsEnabled = true;

            btnHotKey.IsChecked = false;
            btnHotKey.IsEnabled = true;

            btnPresence.IsChecked = false;
            btnPresence.IsEnabled = true;

            btnCntLists.IsChecked = false;
            btnCntLists.IsEnabled = true;

            switch (btnName)
            {

                case "btnAlerter":
                    btnAlerter.IsChecked = true;
                    btnAlerter.IsEnabled = false;
                    if (_infocardAlerter == null)
                    {
                        _infocardAlerter = new InfocardAlerter(context);
                    }
                    gridContent.Children.Add(_infocardAlerter);
                    break;

                case "btnInfos":
                    btnInfos.IsChecked = true;
                    btnInfos.IsEnabled = false;
                    if (_infocardInformation == null)
                    {
                        _infocardInformation = new InfocardInformation(context);
                    }
                    gridContent.Children.Add(_infocardInformation);
                    break;

                case "btnInternet":
                    btnInternet.IsChecked = true;
                    btnInternet.IsEnabled = false;
                    if (_infocardInternet == null)
                    {
                        _infocardInternet = new InfocardInternet(context);
                    }
                    gridContent.Children.Add(_infocardInternet);
                    break;

                case "btnHotKey":
                    btnHotKey.IsChecked = true;
                    btnHotKey.IsEnabled = false;
                    if (_infocardHotkey == null)
                    {
                        _infocardHotkey = new InfocardHotkey(context);
                    }
                    gridContent.Children.Add(_infocardHotkey);
                    break;

                case "btnPresence":
                    btnPresence.IsChecked = true;
                    btnPresence.IsEnabled = false;
                    if (_infocardPresence == null)
                    {
                        _infocardPresence = new InfocardPresence(context);
                    }
                    gridContent.Children.Add(_infocardPresence);
                    break;

                case "btnCntLists":
                    btnCntLists.IsChecked = true;
                    btnCntLists.IsEnabled = false;
                    if (_infocardContactsLists == null)
                    {
                        _infocardContactsLists = new InfocardContactsLists(context);
                    }
                    gridContent.Children.Add(_infocardContactsLists);
                break;

                // Any name not matched above falls through to the phones panel.
                case "btnPhones":
                default:
                    btnPhones.IsChecked = true;
                    btnPhones.IsEnabled = false;
                    if (_infocardPhones == null)
                    {
                        _infocardPhones = new InfocardPhones(context);
                    }
                    gridContent.Children.Add(_infocardPhones);
                    break;

            }
            // Stores the requested name, even when the default case showed phones, and stops any
            // running expiry countdown for this person.
            InfocardCache.Add(context.PersonGuid, btnName);
        }

        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            CContactExt context = (CContactExt)DataContext;

            // Sent with the "OpenWindow" token. Whatever is registered for that token receives the
            // contact as Parameter, with the window type ANNUAIRE_ITEM.
            ParametersWindowArgs ews = new ParametersWindowArgs { WindowType = ZenvoTec.ViewModels.EWindow.ANNUAIRE_ITEM, Parameter = context };
            Messenger.Default.Send(new GalaSoft.MvvmLight.Messaging.NotificationMessage<ParametersWindowArgs>(ews, string.Empty), "OpenWindow");
        }

    }





}
