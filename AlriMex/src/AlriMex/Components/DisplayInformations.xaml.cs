/*
 * Information panel control whose constructor only loads its XAML layout.
 */
using TWS_Logger;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using RalmeVik;
using TWS_Database.ViewModels.Preferences;
using TWS_Localizing;



namespace AlriMex.Components
{
    public partial class DisplayInformations : UserControl
    {
        public DisplayInformations()
        {
            // Any exception from InitializeComponent is swallowed, so construction still succeeds.
            try
            {
                InitializeComponent();
            }
            catch
            {
            }
        }
    }
}
