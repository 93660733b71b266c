/*
 * Lets the user edit the connection and account settings held by the shared Settings controller.
 * The constructor copies host and username from CDataUtils into that controller and makes it the
 * DataContext. The PBX type combo lists the active style's entries sorted by name, and a selection
 * writes type and port back to Settings and raises the static OnPbxTypeChanged event. The _loading
 * flag keeps the first selection, made while the combo loads, from overwriting a saved port unless
 * that port is zero. The account-type combo restores the saved type or falls back to Classic, then
 * Mixte, and the trace checkbox starts or stops PDU tracing on the CTI controller.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prironor.Trace;
using DorreNo.Controller;
using TWS_Constants;
using SelleNia;
using TWS_Interfaces;
using ZenvoTec.Utils;


namespace AlriMex.Configuration
{
		public partial class ConfigUserParameters : UserControl, ISettingsView
    {
        #region EVENTS DEFINITIONS

        /// <summary>
        /// The event is static, so every subscriber hears every type written by any instance,
        /// whether from a selection or from the activated-entry fallback.
        /// </summary>
        public delegate void PbxTypeChanged(EPbxType pbxType);
        public static event PbxTypeChanged OnPbxTypeChanged;

		#endregion

        /// <summary>
        /// True until the first non-null PBX selection is handled, and false from then on.
        /// </summary>
        private bool _loading = true;

        public ConfigUserParameters()
        {
            try
            {
                this.InitializeComponent();

                // Setup Host
                DorreNo.CContext.Controllers.Settings.Host = CDataUtils.Host;                

                // Setup Username
                DorreNo.CContext.Controllers.Settings.Username
                    = CDataUtils.UserProfile.User.UserInfos.Username;

                // Insert code required on object creation below this point.
                this.DataContext = DorreNo.CContext.Controllers.Settings;
            }
            catch (Exception ex)
            {
                // A failure is only traced, and the control is left without a DataContext.
                Prironor.Trace.ClTrace.WriteLine("ConfigUserParameters - Constructor - ERROR : " + ex.Message);
            }

        }
        #region COMBOS CALLBACK FUNCTIONS IMPLEMENTATION

        /// <summary>
        /// Example: during loading, with a saved PbxPort of 3000, the initial selection changes
        /// nothing and only clears _loading. With PbxPort 0, the item's Type (parsed
        /// case-insensitively) and its Port are copied into Settings. After loading, every
        /// selection copies both. A null selection falls back to the activated entries.
        /// </summary>
        private void cbxPbxType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            object li = ((ComboBox)sender).SelectedItem;
            if (li != null)
            {
                if (!_loading || DorreNo.CContext.Controllers.Settings.PbxPort == 0)
                {
                    DorreNo.CContext.Controllers.Settings.PbxType = (EPbxType)Enum.Parse(typeof(EPbxType), ((AlriMex.Libs.CPbxType)li).Type, true);
                    DorreNo.CContext.Controllers.Settings.PbxPort = ((AlriMex.Libs.CPbxType)li).Port;
                    if (OnPbxTypeChanged != null) OnPbxTypeChanged(DorreNo.CContext.Controllers.Settings.PbxType);
                }
                _loading = false;

                visibleElement();
            }
            else
            {
                selectedFirstItemFound();
            }
        }
        /// <summary>
        /// Visits every entry and assigns each activated one in turn, so the last activated entry
        /// wins and the event fires once per activated entry. PbxPort is not touched.
        /// </summary>
        private void selectedFirstItemFound()
        {
            foreach (AlriMex.Libs.CPbxType pbxTypeForeach in AlriMex.Libs.CustomStyles.StyleActivated.PbxType)
            {
                if (pbxTypeForeach.Activated == true)
                {
                    // Pbx type found ...
                    DorreNo.CContext.Controllers.Settings.PbxType
                        = (EPbxType)Enum.Parse(typeof(EPbxType), pbxTypeForeach.Type, true);
                    if (OnPbxTypeChanged != null) OnPbxTypeChanged(DorreNo.CContext.Controllers.Settings.PbxType);
                }
            }
        }

        private void cbxPbxType_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Sorting by Name fixes both the display order and which entry counts as first in
                // the fallback.
                var cbxSource = from u in AlriMex.Libs.CustomStyles.StyleActivated.PbxType 
                                orderby u.Name
                                select u;
                AlriMex.Libs.CPbxType[] pbxTypeArray = cbxSource.ToArray<AlriMex.Libs.CPbxType>();
                ((ComboBox)sender).DataContext = pbxTypeArray;
                                        
                // When the saved type matches no entry, the first sorted entry's type is used
                // instead.
                int count =  pbxTypeArray.Count<AlriMex.Libs.CPbxType>(
                    u => u.PbxType.ToString() == DorreNo.CContext.Controllers.Settings.PbxType.ToString());
	            string type = (count == 0)
                        ? pbxTypeArray.First().PbxType.ToString()
                        : DorreNo.CContext.Controllers.Settings.PbxType.ToString();
                

                ((ComboBox)sender).SelectedItem
                     = pbxTypeArray.SingleOrDefault<AlriMex.Libs.CPbxType>(u => u.Type == type);

                if (((ComboBox)sender).SelectedItem == null)
                {
                    selectedFirstItemFound();
                }
            }
             catch(Exception)
	        {
	        }
            
        }


        /// <summary>
        /// Clearing the selection raises a null SelectionChanged, which is ignored, so re-selecting
        /// an item after a style change is still reported as a change.
        /// </summary>
        private void cbxUserType_Loaded(object sender, RoutedEventArgs e)
        {
            // Reset for Style Change
            ((ComboBox)sender).SelectedItem = null;

            ((ComboBox)sender).DataContext = AlriMex.Libs.CustomStyles.StyleActivated.UtilisationType;
            ((ComboBox)sender).SelectedItem
                = AlriMex.Libs.CustomStyles.StyleActivated.UtilisationType
                .SingleOrDefault<AlriMex.Libs.CUtilisationType>(
                u => u.UtilisationType == DorreNo.CContext.Controllers.Settings.UtilisationType);

            // When the saved account type is missing from the style, Classic is tried, then Mixte;
            // if neither exists, the selection stays null.
            if (((ComboBox)sender).SelectedItem == null)
            {
                // Sélection d'un type de compte par défaut, di le compte sauvegardé n'existe pas
                // = Utilisateur classique
                AlriMex.Libs.CUtilisationType utilisationType = AlriMex.Libs.CustomStyles.StyleActivated.UtilisationType
                    .FirstOrDefault<AlriMex.Libs.CUtilisationType>(
                        u => u.UtilisationType == EUtilisationType.Classic);

                if (utilisationType == null)
                {
                    utilisationType = AlriMex.Libs.CustomStyles.StyleActivated.UtilisationType
                        .FirstOrDefault<AlriMex.Libs.CUtilisationType>(
                                u => u.UtilisationType == EUtilisationType.Mixte);
                }

                ((ComboBox)sender).SelectedItem = utilisationType;
            }

        }

        private void txtbxPbxPort_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Refuses input once the text already has five characters, and refuses text whose
            // first character is not a digit. Example: "6553" accepts a fifth digit, while "65535"
            // refuses a sixth.
            if (((TextBox)sender).Text.Length > 4)
                e.Handled = true;
            else
            {
                char c = e.Text.ToCharArray()[0];
                if (! Char.IsDigit(c)) e.Handled = true;
            }
            base.OnPreviewTextInput(e);
        }

        /// <summary>
        /// Values above 65536 are rewritten, for example "99999" becomes "65536". That rewrite
        /// raises TextChanged again, which then parses 65536 and stops. Text that does not parse is
        /// left as it is.
        /// </summary>
        private void txtbxPbxPort_TextChanged(object sender, TextChangedEventArgs e)
        {
            int port = 0;
            if (int.TryParse(((TextBox)sender).Text, out port))
            {
                if (port > 65536)
                    ((TextBox)sender).Text = "65536";
            }
        }
        #endregion
        #region PBX CALLBACK FUNCTIONS IMPLEMENTATION
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // When StartPduTrace reports failure, the StartPduTrace setting is put back to false.
            bool bOK = DorreNo.CContext.Controllers.Cti.StartPduTrace();
            if (bOK == false)
            {
                // Revert to False
                DorreNo.CContext.Controllers.Settings.StartPduTrace = false;
            }
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            DorreNo.CContext.Controllers.Cti.StopPduTrace();
        }
				#endregion

        #region TYPE COMPTE

        private void cbxUserType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            AlriMex.Libs.CUtilisationType utilisationType = ((ComboBox)sender).SelectedItem  as AlriMex.Libs.CUtilisationType;

            // Null selections, such as the reset in cbxUserType_Loaded, are skipped so that the
            // saved account type is not cleared.
            if (utilisationType != null)
            {
                DorreNo.CContext.Controllers.Settings.UtilisationType = utilisationType.UtilisationType ;
                visibleElement();
            }
        }

        private void visibleElement()
        {
            try
            {
                
            }
            catch (Exception ex)
            {
                Prironor.Trace.ClTrace.WriteLine(ex.Message);
            }
            
        }
        #endregion


        private void butValidUserName_Click_1(object sender, RoutedEventArgs e)
        {

        }
    }
}
