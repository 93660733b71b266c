/*
 * Edits one collaboration record taken from the DataContext and forwards save, cancel, delete and
 * synchronization requests to ICommand dependency properties. OnApplyTemplate finds the named
 * template parts and attaches click handlers. The Loaded handler reads the record, hands it to the
 * delete button and chooses the starting edit state from IsInDatabase. Edit mode is the Editing
 * flag on the record, switched by active and desactive, and Edit keeps a copy so Cancel can pass
 * it back. The synchronization buttons and Save show the info grid, and a later SynchroResult is
 * stored on the record and shown there.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using SELDAREX_Constants;
using SELDAREX_Database;
using ZenvoTec.ViewModels.Preferences.Contacts;
using ZenvoTec;
using SELDAREX_Localizing;

namespace DalvaTro
{
    [TemplatePart(Name = MyEditButton, Type = typeof(Button))]
    [TemplatePart(Name = MyDeleteButton, Type = typeof(ButtonConfirmation))]
    [TemplatePart(Name = MySaveButton, Type = typeof(Button))]
    [TemplatePart(Name = MyGridInfos, Type = typeof(Grid))]
    [TemplatePart(Name = MyContactCreated, Type = typeof(TextBlock))]
    [TemplatePart(Name = MyContactIgnored, Type = typeof(TextBlock))]
    [TemplatePart(Name = MyContactUpdated, Type = typeof(TextBlock))]
    [TemplatePart(Name = MyTitleSynchro, Type = typeof(TextBlock))]
    [TemplatePart(Name = MyInfosSynchro, Type = typeof(Button))]
    [TemplatePart(Name = MyCloseSyncInfos, Type = typeof(Button))]
    public class ContactCollaboration : ContentControl
    {
        /// <summary>
        /// The edited record, read from DataContext when Loaded fires; it is the parameter given to
        /// the Save, Synchro and GetLastSync commands and the object whose Editing flag is toggled.
        /// </summary>
        private CCollaborationInfosExt collaboration;
        /// <summary>
        /// Copy of the record taken when Edit is clicked; Cancel passes it to the Cancel command so
        /// the values from before the edit can be restored.
        /// </summary>
        private CCollaborationInfosExt _tempEditCollaborationExt;

        #region Keys of TemplateParts
        /// <summary>
        /// Each value must match an x:Name in the control template; a missing part leaves its field
        /// null and its handler is not attached.
        /// </summary>
        private const string MyEditButton = "MyEditButton";
        private const string MyDeleteButton = "MyDeleteButton";
        private const string MySaveButton = "MySaveButton";
        private const string MySynchroButton = "MySynchroButton";
        private const string MySynchroText = "MySynchroText";
        private const string MyGridInfos = "MyGridInfos";
        private const string MyContactCreated = "MyContactCreated";
        private const string MyContactIgnored = "MyContactIgnored";
        private const string MyContactUpdated = "MyContactUpdated";
        private const string MyTitleSynchro = "MyTitleSynchro";
        private const string MyInfosSynchro = "MyInfosSynchro";
        /// <summary>
        /// The part is looked up by the value closeSyncInfos, which differs from the constant's
        /// name.
        /// </summary>
        private const string MyCloseSyncInfos = "closeSyncInfos";
        private const string MySynchroDate = "MySynchroDate";
        #endregion
        #region Views components
        private Button _editButton;
        /// <summary>
        /// Looked up by the literal name MyCancelButton in OnApplyTemplate rather than through a
        /// constant.
        /// </summary>
        private Button _cancelButton;
        private ButtonConfirmation _deleteButton;
        private Button _saveButton;
        private Button _synchroButton;
        private Button _infosBulleSynchro;
        private Button _closeSyncInfos;
        private Grid _gridInfos;
        #endregion

        #region MVVM Items
        #region Dependency properties to edit
        /// <summary>
        /// Not executed by this control: OnApplyTemplate hands it to the confirmation button, whose
        /// parameter is the record set in Loaded.
        /// </summary>
        public static readonly DependencyProperty DeleteProperty =
       DependencyProperty.Register("Delete", typeof(ICommand), typeof(ContactCollaboration), new PropertyMetadata(null));
        public ICommand Delete
        {
            get { return (ICommand)GetValue(DeleteProperty); }
            set { SetValue(DeleteProperty, value); }
        }
        public static readonly DependencyProperty SaveProperty =
        DependencyProperty.Register("Save", typeof(ICommand), typeof(ContactCollaboration), new PropertyMetadata(null));
        public ICommand Save
        {
            get { return (ICommand)GetValue(SaveProperty); }
            set { SetValue(SaveProperty, value); }
        }
        public static readonly DependencyProperty CancelProperty =
        DependencyProperty.Register("Cancel", typeof(ICommand), typeof(ContactCollaboration), new PropertyMetadata(null));
        public ICommand Cancel
        {
            get { return (ICommand)GetValue(CancelProperty); }
            set { SetValue(CancelProperty, value); }
        }
        #endregion
        #region Dependency properties to synchro
        /// <summary>
        /// Registered with no metadata, so it has no change callback; it is executed with the
        /// record when the synchro button is clicked.
        /// </summary>
        public static readonly DependencyProperty SynchroProperty =
            DependencyProperty.Register("Synchro", typeof(ICommand), typeof(ContactCollaboration), null);

        public ICommand Synchro
        {
            get { return (ICommand)GetValue(SynchroProperty); }
            set { SetValue(SynchroProperty, value); }
        }

        // Commande synchro for infoBulle
        public static readonly DependencyProperty GetLastSyncProperty =
            DependencyProperty.Register("GetLastSync", typeof(ICommand), typeof(ContactCollaboration), null);

        public ICommand GetLastSync
        {
            get { return (ICommand)GetValue(GetLastSyncProperty); }
            set { SetValue(GetLastSyncProperty, value); }
        }

        /// <summary>
        /// Receives the outcome of a synchronization; the change callback copies it onto the record
        /// and points the info grid at that record.
        /// </summary>
        public static readonly DependencyProperty SynchroResultProperty =
            DependencyProperty.Register("SynchroResult", typeof(CSyncResult), typeof(ContactCollaboration), new PropertyMetadata(null, OnSynchroResultProperty));

        public CSyncResult SynchroResult
        {
            get { return (CSyncResult)GetValue(SynchroResultProperty); }
            set { SetValue(SynchroResultProperty, value); }           
        }

        private static void OnSynchroResultProperty(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ContactCollaboration element = d as ContactCollaboration;
            // Null results are ignored, as are results arriving before OnApplyTemplate has found
            // the info grid.
            if (element != null && e.NewValue != null  && element._gridInfos != null)
            {
                CSyncResult result = e.NewValue as CSyncResult;
                element.collaboration.LastSync = result;

                // The info grid takes its content from the record that now carries the new
                // LastSync.
                element._gridInfos.DataContext = element.collaboration;
            }
        }
        #endregion
        #endregion
        #region Constructeur
        public ContactCollaboration()
        {
            // The record and the starting edit state are set up in the Loaded handler.
            Loaded += ContactCollaboration_Loaded;
        }
        #endregion

        #region Events
        void ContactCollaboration_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                // The cast throws if the DataContext is of another type; a null DataContext leaves
                // collaboration null and the rest of the handler does nothing.
                collaboration = (CCollaborationInfosExt)((ContactCollaboration)sender).DataContext;
            }
            if (collaboration != null)
            {
                // Only set if OnApplyTemplate has already found the delete button by the time
                // Loaded fires.
                if (_deleteButton != null)
                {
                    _deleteButton.CommandParameter = collaboration;
                }
                // A record not yet stored opens in edit mode; a stored one opens read-only.
                if (!collaboration.IsInDatabase)
                {
                    active();
                }
                else
                {
                    desactive();
                }
            }
        }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            //Button affichage edit
            _editButton = GetTemplateChild(MyEditButton) as Button;
            if (_editButton != null)
            {
                _editButton.Click += _editButton_Click;
            }

            //confirmation button delete
            _deleteButton = GetTemplateChild(MyDeleteButton) as ButtonConfirmation;
            // Delete is forwarded only if it is already set when the template is applied; a value
            // set afterwards does not reach the button.
            if (_deleteButton != null && Delete != null)
            {
                _deleteButton.CommandWithConfirmation = Delete;
            }

            //synchro button
            _synchroButton = GetTemplateChild(MySynchroButton) as Button;
            if (_synchroButton != null)
            {
                _synchroButton.Click += _synchroButton_Click;
            }

            //synchro button for infoBulle
            _infosBulleSynchro = GetTemplateChild(MyInfosSynchro) as Button;
            if (_infosBulleSynchro != null)
            {
                _infosBulleSynchro.Click += _infosBulleSynchro_Click;
            }

            //button save
            _saveButton = GetTemplateChild(MySaveButton) as Button;
            if (_saveButton != null)
            {
                _saveButton.Click += _saveButton_Click;
            }
            //button cancel
            _cancelButton = GetTemplateChild("MyCancelButton") as Button;
            if (_cancelButton != null)
            {
                _cancelButton.Click += _cancelButton_Click;
            }

            //grid infos
            _gridInfos = GetTemplateChild(MyGridInfos) as Grid;

            //close infos Synchro
            _closeSyncInfos = GetTemplateChild(MyCloseSyncInfos) as Button;
            if (_closeSyncInfos != null)
            {
                _closeSyncInfos.Click += _closeSyncInfos_Click;
            }
        }   
        #endregion

        #region GUI events (private)
        /// <summary>
        /// Button edit clicked
        /// </summary>
        /// <param name="sender">button</param>
        /// <param name="e">argument</param>
        void _editButton_Click(object sender, RoutedEventArgs e)
        {
            // The copy is taken before Editing is switched on, so it holds the values as they were
            // before this edit.
            _tempEditCollaborationExt = CTools.CopyRecursive<CCollaborationInfosExt, CCollaborationInfosExt>(collaboration);
            active();
        }
        /// <summary>
        /// Button synchro clicked
        /// </summary>
        /// <param name="sender">button</param>
        /// <param name="e">argument</param>
        void _synchroButton_Click(object sender, RoutedEventArgs e)
        {
            if (Synchro != null)
            {
                // The info grid is shown before the command runs, so a result that later arrives
                // through SynchroResult appears in an open grid.
                showPopUpSyncInfos();
                Synchro.Execute(collaboration);
            }
        }

        /// <summary>
        /// Button synchro in bulle clicked
        /// </summary>
        /// <param name="sender">button</param>
        /// <param name="e">argument</param>
        void _infosBulleSynchro_Click(object sender, RoutedEventArgs e)
        {
            if (GetLastSync != null)
            {
                showPopUpSyncInfos();
                GetLastSync.Execute(collaboration);
            }
        }

        /// <summary>
        /// Button save clicked
        /// </summary>
        /// <param name="sender">button</param>
        /// <param name="e">argument</param>
        void _saveButton_Click(object sender, RoutedEventArgs e)
        {
            // A record without a Username is not saved: a warning popup is shown and the control
            // stays in edit mode.
            if (string.IsNullOrEmpty(collaboration.Username))
            {
                // The popup is hosted in the first child of the visual root; if that child is not
                // a Grid, null is passed as the host.
                Grid grid = VisualTreeHelper.GetChild(VisualTreeHelper.GetRoot(this), 0) as Grid;

                (new DalvaTro.PopUp.ConfirmationCaller(grid, LangHelper.GetString("CollaborationDataEmpty"),
                DalvaTro.PopUp.ConfirmationCaller.EPopupAction.Close, Double.NaN,
                LangHelper.GetString("Warning"), null, null)
                {
                    Width = 350,
                }).Show();
                return;
            }
            // Edit mode ends before Save is checked, so it ends even when no Save command is set.
            desactive();
            if (Save != null)
            {
                Save.Execute(collaboration);
                // CanSynchro is read after Save has run, so the info grid opens only when the
                // saved record allows synchronization.
                if (collaboration.CanSynchro)
                {
                    showPopUpSyncInfos();
                }
            }
        }
        /// <summary>
        /// Button cancel clicked
        /// </summary>
        /// <param name="sender">button</param>
        /// <param name="e">argument</param>
        void _cancelButton_Click(object sender, RoutedEventArgs e)
        {
            
            if (Cancel != null)
            {
                // If Edit was never clicked, as for a new record put in edit mode by Loaded, the
                // copy is null and the command receives null. Without a Cancel command the control
                // stays in edit mode.
                Cancel.Execute(_tempEditCollaborationExt);
                desactive();
            }
        }
        /// <summary>
        /// Button close synchro data clicked
        /// </summary>
        /// <param name="sender">button</param>
        /// <param name="e">argument</param>
        void _closeSyncInfos_Click(object sender, RoutedEventArgs e)
        {
            closePopUpSyncInfos();
        }
        #endregion

        /// <summary>
        /// Makes popup of data visible
        /// </summary>
        private void showPopUpSyncInfos()
        {
            // Only visibility changes here; the grid's content comes from the DataContext set when
            // a SynchroResult arrives.
            if (this._gridInfos != null)
            {
                this._gridInfos.Visibility = System.Windows.Visibility.Visible;
            }
        }
        /// <summary>
        /// Makes popup of data invisible
        /// </summary>
        private void closePopUpSyncInfos()
        {
            if (this._gridInfos != null)
            {
                this._gridInfos.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Void to set the model to edition mode
        /// </summary>
        private void active()
        {
            // Does nothing until Loaded has read a record.
            if (collaboration != null)
            {
                collaboration.Editing = true;
            }
        }

        /// <summary>
        /// Void to leave edition mode
        /// </summary>
        private void desactive()
        {
            if (collaboration != null)
            {
                collaboration.Editing = false;
            }
        }
    }
}
