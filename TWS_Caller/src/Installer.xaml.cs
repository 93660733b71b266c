/*
 * Page that offers out-of-browser installation. After the settings load it applies the style and
 * localization and builds its UI. When the launch button's Install call changes the state to
 * Installed, it reloads the host page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ZenvoTec.Utils;
using System.Windows.Navigation;
using TWS_Localizing;
using System.Windows.Browser;

namespace TWS_Caller
{
	public partial class Installer : Page
	{
		public Installer()
		{
			// Subscribe before Load so that the initialization event cannot fire before a handler
			// is attached.
			CSettings.OnInitializedEvent += CSettings_OnInitializedEvent;
			CSettings.Load(false);
		}
		
		private void CSettings_OnInitializedEvent(object sender, EventArgs e)
		{
			Deployment.Current.Dispatcher.BeginInvoke(delegate()
			{
				InitializeComponents();
			});
		}
		
		#region IInitializable Members

        public void InitializeComponents()
		{
			CStyleManager.LoadStyle();
			
			LangHelper.ChangeApplication(COptions.Instance.Application);
			
			this.InitializeComponent();
			
			Application.Current.InstallStateChanged += installStateChanged;
		}

		#endregion
		
		protected override void OnNavigatedTo(NavigationEventArgs e)
		{
		}
		
		private void buttonLaunch_Click(object sender, RoutedEventArgs e)
		{
			// Install only starts the process; the result is observed through installStateChanged.
			Application.Current.Install();
		}
		
		private void installStateChanged(object sender, EventArgs e)
		{
			if (Application.Current.InstallState == InstallState.Installed)
			{
				HtmlPage.Window.Navigate(HtmlPage.Document.DocumentUri);
			}
		}
	}
}
