/*
 * Opens a separate window for each conference announced by an "OpenConference" message. Init must
 * run before such messages are sent, since it registers the handlers. onActivate binds a
 * ConferenceBody to the room and wraps it in a CGenericWindow. It then wires the close path, which
 * sends "CloseConference", and hides conference videos while the window's confirmation popup is
 * open. It also tracks the master's connection state to relax the close prompt. The window is
 * opened, then opened again one second later from a background thread through the dispatcher.
 */
using Telvirex.TWS.GenericClass;
using Catel;
using Catel.Data;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Threading;
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using TWS_Constants_SL;
using TWS_GenericClass_SL;
using TWS_Localizing_SL;
using TWS_Logger;
using ZenvoTec.Utils.CustomEventArgs;
using ZenvoTec.ViewModels;
using ZenvoTec.ViewModels.Conferences;
using ZenvoTec.Views;
using DalvaTro.GenericWindow;

namespace AlriMex.Conferences
{
    public class ConferencesManager
    {
        public static void Init()
        {
            CLogger.Info("Initialising conference...", new object[0]);
            // Both handlers are registered against Application.Current.MainWindow as recipient, so
            // the main window must exist when Init runs.
            Messenger.Default.Register<NotificationMessage<CConferenceRoomExt>>(Application.Current.MainWindow, "OpenConference", onActivate);
            Messenger.Default.Register<NotificationMessage<CConferenceRoomExt>>(Application.Current.MainWindow, "ConferenceMasterIsDisconnected", onMasterDisconnected);
            CLogger.Info("conference Initialised", new object[0]);
        }

        private static void onMasterDisconnected(NotificationMessage<CConferenceRoomExt> e)
        {
            CConferenceRoomExt conferenceRoomExt = e.Content;
            string text = e.Notification + conferenceRoomExt.Title;
        }

        private static void onActivate(NotificationMessage<CConferenceRoomExt> e)
        {
            CConferenceRoomExt conference = e.Content;
                
            ConferenceBody conferencebody = new ConferenceBody();
            conferencebody.DataContext = conference;

            CGenericWindow conferenceWindow = new CGenericWindow(conferencebody, "Conference",new string[] { conference.Title });
            // The confirmation-popup handler uses the first 36 characters of this id as its key
            // for the conference videos.
            conferenceWindow.WindowId = e.Notification + conference.Title;
            conferenceWindow.SavePosition = false;
            conferenceWindow.DefaultWidth = 900.0;
            conferenceWindow.DefaultHeight = 600.0;
            conferenceWindow.MinWidth = 640.0;
            conferenceWindow.MinHeight = 480.0;
            conferenceWindow.MessageToClose = "AskQuitConference";

            conferenceWindow.EnableSaveChat = true;
            // On close, application sharing is stopped, the user's save-chat answer is copied to
            // ForceSaveChat, and "CloseConference" is sent with the room and the text ConferenceId
            // + Title; Cancel is set false so the close proceeds.
            conferenceWindow.OnClosing =new Action<object, ClosingEventArgs>((s1,e1)=> 
            {
                conferencebody.CloseApplicationSharing();
                conference.ForceSaveChat = conferenceWindow.ResponseSaveChat;
                Messenger.Default.Send<NotificationMessage<CConferenceRoomExt>>(new NotificationMessage<CConferenceRoomExt>(conference, ((CConferenceRoom)conference).ConferenceId + conference.Title), "CloseConference");
                e1.Cancel = false;
            }
            );

            // The subscription looks up the event by name on the window; the target is null
            // because the handler is static.
            WeakEventListener<ConferencesManager, CGenericWindow, ConfirmationPopupOpenedEventArgs>.SubscribeToWeakGenericEvent(null, conferenceWindow, "OnConfirmationPopupOpenedEvent", new EventHandler<ConfirmationPopupOpenedEventArgs>(conferenceWindow_OnConfirmationPopupOpenedEvent));

            // The wrapper relays PropertyChanged from conference.Master and is kept alive only
            // through this handler's registration.
            ChangeNotificationWrapper changeNotificationWrapper = new ChangeNotificationWrapper(conference.Master);
            changeNotificationWrapper.PropertyChanged += new PropertyChangedEventHandler((s2, e2) => 
            {
                try
                {
                    // When the master disconnects, the close prompt is cleared. If every message
                    // has type "INFORMATION" (for example three info messages, count 0), the
                    // save-chat offer is turned off as well.
                    if (e2.PropertyName == "IsConnected" && conference.Master != null)
                    {
                        if (conference.Master.IsConnected == false)
                        {
                            conferenceWindow.MessageToClose = string.Empty;
                            if (conference.Messages.Count((CConferenceMessage u) => u.Type != "INFORMATION") == 0)
                            {
                                conferenceWindow.EnableSaveChat = false;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
            });

            // Open is called now and again after one second, see onActiveWindow.
            CGenericWindow.Open(conferenceWindow, true);

            activeWindow(conferenceWindow);
        }

        private static void activeWindow(CGenericWindow window)
        {
            // A new thread is started per window; it ends once the second Open is queued.
            Thread thread = new Thread(onActiveWindow);
            thread.Start(window);
        }

        private static void onActiveWindow(object parameter)
        {
            try
            {
                CGenericWindow window = parameter as CGenericWindow;
                // The one-second wait blocks only this background thread; the second Open runs on
                // the UI thread through the dispatcher.
                Thread.Sleep(1000);
                Deployment.Current.Dispatcher.BeginInvoke(()=> {
                    CGenericWindow.Open(window, true);
                });
                
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        public static void conferenceWindow_OnConfirmationPopupOpenedEvent(object sender, ConfirmationPopupOpenedEventArgs e)
        {
            try
            {
                CGenericWindow conferenceWindow = (CGenericWindow)sender;
                bool isOpen = e.IsOpen;
                // A WindowId shorter than 36 characters makes Substring throw; the exception is
                // caught and logged below.
                string windowId = conferenceWindow.WindowId.Substring(0, 36);
                // Videos are collapsed while the confirmation popup is open and shown again when
                // it closes.
                if (isOpen)
                {
                    CVideosKeeper.SetVisibility(windowId, System.Windows.Visibility.Collapsed);
                }
                else
                {
                    CVideosKeeper.SetVisibility(windowId, System.Windows.Visibility.Visible);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
    }
}
