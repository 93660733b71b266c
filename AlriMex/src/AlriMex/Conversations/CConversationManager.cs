/*
 * Keeps one conversation window per conversation id, driven by messages sent through the MVVM
 * Light messenger. Init must run first: it creates the shared window list and subscribes the add,
 * activate and delete handlers. Adding builds and positions a window and then activates it, while
 * activating a conversation with no window falls back to adding one. Closing runs on a background
 * task that asks the UI thread to close the window and waits for the window's Closed handler,
 * which removes it from the list and signals the wait.
 */
namespace AlriMex.Conversations
{
    using System.Collections.ObjectModel;
    using System.Windows;
    using GalaSoft.MvvmLight.Messaging;
    using SELDAREX_Database_SL.Controller.Service;
    using System;
    using System.Linq;
    using SELDAREX_Database_SL.Controller.DbUpdate;
    using ZenvoTec.ViewModels.Conversations;
    using SELDAREX_Logger;
    using System.Windows.Controls;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using SELDAREX_WindowsHook;
    using ZenvoTec.Models.Client;
    using SELDAREX_Constants;
    using System.Threading;
    using ZenvoTec.Utils;
    using ZenvoTec.Database.Client;


    public class CConversationManager
    {
        #region Variable
         /// <summary>
         /// Shared list of open conversation windows, created by Init, so every other member
         /// depends on Init having run first. Its Count also picks the saved-position key in
         /// getPosition.
         /// </summary>
         private static ObservableCollection<CWindowConversation> conversations;
         /// <summary>
         /// Guards the window list during add, activate, automatic close and removal on Closed.
         /// onActiveConversation calls onAddConversation while holding it, which works because
         /// Monitor locks are reentrant on the same thread.
         /// </summary>
         private readonly static object _locker = new object();
         /// <summary>
         /// Serializes CloseConversation tasks so only one close request and its wait on the reset
         /// event run at a time.
         /// </summary>
         private readonly static object _locker_close = new object();
         private static readonly object _lockActiveWindow = new object();
         /// <summary>
         /// Reset before each close request and set by windowConversation_Closed, letting
         /// CloseConversation block until the window has been removed.
         /// </summary>
         private static EventWaitHandle _manualResetEvent = new ManualResetEvent(false);
        #endregion

        #region Public properties
        /// <summary>
        /// Web browser controls keyed by conversation id; the Closed handler drops the entry of a
        /// closed conversation. It may be null, which the removal code checks.
        /// </summary>
        public static Dictionary<string, WebBrowser> WebBrowserKeeper;
        #endregion

        #region Method
        /// <summary>
        /// Handlers are registered with the main window as recipient under the tokens
        /// AddConversations, ActiveConversations and DeleteConversations. InitConversations is sent
        /// only after registration, so listeners reacting to it can already reach these handlers.
        /// </summary>
        public static void Init()
        {
            try
            {
                CLogger.Info("Initialising conversations...");

                conversations = new ObservableCollection<CWindowConversation>();
                Messenger.Default.Register<NotificationMessage<CConversation>>(Application.Current.MainWindow, "AddConversations", onAddConversation);
                Messenger.Default.Register<NotificationMessage<CConversation>>(Application.Current.MainWindow, "ActiveConversations", onActiveConversation);
                Messenger.Default.Register<NotificationMessage<string>>(Application.Current.MainWindow, "DeleteConversations", onAutomaticallyCloseConversation);
               
                CLogger.Info("Conversations Initialised.");

                Messenger.Default.Send(new NotificationMessage(null), "InitConversations");
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        public static void CloseConversation(string id)
        {
            // Runs off the calling thread because it may block for up to 2.5 seconds waiting for
            // the window to close.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    lock (_locker_close)
                    {
                        _manualResetEvent.Reset();
                        CLogger.Info("Try close this conversation : " + id);
                        // Looks up by window id, unlike the other handlers, which match on
                        // conversation id; more than one match throws and is logged by the catch.
                        CWindowConversation windowConversation = conversations.SingleOrDefault(u => u.WindowId == id);
                        if (windowConversation != null)
                        {
                            // Set before the close, even when the window is already closed.
                            windowConversation.ForceClose = true;
                            if (!windowConversation.isClosed)
                            {
                                // Executed async
                                Deployment.Current.Dispatcher.BeginInvoke(() =>
                                {
                                    windowConversation.Close();
                                });
                                // Close runs asynchronously on the UI thread; this wait ends when
                                // the Closed handler sets the event or after 2500 ms, whichever
                                // comes first, and the close lock stays held throughout.
                                _manualResetEvent.WaitOne(2500);
                            }
                        }
                    }
                }
                catch (Exception e) { CLogger.Error(e); }
            });
        }

        /// <summary>
        /// Raised when a conversation window closes. Cleans and removes the window and its browser
        /// entry under the list lock; the finally block sets the reset event even on error, so a
        /// pending CloseConversation is released instead of waiting out the full timeout.
        /// </summary>
        private static void windowConversation_Closed(object sender, ClosedWindowConversationEventArgs e)
        {
            
            try
            {
                lock (_locker)
                {
                    CLogger.Info(e.ConversationId);
                    // Supprimer conversation
                    CWindowConversation windowConversation = conversations.SingleOrDefault(u => u.Conversation.ConversationId == e.ConversationId);
                    if (windowConversation != null)
                    {
                        windowConversation.Clean();
                        conversations.Remove(windowConversation);
                        windowConversation = null;
                    }

                    if (WebBrowserKeeper != null && WebBrowserKeeper.ContainsKey(e.ConversationId))
                    {
                        WebBrowserKeeper.Remove(e.ConversationId);
                    }
                    CLogger.Info("RemoveConversation finished");
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            finally
            {
                _manualResetEvent.Set();
            }
        }

    /// <summary>
    /// Handler for AddConversations. Hidden conversations get no window at all. Otherwise a window
    /// is created only if none exists for the conversation id, so a repeated message just
    /// reactivates the existing one.
    /// </summary>
    private static void onAddConversation(NotificationMessage<CConversation> e)
        {
            try
            {
                if (!e.Content.HideWindow)
                {
                    lock (_locker)
                    {
                        CLogger.Info("");
                        CWindowConversation windowConversation = conversations.SingleOrDefault(u => u.Conversation.ConversationId == e.Content.ConversationId);
                        if (windowConversation == null)
                        {
                            CWindowParameter parameter = getPosition(e.Content);
                            string currentConnectionId = null;
                            // A connection id is recorded only while a call is active; getPosition
                            // uses it to place windows sharing that connection.
                            if (e.Content.ConnectionState.IsEnabledActiveCall)
                            {
                                currentConnectionId = e.Content.ConnectionState.CurrentConnection.m_connectionId;
                            }

                            windowConversation = new CWindowConversation(e.Content, parameter, currentConnectionId);           
                            
                            windowConversation.Closed += windowConversation_Closed;

                            conversations.Add(windowConversation);
                        }
                    }
                    // Called after the lock is released; it shows and focuses the window, whether
                    // new or existing.
                    onActiveConversation(e);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Starts from the saved position stored under "Conversation" plus the current window
        /// count, e.g. Conversation2 with two windows open, with NaN passed for left, top, width
        /// and height. If another window shares the active call's connection id, its parameters are
        /// used instead and shifted by 50 when that window has video or chat on or a room, so Left
        /// 100, Top 200 becomes 150, 250.
        /// </summary>
        private static CWindowParameter getPosition(CConversation conversation)
        {
            CWindowParameter parameter = CWindowParameter.GetPositionWindow("Conversation" + conversations.Count.ToString(), double.NaN, double.NaN, double.NaN, double.NaN);
            Rect rect = CWindowParameter.GetPosition(parameter.Left, parameter.Top, parameter.Width, parameter.Height); 
            parameter.Left = rect.X;
            parameter.Top = rect.Y;

            CWindowConversation conversationExist = conversations.FirstOrDefault(
                u => conversation.ConnectionState.IsEnabledActiveCall && u.ConnectionId == conversation.ConnectionState.CurrentConnection.m_connectionId);

            if (conversationExist != null)
            {
                parameter = conversationExist.Parameter;

                // Because && binds tighter than ||, this reads as (window set and video or chat
                // on) or room set, so a room alone is enough for the offset.
                if (conversationExist.Conversation.ConversationWindow != null
                    && (conversationExist.Conversation.ConversationWindow.IsActivatedVideo || conversationExist.Conversation.ConversationWindow.IsActivatedChat)
                    || conversationExist.Conversation.Room != null)
                {
                    parameter.Top += 50;
                    parameter.Left += 50;
                }
            }
            
            return parameter;
        }


         /// <summary>
        /// Active Conversation assiociate or  Open a new Windows Conversation
        /// </summary>
        private static void onActiveConversation(NotificationMessage<CConversation> e)
        {
            // Handler for ActiveConversations, also called from onAddConversation. With no window
            // yet it calls onAddConversation, which either returns early for a hidden conversation
            // or adds the window and calls back here, where the second pass finds it.
            lock (_locker)
            {
                try
                {
                    CLogger.Info("");
                    CWindowConversation windowConversation = conversations.SingleOrDefault(u => u.Conversation.ConversationId == e.Content.ConversationId);
                    if (windowConversation != null)
                    {
                        // Refreshes the stored connection id so later getPosition calls match new
                        // windows against the current call.
                        if (e.Content.ConnectionState.IsEnabledActiveCall)
                            windowConversation.ConnectionId = e.Content.ConnectionState.CurrentConnection.m_connectionId;

                        if (windowConversation != null && !windowConversation.Conversation.HideWindow)
                        {

                            // Active windows chat if not in foreground
                            if (!windowConversation.IsVisible)
                            {
                                // A window that is not visible is shown and activated; on desktop
                                // it also gets a trace entry, native focus and a flash through
                                // Hwnd.
                                CLogger.Info("Show Conversation " + windowConversation.ConnectionId);
                                if (CSettings.PlatformOS == EPlatformOS.Desktop)
                                {
                                    windowConversation.Show();
                                    CEventTraces.AddTrace("ShowConversation", "");
                                }
                                else
                                {
                                    windowConversation.Show();
                                }
                                if (CSettings.PlatformOS == EPlatformOS.Desktop)
                                {
                                    Hwnd.SetFocus(windowConversation);
                                    Hwnd.Flash(windowConversation);
                                }
                                windowConversation.Activate();
                            }
                            else if (CSettings.PlatformOS == EPlatformOS.Desktop && !windowConversation.IsActive)
                            {
                                // A visible but inactive desktop window is only flashed, not
                                // activated.
                                Hwnd.Flash(windowConversation);
                            }
                        }
                    }
                    else if (e.Content != null)
                    {
                        onAddConversation(e);
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
            }
        }

        /// <summary>
        /// Waits a second on a background task, then activates and flashes the window on the UI
        /// thread and clears TopMost. The lock is held across the sleep, so back-to-back calls run
        /// at least a second apart.
        /// </summary>
        private static void activeWindow(CWindowConversation conversation)
        {
            Task.Factory.StartNew(() =>
            {
                    lock (_lockActiveWindow)
                    {
                        try
                        {
                            System.Threading.Thread.Sleep(1000);
                            Deployment.Current.Dispatcher.BeginInvoke(() =>
                                {
                                    // Skipped when the window has no content.
                                    if (conversation.Content != null )
                                    {
                                    conversation.Activate();
                                    Hwnd.Flash(conversation);
                                    conversation.TopMost = false;
                                    }
                                });

                        }
                        catch (Exception e)
                        {
                            CLogger.Error(e);
                        }
                    }
            });
        }

        /// <summary>
        /// Handler for DeleteConversations: the message carries a conversation id, which is mapped
        /// to the window id CloseConversation expects. The close itself runs on a task, so holding
        /// the list lock here does not wait on the window closing.
        /// </summary>
        private static void onAutomaticallyCloseConversation(NotificationMessage<string> e)
        {
            try
            {
                lock (_locker)
                {
                    CLogger.Info("");
                    CWindowConversation windowConversation = conversations.SingleOrDefault(u => u.Conversation.ConversationId == e.Content);
                    if (windowConversation != null)
                    {
                        CConversationManager.CloseConversation(windowConversation.WindowId);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
        #endregion
    }
}
