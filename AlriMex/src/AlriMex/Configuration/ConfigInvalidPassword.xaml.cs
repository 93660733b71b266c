/*
 * Asks for a new password twice and enables validation only when the first entry is non-empty and
 * both entries match. Validation calls ChangePassword. On success it starts the web monitor with
 * the current token and the number of the user's first device. Cancel shuts the application down.
 */
#region Using Directives

using System.Windows;
using System.Windows.Controls;
using ZenvoTec.Datas;
using ZenvoTec.Utils;

#endregion Using Directives

namespace AlriMex.Configuration
{
    public partial class ConfigInvalidPassword : UserControl
    {
        private string _pass = string.Empty;
        private string _confirmPass = string.Empty;

        #region Constructors

        public ConfigInvalidPassword()
        {
            InitializeComponent();

            ButtonValid.IsEnabled = false;
            txtConfirmPassword.IsEnabled = false;

            ButtonValid.Click += new RoutedEventHandler(ButtonValid_Click);
            ButtonCancel.Click += new RoutedEventHandler(ButtonCancel_Click);
        }

        #endregion Constructors

        #region Methods

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        private void ButtonValid_Click(object sender, RoutedEventArgs e)
        {
            // A failed change does nothing, so the dialog stays open for another try.
            var result = CDataUtils.ChangePassword(_pass);

            if (result.Ok)
            {
                CDataUtils.Toolkit.TWS_WebStartMonitor(CDataUtils.Token, "TWS-OMK", CDataUtils.UserProfile.User.Devices[0].Number);
            }
        }

        private void inputPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            _pass = (sender as PasswordBox).Password;

            // on n'active le champs confirm que si le 1er n'est pas vide
            txtConfirmPassword.IsEnabled = !string.IsNullOrEmpty(_pass);
            // Both conditions are checked here because clearing the first box must disable the
            // button even when the confirmation still holds text.
            ButtonValid.IsEnabled = !string.IsNullOrEmpty(_pass) && _confirmPass == _pass;
        }

        private void inputConfirmPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            _confirmPass = (sender as PasswordBox).Password;

            // seulement si les 2 mots de passe sont égaux
            ButtonValid.IsEnabled = _confirmPass == _pass;
        }

        #endregion Methods
    }
}
