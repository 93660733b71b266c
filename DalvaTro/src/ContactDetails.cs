using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Linq;
using System.Windows.Input;
using System.ComponentModel;
namespace DalvaTro
{
    using Catel;
    using Microsoft.Expression.Interactivity.Input;
    using Microsoft.Expression.Interactivity.Layout;
    using Silverlight.Windows;
    using System.Diagnostics;
    using System.Windows.Automation;
    using System.Windows.Interactivity;
    using System.Windows.Media.Animation;
    using System.Windows.Resources;
    using System.Windows.Threading;
    using TWS_Constants;
    using TWS_Database;
    using TWS_GenericClass;
    using TWS_Localizing.Languages;
    using TWS_Logger;
    using ZenvoTec;
    using ZenvoTec.Utils;
    using ZenvoTec.ViewModels;
    using ZenvoTec.ViewModels.CallerModels.Contacts;
    using ZenvoTec.ViewModels.CallerModels;

    /// <summary>
    /// Une vue détaillé sur le contact , avec information sur le contact 
    /// </summary>
    [TemplatePart(Name = ContactDetails.MyDetailsPanel, Type = typeof(StackPanel))]
    [TemplatePart(Name = ContactDetails.MyOpenChatButton, Type = typeof(Button))]
    [TemplatePart(Name = ContactDetails.MyOpenVideoChatButton, Type = typeof(Button))]
    [TemplatePart(Name = ContactDetails.MyActionAddInList, Type = typeof(Button))]
    [TemplatePart(Name = ContactDetails.MyDisplayGrid, Type = typeof(Grid))]
    [TemplatePart(Name = ContactDetails.MyActionCallReconnectCall, Type = typeof(Button))]
    [TemplatePart(Name = ContactDetails.MyActionCallHangUp, Type = typeof(Button))]
    [TemplatePart(Name = ContactDetails.MyActionCallTransferCall, Type = typeof(Button))]
    [TemplatePart(Name = ContactDetails.MyActionCallDivertCall, Type = typeof(Button))]
    [TemplatePart(Name = ContactDetails.MyDisplayName, Type = typeof(TextBlock))]
    [TemplatePart(Name = ContactDetails.MyActions, Type = typeof(StackPanel))]
    [TemplatePart(Name = ContactDetails.MyOpenDocumentButton, Type = typeof(Button))]
    [TemplatePart(Name = ContactDetails.MyActionCallTransferButton, Type = typeof(Button))]
    [TemplatePart(Name = ContactDetails.MyActionCallDivertButton, Type = typeof(Button))]
    [TemplatePart(Name = ContactDetails.MyDelimiter, Type = typeof(ContentControl))]
    public class ContactDetails : ContentControl
    {
        #region Constants

        private const string MyGridContentPicture = "MyGridContentPicture";

        private const string MyDisplayGrid = "MyDisplayGrid";

        private const string MyDetailsPanel = "MyDetailsPanel";

        private const string MyOpenChatButton = "MyOpenChatButton";

        private const string MyOpenVideoChatButton = "MyOpenVideoChatButton";

        private const string MyActionAddInList = "MyActionAddInList";

        private const string MyActionCallReconnectCall = "MyActionCallReconnectCall";

        private const string MyActionCallHangUp = "MyActionCallHangUp";

        private const string MyActionCallTransferCall = "MyActionCallTransferCall";

        private const string MyActionCallTransferButton = "MyActionCallTransferButton";

        private const string MyActionCallDivertCall = "MyActionCallDivertCall";

        private const string MyActionCallDivertButton = "MyActionCallDivertButton";

        private const string MyDisplayName = "MyDisplayName";

        private const string MyActions = "MyActions";

        private const string MyOpenDocumentButton = "MyOpenDocumentButton";

        private const string MySupervision = "MySupervision";

        private const string GridDetailsButtons = "GridDetailsButtons";

        private const string MyDelimiter = "MyDelimiter";
        #endregion Constants

        #region Fields
        /// <summary>
        /// Ce controle contient l'image de background ou juste le carré de Background de couleurs
        /// </summary>
        private Grid _gridContentPicture;

        /// <summary>
        /// Grid à retouver dans le template
        /// </summary>
        private Grid _displayGrid;


        /// <summary>
        /// Grid des boutons de détails
        /// </summary>
        private Grid _gridDetailsButtons;

        /// <summary>
        /// Panel Permettant de mettre un panel avec les actions 
        /// </summary>
        private StackPanel _detailsPanel;

        /// <summary>
        /// L'action Call 
        /// </summary>
        private Button _actionCallReconnectCall;

        /// <summary>
        /// Raccrocher l'appel
        /// </summary>
        private Button _actionCallHangUp;

        /// <summary>
        /// Transférer un appel
        /// </summary>
        private Button _actionCallTransfer;

        /// <summary>
        /// Transférer un appel en un clic
        /// </summary>
        private Button _actionCallTransferOne;

        /// <summary>
        /// Dévier un appel
        /// </summary>
        private Button _actionCallDivert;

        /// <summary>
        /// Dévier un appel en un clic
        /// </summary>
        private Button _actionCallDivertOne;

        /// <summary>
        /// Le display Name du control
        /// </summary>
        private TextBlock _myDisplayName;

        /// <summary>
        /// Supervision control
        /// </summary>
        private MySupervision _supervision;

        /// <summary>
        /// Supervision control 
        /// </summary>
        private System.Windows.Shapes.Rectangle _compactSupervision;

        /// <summary>
        /// Delimiter control
        /// </summary>
        private ContentControl _delimiter;

        #endregion Fields


        /// <summary>
        /// Gets or sets the SupervisionColor.
        /// </summary>
        public Brush SupervisionColor
        {
            get
            {
                return base.GetValue(SupervisionColorProperty) as Brush;
            }
            set
            {
                base.SetValue(SupervisionColorProperty, value);
            }
        }

        // Using a DependencyProperty as the backing store for SupervisionColor.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SupervisionColorProperty =
            DependencyProperty.Register("SupervisionColor", typeof(Brush), typeof(ContactDetails), new PropertyMetadata(null, new PropertyChangedCallback(UpdateSupervisionColor)));

        /// <summary>
        /// Update supervision
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void UpdateSupervisionColor(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ContactDetails control = d as ContactDetails;

            control.setSupervisionColor(e.NewValue as Brush);
        }

        /// <summary>
        /// Gets or sets the PresenceTWS.
        /// </summary>
        public CPresenceInfo PresenceTWS
        {
            get
            {
                return base.GetValue(PresenceTWSProperty) as CPresenceInfo;
            }
            set
            {
                base.SetValue(PresenceTWSProperty, value);
            }
        }

        // Using a DependencyProperty as the backing store for PresenceTWS.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty PresenceTWSProperty =
            DependencyProperty.Register("PresenceTWS", typeof(CPresenceInfo), typeof(ContactDetails), new PropertyMetadata(null, new PropertyChangedCallback(updatePresenceTWS)));

        /// <summary>
        /// MAJ de la présence TWS
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void updatePresenceTWS(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ContactDetails control = d as ContactDetails;

            CPresenceInfo presenceinfo = e.NewValue as CPresenceInfo;
            // Presence can be pushed from a non-UI thread; visual states and the child supervision
            // control must only be touched on the dispatcher thread, so the work is marshalled
            // there when needed.
            if (Deployment.Current.Dispatcher.CheckAccess())
            {
                // Visual state must follow every presence change, and the supervision child only
                // exists once the template is applied.
                control.setStateOffline(presenceinfo);

                if (control._supervision != null)
                {
                    control._supervision.PresenceTWS = presenceinfo;
                }
            }
            else
            {
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    control.setStateOffline(presenceinfo);

                    if (control._supervision != null)
                    {
                        control._supervision.PresenceTWS = presenceinfo;
                    }
                });
            }
        }

        /// <summary>
        /// Gets or sets the CtiActions.
        /// </summary>
        public string CtiActions
        {
            get
            {
                return base.GetValue(CtiActionsProperty) as string;
            }
            set
            {
                base.SetValue(CtiActionsProperty, value);
            }
        }

        // Using a DependencyProperty as the backing store for CtiActions.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty CtiActionsProperty =
            DependencyProperty.Register("CtiActions", typeof(string), typeof(ContactDetails), new PropertyMetadata(null, new PropertyChangedCallback(UpdateCtiActions)));

        /// <summary>
        /// Update Cti Actions
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void UpdateCtiActions(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ContactDetails control = d as ContactDetails;
            control.CTIActions(e.NewValue as string);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the ActionButtons should be visible.
        /// </summary>
        public bool DisplayActionButtons
        {
            get
            {
                return (bool)base.GetValue(DisplayActionButtonsProperty);
            }
            set
            {
                base.SetValue(DisplayActionButtonsProperty, value);
            }
        }

        // Using a DependencyProperty as the backing store for DisplayActionButtons.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty DisplayActionButtonsProperty =
            DependencyProperty.Register("DisplayActionButtons", typeof(bool), typeof(ContactDetails), new PropertyMetadata(true));

        /// <summary>
        /// Gets or sets a value indicating if it must display a linear contact display (meaning no picture, and only names)
        /// The exist only of this way for infocard to produce 2 view with the same window
        /// </summary>
        public bool CompactMode
        {
            get
            {
                return (bool)base.GetValue(CompactModeProperty);
            }
            set
            {
                base.SetValue(CompactModeProperty, value);
            }
        }

        public static readonly DependencyProperty CompactModeProperty =
            DependencyProperty.RegisterAttached("CompactMode", typeof(bool), typeof(ContactDetails), new PropertyMetadata(false, onCompactMode));

        private static void onCompactMode(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ContactDetails control = d as ContactDetails;

            control.changeDisplayMode();
        }

        /// <summary>
        /// Gets or sets a value indicating if it must display a infocard when pointed
        /// </summary>
        public bool CanUseInfocard
        {
            get
            {
                return (bool)base.GetValue(CanUseInfocardProperty);
            }
            set
            {
                base.SetValue(CanUseInfocardProperty, value);
            }
        }

        // Using a DependencyProperty as the backing store for CanUseInfocard.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty CanUseInfocardProperty =
            DependencyProperty.Register("CanUseInfocard", typeof(bool), typeof(ContactDetails), new PropertyMetadata(true));

        /// <summary>
        /// Gets or sets the command to open a video chat.
        /// </summary>
        public ICommand CommandOpenVideoChat
        {
            get
            {
                return this.GetValue(CommandOpenVideoChatProperty) as ICommand;
            }
            set
            {
                this.SetValue(CommandOpenVideoChatProperty, value);
            }
        }

        // Using a DependencyProperty as the backing store for CommandOpenVideoChat.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty CommandOpenVideoChatProperty =
            DependencyProperty.Register("CommandOpenVideoChat", typeof(ICommand), typeof(ContactDetails), new PropertyMetadata(null));

        /// <summary>
        /// Gets or sets the CommandMakeCall
        /// </summary>
        public ICommand CommandMakeCall
        {
            get
            {
                return this.GetValue(CommandMakeCallProperty) as ICommand;
            }
            set
            {
                this.SetValue(CommandMakeCallProperty, value);
            }
        }

        // Using a DependencyProperty as the backing store for CommandMakeCall.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty CommandMakeCallProperty =
            DependencyProperty.Register("CommandMakeCall", typeof(ICommand), typeof(ContactDetails), new PropertyMetadata(null));

        /// <summary>
        /// Gets or sets the commande to interceptioning a call
        /// </summary>
        public ICommand CommandInterceptCall
        {
            get
            {
                return this.GetValue(CommandInterceptCallProperty) as ICommand;
            }
            set
            {
                this.SetValue(CommandInterceptCallProperty, value);
            }
        }

        // Using a DependencyProperty as the backing store for CommandInterceptCall.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty CommandInterceptCallProperty =
            DependencyProperty.Register("CommandInterceptCall", typeof(ICommand), typeof(ContactDetails), new PropertyMetadata(null));

        /// <summary>
        /// Gets or sets the command to hang up
        /// </summary>
        public ICommand CommandHangUp
        {
            get
            {
                return this.GetValue(CommandHangUpProperty) as ICommand;
            }
            set
            {
                this.SetValue(CommandHangUpProperty, value);
            }
        }

        // Using a DependencyProperty as the backing store for CommandHangUp.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty CommandHangUpProperty =
            DependencyProperty.Register("CommandHangUp", typeof(ICommand), typeof(ContactDetails), new PropertyMetadata(null));


        /// <summary>
        /// Accès au model caché derrière le contacts
        /// </summary>
        private CContactExt currentContact
        {
            get
            {
                return this.DataContext as CContactExt;
            }
        }


        /// <summary>
        /// Details sur le contact, designation, lieu, numeros de téléphone, et  Email
        /// </summary>
        private DisplayContactsAllDetails _contactsDetails;

        private DisplayContactsAllDetails contactsDetails
        {
            get
            {
                if (_contactsDetails == null)
                {
                    // Built lazily with the DataContext at first use, so a later DataContext
                    // change is not reflected until the cache is cleared.
                    _contactsDetails = new DisplayContactsAllDetails(currentContact);
                }

                return _contactsDetails;
            }
        }

        /// <summary>
        /// Temps de reaction pour le détails
        /// </summary>
        private DispatcherTimer timerToOpen = new DispatcherTimer
        {
            Interval = new TimeSpan(0, 0, 0, 0, 600)
        };

        /// <summary>
        /// Memje temps de reaction pour éviter les invalid ecceptions
        /// Il faut que l'autre popup découpe pour qu'il n'y ai pas de loop entre cette cette popup et la popup de l'infocard
        /// </summary>
        private DispatcherTimer timerToClose = new DispatcherTimer
        {
            Interval = new TimeSpan(0, 0, 0, 0, 250)
        };

        /// <summary>
        /// Constructor
        /// </summary>
        public ContactDetails()
        {
            try
            {
                ViewModelLocator.Debug.Add("ContactDetails");

                //Check if compact mode
                this.changeDisplayMode();

                Loaded += new RoutedEventHandler(ContactDetails_Loaded);
                Unloaded += new RoutedEventHandler(ContactDetails_Unloaded);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        ~ContactDetails()
        {
            try
            {
                ViewModelLocator.Debug.Destroy("ContactDetails");
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        /// <summary>
        /// Modiifie le mode d'afficage du style ainsi que le template en fonction du mode compact
        /// </summary>
        private void changeDisplayMode()
        {
            // The compact template is used only when infocards are enabled globally; otherwise
            // CompactMode has no effect.
            if (ViewModelLocator.Preferences.ContactsParameter.EnabledInfocard && CompactMode)
            {
                Template = Application.Current.Resources["ContactCompactDetailsControlTemplate"] as ControlTemplate;
            }
            else
            {
                Template = Application.Current.Resources["ContactDetailsControlTemplate"] as ControlTemplate;
            }

            // Style is applied after Template, and is reset on each CompactMode change.
            Style = Application.Current.Resources["ContactDetailsControlStyle"] as Style;
        }

        /// <summary>
        /// Abonnement aux changements du contact et activation de l'infocard.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ContactDetails_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the control is re-parented; unsubscribing keeps the
            // contact subscription and infocard hooks from being added twice.
            Loaded -= new RoutedEventHandler(ContactDetails_Loaded);

            // Propertychanged subscribing
            WeakEventListener<ContactDetails, CContactExt, PropertyChangedEventArgs>.SubscribeToWeakPropertyChangedEvent(this, currentContact, propertyChanged, "PropertyChanged");

            // Temps de réaction
            if (ViewModelLocator.Preferences.ContactsParameter.EnabledInfocard && CanUseInfocard)
            {
                infocard();
            }
        }

        /// <summary>
        /// Release the infocard
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ContactDetails_Unloaded(object sender, RoutedEventArgs e)
        {
            Unloaded -= new RoutedEventHandler(ContactDetails_Unloaded);


            // Closes the shared popup whichever card opened it, so no card stays visible for a
            // control that has left the tree.
            CloseInfocard();
        }

        /// <summary>
        /// Notify du changement d'une propriété du modèle CContactExt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void propertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "ShowDetails":
                    displayDetails();
                    break;
            }
        }

        /// <summary>
        /// Méthode appelée au chargement du template.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _displayGrid = base.GetTemplateChild(MyDisplayGrid) as Grid;
            _detailsPanel = base.GetTemplateChild(MyDetailsPanel) as StackPanel;

            // Called as soon as the details panel is found so a contact already marked ShowDetails
            // is expanded on first display.
            displayDetails();

            _gridContentPicture = GetTemplateChild(MyGridContentPicture) as Grid;

            _myDisplayName = GetTemplateChild(MyDisplayName) as TextBlock;

            _supervision = GetTemplateChild(ContactDetails.MySupervision) as MySupervision;

            if (_supervision != null)
            {
                _supervision.PresenceTWS = this.PresenceTWS;

                // currentContact is the DataContext, so it must be a CContactExt when the template
                // is applied; a null DataContext throws here.
                if (!string.IsNullOrEmpty(currentContact.SupervisionColor))
                {
                    setSupervisionColor(CUtils.GetColorFromString(currentContact.SupervisionColor));
                }
            }

            _compactSupervision = GetTemplateChild("CompactSupervision") as System.Windows.Shapes.Rectangle;
            if (_compactSupervision != null && !string.IsNullOrEmpty(currentContact.SupervisionColor))
            {
                setSupervisionColor(CUtils.GetColorFromString(currentContact.SupervisionColor));
            }


            createConversation();

            if (_displayGrid != null)
            {
                _displayGrid.MouseLeftButtonDown += new MouseButtonEventHandler(_displayGrid_MouseLeftButtonDown);
                _displayGrid.MouseLeftButtonUp += new MouseButtonEventHandler(displayName_MouseLeftButtonUp);
                _displayGrid.MouseEnter += new MouseEventHandler(displayGrid_MouseEnter);
                _displayGrid.MouseLeave += new MouseEventHandler(displayGrid_MouseLeave);
            }

            _actionCallReconnectCall = base.GetTemplateChild(MyActionCallReconnectCall) as Button;
            _actionCallHangUp = base.GetTemplateChild(MyActionCallHangUp) as Button;
            if (_actionCallHangUp != null)
            {
                _actionCallHangUp.Click += new RoutedEventHandler(actionCallHangUp_Click);
            }

            _actionCallTransfer = base.GetTemplateChild(MyActionCallTransferCall) as Button;
            _actionCallTransferOne = base.GetTemplateChild(MyActionCallTransferButton) as Button;
            if (_actionCallTransferOne != null)
            {
                _actionCallTransferOne.Click += new RoutedEventHandler(_actionCallOne_Click);
            }

            _actionCallDivert = base.GetTemplateChild(MyActionCallDivertCall) as Button;
            _actionCallDivertOne = base.GetTemplateChild(MyActionCallDivertButton) as Button;
            if (_actionCallDivertOne != null)
            {
                _actionCallDivertOne.Click += new RoutedEventHandler(_actionCallOne_Click);
            }

            // Property callbacks may fire before the template exists and then find no buttons, so
            // the current CtiActions and presence are applied again once the parts are looked up.
            CTIActions(CtiActions);

            setStateOffline(PresenceTWS);

            if (_gridContentPicture != null)
            {
                _gridContentPicture.MouseLeftButtonDown += new MouseButtonEventHandler(_gridContentPicture_MouseLeftButtonDown);
            }

            if (!DisplayActionButtons)
            {
                (GetTemplateChild(MyActions) as StackPanel).Visibility = Visibility.Collapsed;
            }


            _gridDetailsButtons = (Grid)GetTemplateChild(GridDetailsButtons);

            // With the infocard enabled the details buttons are hidden, because the hover card
            // replaces them.
            if (_gridDetailsButtons != null && ViewModelLocator.Preferences.ContactsParameter.EnabledInfocard && CanUseInfocard)
            {
                _gridDetailsButtons.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Create converations button.
        /// </summary>
        private void createConversation()
        {
            Button createChat = GetTemplateChild(MyOpenChatButton) as Button;
            Button openDocument = GetTemplateChild(MyOpenDocumentButton) as Button;

            if (createChat != null && openDocument != null)
            {
                // The chat and document buttons share the video chat command; without it both are
                // hidden rather than left inert.
                if (CommandOpenVideoChat != null)
                {
                    createChat.Command = CommandOpenVideoChat;
                    openDocument.Command = CommandOpenVideoChat;
                }
                else
                {
                    createChat.Visibility = Visibility.Collapsed;
                    openDocument.Visibility = Visibility.Collapsed;
                }
            }
        }

        private void _gridContentPicture_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            int count = e.ClickCount;
        }

        /// <summary>
        /// Raccrocher l'appel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void actionCallHangUp_Click(object sender, RoutedEventArgs e)
        {
            if (CommandHangUp != null && currentContact.Connection != null)
            {
                CommandHangUp.Execute(currentContact.Connection);
            }
        }

        /// <summary>
        /// Enleve ou ajoute les boutons d actions 
        /// </summary>
        /// <param name="action"></param>
        private void CTIActions(string action)
        {
            // Every action button is hidden first so each CtiActions value shows at most one
            // transfer and one divert button.
            if (_actionCallReconnectCall != null)
            {
                _actionCallReconnectCall.Visibility = Visibility.Collapsed;
            }
            if (_actionCallHangUp != null)
            {
                _actionCallHangUp.Visibility = Visibility.Collapsed;
                // Hang up is only offered in conference, and only when there is a command and a
                // connection to pass to it.
                if (action == "CONFERENCE" && CommandHangUp != null && currentContact.Connection != null)
                {
                    _actionCallHangUp.Visibility = Visibility.Visible;
                }
            }
            if (_actionCallTransfer != null)
            {
                _actionCallTransfer.Visibility = Visibility.Collapsed;
                // Assumes the one-click button exists whenever the transfer button does, and that
                // its first attached behavior is the tooltip behavior.
                _actionCallTransferOne.Visibility = Visibility.Collapsed;

                DalvaTro.ToolTip.ToolTipBehavior toolTipBehavior = Interaction.GetBehaviors(_actionCallTransferOne)[0] as DalvaTro.ToolTip.ToolTipBehavior;
                toolTipBehavior.ToolTip = null;

                if (action == "TRANSFER")
                {
                    _actionCallTransfer.Visibility = Visibility.Visible;
                }
                else if (action == "TRANSFERONE")
                {
                    _actionCallTransferOne.Visibility = Visibility.Visible;

                    // One-click transfer targets the first phone item, so PhoneItems must not be
                    // empty for TRANSFERONE; the click handler uses the same item.
                    toolTipBehavior.ToolTip = TWS_Localizing.Languages.Language.TransferTo + " " + currentContact.PhoneItems[0].Parameter;
                }
            }

            if (_actionCallDivert != null)
            {
                _actionCallDivert.Visibility = Visibility.Collapsed;
                _actionCallDivertOne.Visibility = Visibility.Collapsed;

                DalvaTro.ToolTip.ToolTipBehavior toolTipBehavior = Interaction.GetBehaviors(_actionCallDivertOne)[0] as DalvaTro.ToolTip.ToolTipBehavior;
                toolTipBehavior.ToolTip = null;

                if (action == "DIVERT")
                {
                    _actionCallDivert.Visibility = Visibility.Visible;
                }
                else if (action == "DIVERTONE")
                {
                    _actionCallDivertOne.Visibility = Visibility.Visible;

                    // DIVERTONE has the same rule: the first phone item is both the tooltip target
                    // and the divert target.
                    toolTipBehavior.ToolTip = TWS_Localizing.Languages.Language.DivertTo + " " + currentContact.PhoneItems[0].Parameter;
                }
            }
        }

        /// <summary>
        /// Launch transfer to number or divert
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _actionCallOne_Click(object sender, RoutedEventArgs e)
        {
            currentContact.OnPhoneAction(currentContact.PhoneItems[0]);
        }

        /// <summary>
        /// Passe à l'état hors ligne si le contact courant est déconnecté
        /// </summary>
        private void setStateOffline(CPresenceInfo presence)
        {
            // The offline state is only shown on the card of the signed-in user; every other
            // contact stays in the default state.
            if (presence != null && currentContact.PersonGuid == ViewModelLocator.MyContact.PersonGuid)
            {
                if (EPRESENCE_STATES.OFFLINE.ToString() == presence.StatusBusy)
                {
                    VisualStateManager.GoToState(this, "OffLine", true);
                }
                else
                {
                    VisualStateManager.GoToState(this, "DefaultStatus", true);
                }
            }
            else
            {
                VisualStateManager.GoToState(this, "DefaultStatus", true);
            }
        }

        /// <summary>
        /// No Tooltip
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void displayGrid_MouseLeave(object sender, MouseEventArgs e)
        {
            DalvaTro.ToolTip.ToolTipBehavior toolTipBehavior = Interaction.GetBehaviors(_myDisplayName)[0] as DalvaTro.ToolTip.ToolTipBehavior;
            toolTipBehavior.ToolTip = null;
            _myDisplayName.Cursor = null;
        }

        private void displayGrid_MouseEnter(object sender, MouseEventArgs e)
        {
            DalvaTro.ToolTip.ToolTipBehavior toolTipBehavior = Interaction.GetBehaviors(_myDisplayName)[0] as DalvaTro.ToolTip.ToolTipBehavior;

            string action = string.Empty;

            // Interception takes priority over calling when the contact's line is in use and the
            // user is authorised, mirroring displayNameAction.
            if (CommandInterceptCall != null && currentContact.SupervisionState == ESUPERVISION_STATES.INUSE && ViewModelLocator.Authorisation.IsAuthorizeInterception && !string.IsNullOrEmpty(currentContact.DefaultPhone))
            {
                action = TWS_Localizing.Languages.Language.InterceptNumber + " " + currentContact.DefaultPhone;
            }
            else if (CommandMakeCall != null && !string.IsNullOrEmpty(currentContact.DefaultPhone))
            { // Le clique sur le display name permet d'appeler la personne
                action = TWS_Localizing.Languages.Language.CallNumber + " " + currentContact.DefaultPhone;
            }

            if (!string.IsNullOrWhiteSpace(action))
            {
                // The hint about double-click is appended only when double-click is the configured
                // trigger.
                if (ViewModelLocator.Preferences.ContactsParameter.EnabledDoubleClic)
                {
                    action = action + "\r\n(" + TWS_Localizing.Languages.Language.DoubleClick + ")";
                }
                toolTipBehavior.ToolTip = action;
                _myDisplayName.Cursor = Cursors.Hand;
            }
            else
            {
                toolTipBehavior.ToolTip = null;
            }
        }

        /// <summary>
        /// Double clic sur la grid. pour faire une action.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _displayGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Double-click runs the action from the button-down; a single click runs it from the
            // button-up, and if both preferences are on both fire.
            if (e.ClickCount == 2 && ViewModelLocator.Preferences.ContactsParameter.EnabledDoubleClic)
            {
                displayNameAction();
            }
        }

        /// <summary>
        /// Lance l'action de l'appel pour se connecter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void displayName_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (ViewModelLocator.Preferences.ContactsParameter.EnabledSimpleClic)
            {
                displayNameAction();
            }
        }

        /// <summary>
        /// Lance l'action associé au displayName
        /// </summary>
        private void displayNameAction()
        {
            try
            {
                if (CommandMakeCall != null)
                {
                    // An in-use contact is intercepted on its supervised phone rather than called;
                    // interception still requires CommandMakeCall to be set.
                    if (currentContact.SupervisionState == ESUPERVISION_STATES.INUSE && ViewModelLocator.Authorisation.IsAuthorizeInterception)
                    {
                        if (!string.IsNullOrEmpty(currentContact.PhoneSupervised))
                        {
                            CommandInterceptCall.Execute(currentContact.PhoneSupervised);
                        }
                    }
                    else if (!string.IsNullOrEmpty(currentContact.DefaultPhone))
                    {
                        CommandMakeCall.Execute(currentContact.DefaultPhone);
                    }
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        /// <summary>
        /// Plie/déplie l'afficage de l'obect DisplayContactsAllDetails
        /// </summary>
        private void displayDetails()
        {
            if (_detailsPanel != null)
            {
                if (currentContact.ShowDetails)
                {
                    // The details view is added only once; it is cached in _contactsDetails until
                    // collapsed.
                    if (_detailsPanel.Children.Count == 0)
                    {
                        _detailsPanel.Children.Add(contactsDetails);
                    }
                }
                else
                {
                    // Dropping the cache rebuilds the details from the current contact on the next
                    // expand.
                    _contactsDetails = null;
                    _detailsPanel.Children.Clear();
                }
            }
        }

        /// <summary>
        /// Set de la couleur de supervision
        /// </summary>
        private void setSupervisionColor(Brush color)
        {
            if (_supervision != null)
            {
                _supervision.SupervisionColor = color;
            }

            if (_compactSupervision != null)
            {
                _compactSupervision.Fill = color;
            }
        }

        /// <summary>
        /// Initialise les événements pour les infocards
        /// </summary>
        private void infocard()
        {
            timerToOpen.Tick += new EventHandler(timerToOpen_Tick);
            timerToClose.Tick += new EventHandler(timerToClose_Tick);
            MouseEnter += new MouseEventHandler(ContactDetails_MouseEnter);
            MouseLeave += new MouseEventHandler(ContactDetails_MouseLeave);
        }

        /// <summary>
        /// Enleve l'infocard
        /// </summary>
        private void disableInfocard()
        {
            timerToOpen.Tick -= new EventHandler(timerToOpen_Tick);
            timerToClose.Tick -= new EventHandler(timerToClose_Tick);
            MouseEnter -= new MouseEventHandler(ContactDetails_MouseEnter);
            MouseLeave -= new MouseEventHandler(ContactDetails_MouseLeave);
        }

        /// <summary>
        /// Event de fermeture d infocard
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timerToClose_Tick(object sender, EventArgs e)
        {
            timerToClose.Stop();

            // The close is skipped if the pointer came back onto a contact during the 250 ms
            // delay, which avoids the open/close loop between this control and the infocard popup.
            if (popup != null && !m_isInContact)
            {
                if (popup.Child != null)
                {
                    (popup.Child as DalvaTro.Contacts.InfoCard).InfocardControl.Release();
                }
                popup.IsOpen = false;
            }
        }

        static private object locker = new object();

        /// <summary>
        /// Event d'ouverture d'infocard
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timerToOpen_Tick(object sender, EventArgs e)
        {
            timerToOpen.Stop();


            // Relies on the MouseEnter handler having created the popup before starting this
            // timer.
            popup.IsOpen = true;
        }

        static private object popuplocker = new object();

        static private bool m_isInPopup = false;
        /// <summary>
        /// Both flags are static like the popup: they track the pointer across whichever card and
        /// infocard are active, not per control.
        /// </summary>
        static private bool m_isInContact = false;

        /// <summary>
        /// Event qui lance l'ouverture
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ContactDetails_MouseEnter(object sender, MouseEventArgs e)
        {
            m_isInContact = true;

            timerToClose.Stop();

            if (popup == null)
            {
                popup = new PopupWindow();
            }

            // The popup is one static instance shared by every contact card, so re-entering the
            // card whose contact is already shown keeps that card open instead of rebuilding it
            // and restarting the open delay.
            if (popup.IsOpen && popup.Child.DataContext as CContactExt == currentContact)
            {
                return;
            }

            // Size scales with the user's display scale, e.g. at scale 1.5 the card is 375 by 240.
            popup.Width = 250 * ViewModelLocator.Preferences.Scale.UseScale;
            popup.Height = 160 * ViewModelLocator.Preferences.Scale.UseScale;
            DalvaTro.Contacts.InfoCard info = new DalvaTro.Contacts.InfoCard(currentContact);
            // Released at once; the infocard control is also released whenever the popup is
            // closed.
            info.InfocardControl.Release();
            info.MouseLeave += new MouseEventHandler((s1, e1) =>
            {
                lock (popuplocker)
                {
                    // Position is read from the MouseEnter arguments of the contact, not from the
                    // leave event, and the value is not used afterwards.
                    Point tour = e.GetPosition(null);

                    // The infocard is only scheduled to close when no other popup is open over its
                    // window; a tooltip or menu opened from the card fires MouseLeave without the
                    // user really leaving it.
                    var overlayedPopups = VisualTreeHelper.GetOpenPopups(Window.GetWindow(info));
                    if (overlayedPopups == null || overlayedPopups.Count() == 0)
                    {
                        m_isInPopup = false;
                        timerToClose.Start();
                    }
                }
            });
            info.MouseEnter += new MouseEventHandler((s1, e1) =>
            {
                lock (popuplocker)
                {
                    m_isInPopup = true;
                    timerToClose.Stop();
                }
            });


            Window win = Window.GetWindow(sender as ContactDetails);
            Point point = (sender as ContactDetails).TransformToVisual(win.Content as UIElement).Transform(new Point(0, 0));


            // Affectation de la presentation du contact
            popup.Child = info;
            popup.PlacementTarget = sender as ContactDetails;
            popup.Placement = Silverlight.Windows.PlacementMode.Right;

            // Calcul de la position ideale 
            popup.HorizontalOffset = win.Left + 1 + (sender as ContactDetails).ActualWidth * ViewModelLocator.Preferences.Scale.UseScale;


            // Récuperation de l'écran sur lequel se trouve le champ
            CDisplayInfo monitor = CSettings.DisplayInfos.FirstOrDefault(u => u.WorkArea.Left <= popup.HorizontalOffset && u.WorkArea.Right >= popup.HorizontalOffset - 10);
            // ecran non trouvé, il se trouve en dehors du champ
            if (monitor == null)
            {
                // If the offset lies outside every known work area, the last listed display is
                // used; this throws if the list is empty.
                monitor = CSettings.DisplayInfos.Last();
            }

            // Si l'infocard ne tient pas dans l'écran on met de l'autre  coté
            if (popup.HorizontalOffset + popup.Width > monitor.WorkArea.Right)
            {
                popup.HorizontalOffset = win.Left - (popup.Width) + 1;
            }

            // Vertically aligned with the top of this control inside the window, one pixel higher.
            popup.VerticalOffset = win.Top + point.Y - (1);
            popup.StaysOpen = true;

            // Opening waits 600 ms so that sweeping the pointer across a list does not pop a card
            // for every contact.
            timerToOpen.Start();
        }

        /// <summary>
        /// Event qui lance la fermeture
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ContactDetails_MouseLeave(object sender, MouseEventArgs e)
        {
            // Cleared before the lock so that a close tick already queued sees the pointer has
            // left this card; the close only proceeds while neither this flag nor m_isInPopup is
            // set.
            m_isInContact = false;

            lock (popuplocker)
            {

                // When the pointer moved from the card into the infocard itself, m_isInPopup is
                // true and no close is scheduled, so the card stays open while being read.
                if (!m_isInPopup)
                {

                    timerToClose.Start();
                    timerToOpen.Stop();
                }
            }
        }

        /// <summary>
        /// fermeture de l'infocard
        /// </summary>
        public static void CloseInfocard()
        {

            if (popup != null && popup.IsOpen)
            {
                if (popup.Child != null)
                {
                    (popup.Child as DalvaTro.Contacts.InfoCard).InfocardControl.Release();
                }
                popup.IsOpen = false;
            }

        }

        static private PopupWindow popup;
    }


}
