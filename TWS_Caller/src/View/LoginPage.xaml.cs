/*
 * Login control that drags the main window on left-click and on Enter runs the phone-password
 * command if that panel is visible, otherwise the login command.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using DalvaTro;

namespace TWS_Caller.View
{
	public partial class LoginPage : UserControl
	{
		public LoginPage()
		{


			InitializeComponent();

			// Zero opacity hides the panel but still keeps its layout space.
			this.LoginInformation.Opacity = 0;

			MouseLeftButtonDown += (sender, e) =>
			{
				Application.Current.MainWindow.DragMove();
			};

			this.KeyUp += LoginPage_KeyUp;


		}

		private void LoginPage_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Enter)
			{
				if (PhonePassword.Visibility == Visibility.Visible)
				{
					// An empty phone password is ignored rather than submitted.
					if (!string.IsNullOrEmpty(this.PassPhone.Password))
					{
						this.ButtonValidePhonePass.Command.Execute(this.PassPhone.Password);
					}
				}
				else
				{
					// The login command gets no parameter.
					this.BtnLogin.Command.Execute(null);
				}

			}
		}

		private void CloseButton_Click(object sender, RoutedEventArgs e)
		{
			Application.Current.MainWindow.Close();
		}




	}
}
