/*
 * Hosts the conference view. Once loaded, it binds to the CConferenceRoomExt in DataContext and
 * drives the local video through CVideosKeeper under the key windowId. It also opens the
 * application-sharing viewer and manager windows, the add-person search popup and a full-screen
 * video window. Room and participant property changes arrive through weak subscriptions and start
 * or stop the camera, update the video connection, or show an offline popup. While a popup covers
 * the view, the video is collapsed through CVideosKeeper and made visible again when the popup's
 * close event fires.
 */
using Telvirex.TWS.GenericClass;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using TWS_Constants;
using TWS_Localizing.Languages;
using ZenvoTec.Utils.CustomEventArgs;
using ZenvoTec.ViewModels.Conferences;
using DalvaTro.PopUp;
using DalvaTro.GenericWindow;
using System.ComponentModel;
using Catel;
using TWS_Logger;

namespace AlriMex.Conferences
{
	public partial class ConferenceBody : UserControl
	{
		/// <summary>
		/// Room taken from DataContext in the Loaded handler; members that read it before then
		/// would find it null.
		/// </summary>
		CConferenceRoomExt _room;
		/// <summary>
		/// Offline popup, kept so that only one is shown at a time and it can be closed when
		/// presence changes back.
		/// </summary>
		ConfirmationCaller _confirmation;
		CGenericWindow _applicationViewer;
		CGenericWindow _applicationManager;
		public bool ApplicationSharingIsOpened = false;
		public bool ApplicationSharingManagerIsOpened = false;
		/// <summary>
		/// Popup for the no-free-automate error, kept separately from the offline popup so both
		/// checks stay independent.
		/// </summary>
		ConfirmationCaller confirmationCaller;

		/// <summary>
		/// Key under which CVideosKeeper tracks this view's video; replaced by the room's
		/// ConferenceId on load.
		/// </summary>
		private string windowId = "conference";

		/// <summary>
		/// Height-to-width ratio used to fit the video, e.g. 0.75 gives 600 high for 800 wide.
		/// </summary>
		private double _videoRatio = 0.75;

		public ConferenceBody()
		{
			InitializeComponent();

			this.Loaded += ConferenceBody_Loaded;
			Unloaded += ConferenceBody_Unloaded;

			// Read once per instance, so a later preference change only affects newly created
			// views.
			_videoRatio = ZenvoTec.ViewModelLocator.Preferences.AVParameter.VideoRatio;

			// These messages reach every registered view; the close handler filters by
			// ConferenceId itself.
			Messenger.Default.Register<NotificationMessage>(this, "CloseApplicationSharing", onCloseApplicationSharing);
			Messenger.Default.Register<NotificationMessage>(this, "ErrorNoAutomateFree", onErrorNoAutomateFree);
		}

		private void ConferenceBody_Loaded(object sender, RoutedEventArgs e)
		{
			// The room must already be set as DataContext here, since the following lines
			// dereference it without a null check.
			_room = DataContext as CConferenceRoomExt;

			// Weak subscriptions, so the room and participant objects do not keep this control
			// alive through their events.
			WeakEventListener<ConferenceBody, CConferenceParticipant>.SubscribeToWeakPropertyChangedEvent(this, _room.Myself, Myself_PropertyChanged, "PropertyChanged");
			WeakEventListener<ConferenceBody, CConferenceRoomExt>.SubscribeToWeakPropertyChangedEvent(this, _room, _room_PropertyChanged, "PropertyChanged");

			// Runs once at load so a user who is already offline sees the popup before any
			// presence change arrives.
			checkOffline();

			windowId = _room.ConferenceId;

			if (ZenvoTec.Utils.CSettings.Instance.Servername == "mediaserver")
			{
				BtnFullScreen.Visibility = Visibility.Visible;
			}
		}

		/// <summary>
		/// Passes a new video connection id to CVideosKeeper so the video under windowId follows
		/// the room's current connection.
		/// </summary>
		public void _room_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "GenericConnectionVideoId")
			{
				CVideosKeeper.SetConnectionId(windowId, _room.GenericConnectionVideoId);
			}
		}

		public void Myself_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "IsVideo")
			{
				if (_room.Myself.IsVideo)
				{
					// Video is initialised on the room's current connection, attached to
					// MyWebBrowserGrid, then sized to fit the grid.
					CVideosKeeper.InitVideo(windowId, _room.GenericConnectionVideoId, null, EDeviceType.Dev_Camera);
					CVideosKeeper.StartVideo(windowId, MyWebBrowserGrid, false);

					setVideoDimension();
				}
				else
				{
					// Turning the camera off stops the video under windowId.
					CVideosKeeper.StopVideo(windowId, true);
				}
			}
			else if (e.PropertyName == "PresenceTWS")
			{
				checkOffline();
			}
		}

		private void checkOffline()
		{
			// When offline, an info popup is shown over the first child of the visual root,
			// provided that child is a Grid and no popup is already open, and the video is
			// collapsed.
			if (_room.Myself.PresenceTWS.StatusBusy == "OFFLINE")
			{
				if (_confirmation == null || _confirmation.IsOpen == false)
				{
					var item = VisualTreeHelper.GetChild(VisualTreeHelper.GetRoot(this), 0);
					if (item is Grid)
					{
						_confirmation = new ConfirmationCaller(item as Grid, TWS_Localizing.Languages.Language.ConferenceOffline, ConfirmationCaller.EPopupAction.InfoButton);
						_confirmation.Width = 300;
						_confirmation.Show();
						CVideosKeeper.SetVisibility(windowId, Visibility.Collapsed);
					}
				}
			}
			else
			{
				// Back online, any existing popup is closed and the video made visible again, even
				// if the user had already dismissed it.
				if (_confirmation != null)
				{
					_confirmation.Close();
					CVideosKeeper.SetVisibility(windowId, Visibility.Visible);
				}
			}
		}

		private void ConferenceBody_Unloaded(object sender, RoutedEventArgs e)
		{
			// Releases the video registered under the conference id, which is the same key
			// windowId took on load.
			CVideosKeeper.RemoveVideo(_room.ConferenceId);
		}

		private void MyWebBrowserGrid_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// Size changes can fire before Loaded has set the room, so sizing waits until then.
			if (_room != null)
			{
				setVideoDimension();
			}
		}

		/// <summary>
		/// Fits the video in the grid at _videoRatio. For example, a grid 800 wide and 500 high
		/// gives a wanted height of 600; that exceeds 500, so height is capped at 500 and width
		/// becomes floor(500/0.75)=666. With 700 of height, the result is 800 by 600.
		/// </summary>
		private void setVideoDimension()
		{
			double W = Math.Floor(MyWebBrowserGrid.ActualWidth);
			double H = Math.Floor(MyWebBrowserGrid.ActualWidth * _videoRatio);

			double W_DIV = 0;
			double H_DIV = 0;

			if (MyWebBrowserGrid.ActualHeight < H)
			{
				W_DIV = Math.Floor((MyWebBrowserGrid.ActualHeight / _videoRatio));
				H_DIV = Math.Floor(MyWebBrowserGrid.ActualHeight);
			}
			else
			{
				W_DIV = Math.Floor(W);
				H_DIV = Math.Floor(H);
			}

			CVideosKeeper.SetDimension(windowId, W_DIV, H_DIV);
		}

		private void onErrorNoAutomateFree(NotificationMessage e)
		{
			// Dispatched so the popup is built on the UI thread whatever thread sent the message.
			Deployment.Current.Dispatcher.BeginInvoke(() =>
			{
				var item = VisualTreeHelper.GetChild(VisualTreeHelper.GetRoot(this), 0);

				if (item is Grid)
				{
					if (confirmationCaller == null || confirmationCaller.IsOpen == false)
					{
						// Closing this popup raises confirmationCaller_OnConfirmartionEvent, which
						// shows the video again.
						confirmationCaller = new ConfirmationCaller(item as Grid, TWS_Localizing.Languages.Language.ConferenceErrorNoAutomateFree, ConfirmationCaller.EPopupAction.CloseButton, double.NaN, TWS_Localizing.Languages.Language.Error, confirmationCaller_OnConfirmartionEvent);
						confirmationCaller.Width = 250;
						confirmationCaller.Show();

						CVideosKeeper.SetVisibility(windowId, Visibility.Collapsed);
					}
				}
				return;
			});
		}

		private void onCloseApplicationSharing(NotificationMessage e)
		{
			// Only the view whose ConferenceId matches the message text reacts. It tells the
			// plugin to stop both sending and receiving, then closes the local windows.
			if ((DataContext as CConferenceRoomExt).ConferenceId == e.Notification)
			{
				ZenvoTec.EventManager.CEventPlugin.Instance.SendMessage(new PlugIn.StopAppSharingSender
				{
					AccountId = "1"
				}.XmlSerialize());

				ZenvoTec.EventManager.CEventPlugin.Instance.SendMessage(new PlugIn.StopAppSharingReceiver
				{
					AccountId = "1"
				}.XmlSerialize());

				CloseApplicationSharing();
			}
		}

		/// <summary>
		/// Called when the viewer window closes: marks it closed and asks the room to stop
		/// application sharing.
		/// </summary>
		private void onCloseApplicationSharing()
		{
			ApplicationSharingIsOpened = false;
			(DataContext as CConferenceRoomExt).Command_StopApplicationSharing.Execute(null);
		}

		public void CloseApplicationSharing()
		{
			// Each window is closed only if its flag says it is open and a reference is held, then
			// dropped so a later open builds a new one.
			lock (locker)
			{
				if (ApplicationSharingIsOpened && _applicationViewer != null)
				{
					_applicationViewer.Close();
					_applicationViewer = null;
				}

				if (ApplicationSharingManagerIsOpened && _applicationManager != null)
				{
					_applicationManager.Close();
					_applicationManager = null;
				}
			}
		}

		/// <summary>
		/// Static, so every conference view shares one lock around closing these windows.
		/// </summary>
		private static object locker = new object();

		private void OnOpenApplicationSharingViewer(object sender, RoutedEventArgs e)
		{
			// Three cases: no viewer open anywhere, so one is built and the room joins sharing
			// under its title. Otherwise this view's own viewer is reopened, or else an existing
			// viewer is brought forward by name.
			if (!CGenericWindow.IsOpen(typeof(ApplicationSharing)))
			{
				CLogger.Info("Open");

				ApplicationSharing vue = new ApplicationSharing();
				vue.DataContext = this.DataContext;

				_applicationViewer = new CGenericWindow(vue, "ApplicationSharing", new string[0])
				{
					PictureTemplateName = "WindowsApplication",
					DefaultWidth = 1024,
					DefaultHeight = 768,
					OnClosing = (s1, e1) =>
					{
						// Closing the viewer through its window also stops sharing in the room.
						onCloseApplicationSharing();
						e1.Cancel = false;
						return;
					},
					CanRescaling = false
				};

				CGenericWindow.Open(_applicationViewer);
				ApplicationSharingIsOpened = true;

				CLogger.Info(_applicationViewer.WindowTitle + " - datacontext : " + DataContext.ToString());
				(this.DataContext as CConferenceRoomExt).Command_JoinApplicationSharing.Execute(_applicationViewer.WindowTitle);
				CLogger.Info("Open Finished");
			}
			else if (_applicationViewer != null)
			{
				CGenericWindow.Open(_applicationViewer);
			}
			else
			{
				// Opened from another conference view, so this view holds no reference to it.
				CGenericWindow.Show(typeof(ApplicationSharing).Name);
			}
		}

		private void OnOpenApplicationSharingManager(object sender, RoutedEventArgs e)
		{
			// The manager window is built only once while it stays open; every click then opens or
			// reactivates that same instance.
			if (!ApplicationSharingManagerIsOpened)
			{
				Window win = Window.GetWindow(this);
				Button bsender = sender as Button;

				// The button's position is taken relative to the window content so the popup can
				// be placed in screen coordinates.
				var point = bsender.TransformToVisual(win.Content as UIElement).Transform(new System.Windows.Point(0, 0));

				double windowHeight = 300;
				double windowWidth = 180;

				// Places the popup just below the button, right-aligned with the main window. For
				// example, with the window at left 100 and width 1200, left = 1300 - 180 = 1120.
				var top = point.Y + win.Top + bsender.ActualHeight;
				var left = (win.Width + win.Left) - windowWidth;

				ApplicationSharingManager vue = new ApplicationSharingManager(DataContext as CConferenceRoomExt);
				_applicationManager = new CGenericWindow(vue, "Sharing", new string[0])
				{
					AlwaysOnTop = true,
					DefaultWidth = windowWidth,
					DefaultHeight = windowHeight,
					DefaultLeft = left,
					DefaultTop = top,
					CanMaximize = false,
					CanResize = false,
					CanClose = true,
					SavePosition = false,
					OnClosing = (s1, e1) =>
					{
						// Clears the flag so the next click builds a fresh manager window.
						ApplicationSharingManagerIsOpened = false;
						e1.Cancel = false;
						return;
					}
				};
				ApplicationSharingManagerIsOpened = true;
			}

			CGenericWindow.Open(_applicationManager);
		}

		private void ButtonAddPersonClick(object sender, RoutedEventArgs e)
		{
			var item = VisualTreeHelper.GetChild(VisualTreeHelper.GetRoot(this), 0);
			if (item is Grid)
			{
				ConferenceSearchAndAdd v = new ConferenceSearchAndAdd();
				// The previous search text is cleared so the popup opens empty, reusing the room's
				// single search model.
				_room.Search.SearchValue = string.Empty;
				v.DataContext = _room.Search;
				ConfirmationCaller confirmation = new ConfirmationCaller(item as Grid, v, ConfirmationCaller.EPopupAction.CloseButton, double.NaN, TWS_Localizing.Languages.Language.Search, confirmationCaller_OnConfirmartionEvent);
				confirmation.Width = 250;
				confirmation.Height = 300;
				confirmation.Show();
				// Video stays hidden until the popup's close event shows it again.
				CVideosKeeper.SetVisibility(windowId, Visibility.Collapsed);
			}
		}

		/// <summary>
		/// Shared close handler for popups that hid the video; it makes the video visible again.
		/// </summary>
		public void confirmationCaller_OnConfirmartionEvent(object sender, ConfirmationEventArgs e)
		{
			CVideosKeeper.SetVisibility(windowId, Visibility.Visible);
		}

		#region FullScreen
		private void ButtonConfirmation_Click(object sender, RoutedEventArgs e)
		{
			CVideosKeeper.SetVisibility(windowId, Visibility.Collapsed);
		}

		private void ButtonConfirmation_Closing(object sender, ConfirmationEventArgs e)
		{
			CVideosKeeper.SetVisibility(windowId, Visibility.Visible);
		}

		private void SetFullScreen()
		{
			// Borderless, topmost window sized to the first entry in the display information,
			// whose strings are parsed as numbers.
			Window ff = new Window()
			{
				WindowStyle = WindowStyle.None,
				Width = double.Parse(ZenvoTec.Utils.CSettings.DisplayInfos[0].ScreenWidth),
				Height = double.Parse(ZenvoTec.Utils.CSettings.DisplayInfos[0].ScreenHeight),
				Top = 0,
				Left = 0,
				TopMost = true,
				Content = new ConferenceFullScreen(windowId)
			};

			// On close, the video is moved back into this view.
			ff.Closing += window_Closing;

			ff.Show();
		}

		void window_Closing(object sender, ClosingEventArgs e)
		{
			// Restarting the video in MyWebBrowserGrid takes it back from the full-screen grid,
			// and then it is resized for the normal view.
			CVideosKeeper.StopVideo(windowId, false);
			CVideosKeeper.StartVideo(windowId, MyWebBrowserGrid, false);

			setVideoDimension();
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			SetFullScreen();
		}
		#endregion
	}
}
