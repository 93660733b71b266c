/*
 * Page shown once the application is installed. It waits for the settings to load, then applies
 * the style and the configured application's localization and builds its UI. When the application
 * is later uninstalled, it reloads the host page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ZenvoTec.Utils;
using TWS_Localizing;
using System.Windows.Browser;

namespace TWS_Caller
{
	public partial class Installed : Page
	{
		public Installed()
		{
			// Subscribe before calling Load so that an initialization event raised during Load
			// still reaches the handler.
			CSettings.OnInitializedEvent += CSettings_OnInitializedEvent;
			CSettings.Load(false);
		}	
		
		private void CSettings_OnInitializedEvent(object sender, EventArgs e)
		{
			// Marshals to the UI dispatcher, so the UI is built on the dispatcher thread whichever
			// thread raised the event.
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
		
		private void installStateChanged(object sender, EventArgs e)
		{
			if (Application.Current.InstallState == InstallState.NotInstalled)
            {
				HtmlPage.Window.Navigate(HtmlPage.Document.DocumentUri);
			}
		}

		#endregion
	}
}
