/*
 * Shows a borderless, topmost splash window over the main window and closes it only once the main
 * page has loaded and three seconds have passed. Load starts two threads: one subscribes to
 * MainPage.OnMainPageLoaded and shows the window on the UI thread, and the other sleeps for the
 * minimum display time. Flags shared under locker decide which arrival closes the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using System.Windows.Media.Animation;

namespace TWS_Caller
{
	public partial class Splash : UserControl
	{
		public Splash()
		{
			this.InitializeComponent();

			this.Loaded += new RoutedEventHandler(this.Splash_Loaded);
		}

        private void Splash_Loaded(object sender, RoutedEventArgs e)
        {
			(this.FindName("MyStoryBoard") as Storyboard).Begin();
        }
		
		private static object locker;
		private static Window window;

		private static bool loaded;
		private static bool timerFinished;
		private static bool closed;

		/// <summary>
		/// Builds the window once at type initialization, sized and placed to match the main
		/// window; its content is a separate Splash instance.
		/// </summary>
		static Splash()
        {
			locker = new object();
			window = new Window();
			
			loaded = false;
			timerFinished = false;
			closed = false;
			
			window.WindowStyle = WindowStyle.None;
			window.TopMost = true;
			window.Visibility = Visibility.Collapsed;
			
			if (ZenvoTec.Utils.CSettings.PlatformOS == EPlatformOS.Windows)
            {
				TWS_WindowsHook.Hwnd.RemoveFromTaskBar(TWS_WindowsHook.Hwnd.FindHwnd(window));
			}
			
			window.Width = Application.Current.MainWindow.Width;
			window.Height = Application.Current.MainWindow.Height;
			
			window.Top = Application.Current.MainWindow.Top;
			window.Left = Application.Current.MainWindow.Left;
			
			window.Content = new Splash();
		}
		
		public static void Load()
        {
			Thread thread = new Thread(load);
			thread.Start();
			
			Thread thread_timer = new Thread(loadTimer);
			thread_timer.Start();
		}
		
		private static void loadTimer()
        {
			Thread.Sleep(3000);
			
			// Under the lock, whichever of the two paths sets its flag second sees both flags set
			// and calls close.
			lock (locker)
			{
				timerFinished = true;
				
				if (loaded)
                {
					close();
				}
			}
		}
		
		private static void load()
        {
			MainPage.OnMainPageLoaded += MainPage_OnMainPageLoaded;
			
			Deployment.Current.Dispatcher.BeginInvoke(delegate()
			{
				window.Show();
			});
		}
		
		private static void MainPage_OnMainPageLoaded(object sender, EventArgs e)
        {
			lock (locker)
			{
				loaded = true;
				
				if (timerFinished)
                {
					close();					
				}
			}
		}
		
		private static void close()
        {
			Deployment.Current.Dispatcher.BeginInvoke(delegate()
			{
				// The closed flag prevents the window from being closed twice on the dispatcher.
				if (closed == false)
                {
					window.Close();	
				}
				closed = true;
			});
		}
	}
}
