/*
 * Full-screen host for one conference video. On load it moves the video keyed by the given window
 * id into its own grid and sizes it to the first display's screen dimensions. Escape or the close
 * button closes the hosting window, whose owner then restores the video.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using ZenvoTec.Utils;

namespace AlriMex.Conferences
{
	public partial class ConferenceFullScreen : UserControl
	{
		private static ConferenceFullScreen  _instance;
		private static object _locker = new object();

		private string _windowId;

		/// <summary>
		/// Reads and writes go through _locker.
		/// </summary>
		public static ConferenceFullScreen Instance
		{
			get { lock (_locker) { return _instance; } }
			private set { lock (_locker) { _instance = value; } }
		}

		public static void Open()
		{
			return;
		}

		public ConferenceFullScreen(string windowId)
		{
			InitializeComponent();
			// Key of the video to take over; it must match the key used by the view that opened
			// this screen.
			_windowId = windowId;
			Loaded += ConferenceFullScreen_Loaded;
		}

		void ConferenceFullScreen_Loaded(object sender, RoutedEventArgs e)
		{
			// Stop then start re-attaches the existing video to this control's grid.
			CVideosKeeper.StopVideo(_windowId, false);
			CVideosKeeper.StartVideo(_windowId, MyWebBrowserGrid, false);

			CVideosKeeper.SetDimension(_windowId, double.Parse(ZenvoTec.Utils.CSettings.DisplayInfos[0].ScreenWidth), double.Parse(ZenvoTec.Utils.CSettings.DisplayInfos[0].ScreenHeight));
		}

		private void LayoutRoot_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				Window win = Window.GetWindow(this);

				if (win != null)
				{
					win.Close();
				}
			}
		}

		private void buttonClose_Click(object sender, RoutedEventArgs e)
		{
			Window win = Window.GetWindow(this);

			if (win != null)
			{
				win.Close();
			}
		}
	}
}
