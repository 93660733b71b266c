/*
 * Displays an error panel whose text is the message passed through LangHelper.GetString.
 */
using System.Windows;
using System.Windows.Controls;
using TWS_Localizing;

namespace TWS_Caller
{
	public partial class Error : UserControl
	{
		public Error(string message)
		{
			this.InitializeComponent();	
			
			this.TxtErrorMessage.Text = LangHelper.GetString(message);
		}
	}
}
