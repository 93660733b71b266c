/*
 * The body of a conversation window, which shows one of three child views by conversation state:
 * contacts, contacts with chat, or video. On Loaded it takes the conversation from DataContext,
 * picks the view, and weakly subscribes to property changes of the conversation and its
 * ConversationWindow. Later changes re-pick the view, show or hide the host window, and open or
 * close a wait overlay. It also resizes the borderless host window from the mouse position, keeps
 * it on one screen when its size changes, and follows the global scale through a ScaleChanged
 * message.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using ZenvoTec;
using ZenvoTec.ViewModels;
using ZenvoTec.ViewModels.Conversations;
using AlriMex.Conversations.View.Body;
using GalaSoft.MvvmLight.Messaging;
using ZenvoTec.Utils;
using SELDAREX_Constants;
using SELDAREX_Logger;
using AlriMex.Conversations.View;
using ZenvoTec.Utils.Messengers;
using Catel;
using DalvaTro.PopUp;
using System.ComponentModel;
using ZenvoTec.Utils.CustomEventArgs;

namespace AlriMex.Conversations {
    public partial class ConversationControl : UserControl {
        /// <summary>
        /// Set on the first Show from conversation_PropertyChanged and never reset, so that handler
        /// shows the host window at most once per control.
        /// </summary>
        private bool m_isAlreadyShow = false;
        private CConversation m_conversation = null;
        private ConversationContact m_conversationContact = null;
        private ConversationContactWithChat m_conversationContactWithChat = null;
        private ConversationVideo m_conversationVideo = null;
        /// <summary>
        /// The resize edge under the cursor as last set by MouseMove; MouseLeftButtonDown resizes
        /// from it.
        /// </summary>
        private PositionCursor m_currentPosition;
        private enum PositionCursor {
            None = 0,
            Left = 1,
            TopLeft,
            Top,
            TopRight,
            Right,
            BottomRight,
            Bottom,
            BottomLeft
        }
        /// <summary>
        /// Static, so changeView calls are serialized across all instances.
        /// </summary>
        private static object _locker = new object();
        /// <summary>
        /// Current view: -1 none, 0 contacts, 1 chat, 2 video. Starting at -1 means the first
        /// changeView always builds a view; the value also picks the minimum size in
        /// MouseLeftButtonDown.
        /// </summary>
        private double m_current = -1;
        /// <summary>
        /// Overlay opened by OpenWaitScreen; null when none is shown.
        /// </summary>
        private ConfirmationCaller m_waitScreen;

        public ConversationControl() {
            try {
                ViewModelLocator.Debug.Add("ConversationControl");
                InitializeComponent();
                Loaded += new RoutedEventHandler(ConversationControl_Loaded);
                MouseMove += new MouseEventHandler(ConversationControl_MouseMove);
                MouseLeftButtonDown += new MouseButtonEventHandler(ConversationControl_MouseLeftButtonDown);
                // Marks right clicks as handled so they go no further.
                MouseRightButtonDown += (sender, e) => {
                    //Disable right click
                    e.Handled = true;
                };
                // Paired with the Unregister in Clean.
                Messenger.Default.Register<NotificationMessage>(this, "ScaleChanged", onScaleChanged);
            } catch(Exception ex) {
                CLogger.Error(ex);            
            }
        }

        ~ConversationControl() {
            ViewModelLocator.Debug.Destroy("ConversationControl");
        }

        private void ConversationControl_Loaded(object sender, RoutedEventArgs e) {
            onScaleChanged();
            // DataContext must be a CConversation by this point; changeView dereferences
            // m_conversation.
            m_conversation = DataContext as CConversation;
            changeView();
            WeakEventListener<ConversationControl, CConversation>.SubscribeToWeakPropertyChangedEvent(this, m_conversation, conversation_PropertyChanged, "PropertyChanged");
            if (m_conversation.ConversationWindow != null) {
                // Both sources share one handler that filters by property name only, so
                // IsActivated changes on ConversationWindow also re-pick the view.
                WeakEventListener<ConversationControl, CConversationWindow>.SubscribeToWeakPropertyChangedEvent(this, m_conversation.ConversationWindow, conversation_PropertyChanged, "PropertyChanged");
            }
        }

        /// <summary>
        /// The parameter is optional so that Loaded can call this directly.
        /// </summary>
        private void onScaleChanged(NotificationMessage message = null) {
            scaleTransform.ScaleX = ViewModelLocator.Preferences.Scale.UseScale;
            scaleTransform.ScaleY = ViewModelLocator.Preferences.Scale.UseScale;
            layoutTransformer.ApplyLayoutTransform();
        }

        /// <summary>
        /// Only the view switch, HideWindow and ShowWaitMessage depend on the property name; the
        /// show and accept checks run on every change.
        /// </summary>
        public void conversation_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            if (m_conversation != null) {
                if (e.PropertyName == "IsActivatedVideo" || e.PropertyName == "IsActivatedChat" || e.PropertyName == "IsActivatedDocument" || e.PropertyName == "IsActivatedCallLog") {
                    changeView();
                }
                if (m_conversation.ConnectionState != null) {
                    if (!m_conversation.HideWindow || !m_conversation.ConnectionState.IsEnabledActiveCall) {
                        // Shows the host window the first time the call state leaves NONE, unless
                        // the conversation is hidden while an active call is enabled.
                        if (m_conversation.ConnectionState.CcoState != ECCoState.NONE && !m_isAlreadyShow) {
                            m_isAlreadyShow = true;
                            Window.GetWindow(this).Show();
                        }
                    }
                    // The wait overlay is closed once the current connection is accepted while
                    // chat is active.
                    if (m_conversation.ConnectionState.CurrentConnection.m_currentState == EConnectionState.ACCEPT && m_conversation.ConversationWindow != null && m_conversation.ConversationWindow.IsActivatedChat) {
                        CloseWaitScreen();
                    }
                }
                if (e.PropertyName == "HideWindow" && m_conversation.HideWindow) {
                    Window.GetWindow(this).Hide();
                }
                if (e.PropertyName == "ShowWaitMessage") {
                    if (m_conversation.ShowWaitMessage) {
                        OpenWaitScreen();
                    } else {
                        CloseWaitScreen();
                    }
                }
            }
        }

        /// <summary>
        /// Priority is video (CanOpenVideo), then chat (chat activated or a Room set), then
        /// contacts; each Open method does nothing when its view is already current.
        /// </summary>
        private void changeView() {
            lock(_locker) {
                if (CanOpenVideo()) {
                    OpenWithVideo();
                } else if ((m_conversation.ConversationWindow != null && m_conversation.ConversationWindow.IsActivatedChat) || m_conversation.Room != null) {
                    OpenWithChat();
                } else {
                    OpenContacts();
                }
            }
        }

        /// <summary>
        /// Returns true when any participant has a video connection in progress, even if video is
        /// not activated. It also returns true when document or call log is activated, or when
        /// video is activated with an in-progress connection that is Video or Webcam or has an
        /// associated video call id.
        /// </summary>
        private bool CanOpenVideo() {
            if (m_conversation.Participants != null) {
                if (m_conversation.Participants.Where(c => c.Contact != null && c.Contact.Connection != null && c.Contact.Connection.m_mediaType == EMediaType.Video && c.Contact.Connection.m_currentState == EConnectionState.INPROGRESS).Count() >= 1) {
                    return true;
                }
            }
            if (m_conversation.ConversationWindow != null) {
                if (m_conversation.ConversationWindow.IsActivatedDocument || m_conversation.ConversationWindow.IsActivatedCallLog) {
                    return true;
                }
                if (m_conversation.ConversationWindow.IsActivatedVideo && m_conversation.ConnectionState != null && m_conversation.ConnectionState.CurrentConnection.m_currentState == EConnectionState.INPROGRESS) {
                    if (m_conversation.ConnectionState.CurrentConnection.m_mediaType == EMediaType.Video || m_conversation.ConnectionState.CurrentConnection.m_mediaType == EMediaType.Webcam || !string.IsNullOrEmpty(m_conversation.associateVideoCallId)) {
                        return true;
                    }
                }
            }
            return false;
        }

        private void ConversationControl_MouseMove(object sender, MouseEventArgs e) {
            // Resizing works only when ConversationWindow allows it; otherwise the cursor resets
            // and a click will not resize.
            if (((CConversation)DataContext).ConversationWindow != null && ((CConversation)DataContext).ConversationWindow.AuthorizeResize) {
                Point coordinate = e.GetPosition(this);
                // The bottom-right grip is a 16 px square and other edges are 3 px wide; corners
                // are tested before edges. Top edges are ignored while the window's Top is below
                // 1, so at 400 wide a point (398, 1) gives TopRight only when Top >= 1.
                if (ActualWidth - coordinate.X <= 16 && ActualHeight - coordinate.Y <= 16) changeCursor(PositionCursor.BottomRight);
                else if (coordinate.X <= 3 && coordinate.Y <= 3 && Window.GetWindow(this).Top >= 1) changeCursor(PositionCursor.TopLeft);
                else if (ActualWidth - coordinate.X <= 3 && coordinate.Y <= 3 && Window.GetWindow(this).Top >= 1) changeCursor(PositionCursor.TopRight);
                else if (coordinate.X <= 3 && ActualHeight - coordinate.Y <= 3) changeCursor(PositionCursor.BottomLeft);
                else if (coordinate.X <= 3) changeCursor(PositionCursor.Left);
                else if (coordinate.Y <= 3 && Window.GetWindow(this).Top >= 1) changeCursor(PositionCursor.Top);
                else if (ActualWidth - coordinate.X <= 3) changeCursor(PositionCursor.Right);
                else if (ActualHeight - coordinate.Y <= 3) changeCursor(PositionCursor.Bottom);
                else changeCursor(PositionCursor.None);
            } else {
                changeCursor(PositionCursor.None);
            } 
        }

        /// <summary>
        /// Stores the edge and maps it to the matching two-way arrow; None and any other value
        /// restore the default cursor.
        /// </summary>
        private void changeCursor(PositionCursor position) {
            m_currentPosition = position;
            switch (m_currentPosition) {
                case PositionCursor.Left:
                case PositionCursor.Right:
                    Cursor = Cursors.SizeWE;
                    break;
                case PositionCursor.Top:
                case PositionCursor.Bottom:
                    Cursor = Cursors.SizeNS;
                    break;
                case PositionCursor.TopLeft:
                case PositionCursor.BottomRight:
                    Cursor = Cursors.SizeNWSE;
                    break;
                case PositionCursor.TopRight:
                case PositionCursor.BottomLeft:
                    Cursor = Cursors.SizeNESW;
                    break;
                default:
                    Cursor = null;
                    break;
            }
        }

        /// <summary>
        /// Activates the host window on any left click; if resizing is allowed, it resizes from the
        /// stored edge and then enforces a minimum size.
        /// </summary>
        private void ConversationControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            try {
                Window f = Window.GetWindow(this);
                if (f != null) {
                    f.Activate();
                }
                CConversation conv = (CConversation)DataContext;
                if (conv.ConversationWindow != null && conv.ConversationWindow.AuthorizeResize) {
                    switch (m_currentPosition) {
                        case PositionCursor.Left:
                            Window.GetWindow(this).DragResize(WindowResizeEdge.Left);
                            break;
                        case PositionCursor.Right:
                            Window.GetWindow(this).DragResize(WindowResizeEdge.Right);
                            break;
                        case PositionCursor.Top:
                            Window.GetWindow(this).DragResize(WindowResizeEdge.Top);
                            break;
                        case PositionCursor.Bottom:
                            Window.GetWindow(this).DragResize(WindowResizeEdge.Bottom);
                            break;
                        case PositionCursor.TopLeft:
                            Window.GetWindow(this).DragResize(WindowResizeEdge.TopLeft);
                            break;
                        case PositionCursor.BottomRight:
                            Window.GetWindow(this).DragResize(WindowResizeEdge.BottomRight);
                            break;
                        case PositionCursor.TopRight:
                            Window.GetWindow(this).DragResize(WindowResizeEdge.TopRight);
                            break;
                        case PositionCursor.BottomLeft:
                            Window.GetWindow(this).DragResize(WindowResizeEdge.BottomLeft);
                            break;
                    }
                    // Minimum sizes times scale are 300 by 179 for contacts, 300 by 450 for chat
                    // (and before any view), and 800 by 450 for video; at scale 1.5, video gives
                    // 1200 by 675.
                    double MinWidth = 300;
                    double MinHeight = 179;
                    double MinWidthReduce = MinWidth * ViewModelLocator.Preferences.Scale.UseScale;
                    double MinHeightReduce = MinHeight * ViewModelLocator.Preferences.Scale.UseScale;
                    if (m_current != 0) {
                        MinHeightReduce = 450 * ViewModelLocator.Preferences.Scale.UseScale;
                    }
                    if (m_current == 2) {
                        MinWidthReduce = 800 * ViewModelLocator.Preferences.Scale.UseScale;
                    }
                    if (f.Width < MinWidthReduce) {
                        f.Width = MinWidthReduce;
                    }
                    if (f.Height < MinHeightReduce) {
                        f.Height = MinHeightReduce;
                    }
                }
            } catch (Exception ex) {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// A new contacts view is built each time it is chosen, from the host window and the
        /// conversation, and the header is reset to Normal.
        /// </summary>
        private void OpenContacts() {
            if (m_current != 0 && m_conversation != null) {
                ClearChildren();
                conversationHeader.ChangeWindowState(WindowState.Normal);
                m_conversationContact = new ConversationContact(Window.GetWindow(this), m_conversation);
                MyBodyGrid.Children.Add(m_conversationContact);
                m_current = 0;
            }
        }

        public void OpenWithChat() {
            if (m_current != 1 && m_conversation != null) {
                ClearChildren();
                // ClearChildren nulls the cached views whenever it removes one, so a new instance
                // is usually created here.
                if (m_conversationContactWithChat == null) {
                    m_conversationContactWithChat = new ConversationContactWithChat();
                }
                m_conversationContactWithChat.Currentwindow = Window.GetWindow(this);
                m_conversationContactWithChat.DataContext = DataContext;
                MyBodyGrid.Children.Add(m_conversationContactWithChat);
                m_current = 1;
            }
        }

        public void OpenWithVideo() {
            if (m_current != 2 && m_conversation != null) {
                ClearChildren();
                if (m_conversationVideo == null) {
                    m_conversationVideo = new ConversationVideo();
                }
                m_conversationVideo.CurrentWindow = Window.GetWindow(this);
                m_conversationVideo.DataContext = DataContext;
                MyBodyGrid.Children.Add(m_conversationVideo);
                m_current = 2;
            }
        }

        /// <summary>
        /// The grid holds at most one body at index 0, since each Open method clears it before
        /// adding; its IBody.Clear runs before it is removed. CWindowConversation also calls this
        /// when closing.
        /// </summary>
        public void ClearChildren() {
            if (MyBodyGrid.Children.Count > 0) {
                if (MyBodyGrid.Children[0] is IBody) {
                    ((IBody)MyBodyGrid.Children[0]).Clear();
                }
                MyBodyGrid.Children.RemoveAt(0);
                m_conversationContact = null;
                m_conversationContactWithChat = null;
                m_conversationVideo = null;
            }
        }

        /// <summary>
        /// Collapses the browser view held for this conversation in WebBrowserKeeper while the
        /// overlay shows, and CloseWaitScreen restores it; the text falls back to the localized
        /// CreatingConference when WaitMessage is blank.
        /// </summary>
        public void OpenWaitScreen() {
            if (CConversationManager.WebBrowserKeeper != null && CConversationManager.WebBrowserKeeper.ContainsKey(m_conversation.ConversationId)) {
                CConversationManager.WebBrowserKeeper[m_conversation.ConversationId].Visibility = Visibility.Collapsed;
            }
            string message = SELDAREX_Localizing.Languages.Language.CreatingConference;
            if (!string.IsNullOrWhiteSpace(m_conversation.WaitMessage)) {
                message = m_conversation.WaitMessage;
            }
            m_waitScreen = new ConfirmationCaller(LayoutRoot, message);
            m_waitScreen.Show();
        }

        /// <summary>
        /// Does nothing when no overlay is open, so the browser view is only made visible again
        /// after a matching open.
        /// </summary>
        public void CloseWaitScreen() {
            if (m_waitScreen != null) {
                m_waitScreen.Close();
                m_waitScreen = null;
                // Shows again the browser view that OpenWaitScreen collapsed.
                if (m_conversation != null && CConversationManager.WebBrowserKeeper != null && CConversationManager.WebBrowserKeeper.ContainsKey(m_conversation.ConversationId)) {
                    CConversationManager.WebBrowserKeeper[m_conversation.ConversationId].Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Keeps the host window on screen after a size change, with both screens looked up at y =
        /// 0.
        /// </summary>
        private void LayoutRoot_SizeChanged(object sender, SizeChangedEventArgs e) {
            try {
                Window f = Window.GetWindow(this);
                if (f != null) {
                    CDisplayInfo firstScreen = CDisplayInfo.GetCurrentScreen(new Point(f.Left, 0));
                    if (firstScreen != null) {
                        // Pulls the bottom edge back into the work area; with a work area bottom
                        // of 1040, Top 900 and Height 300, Top becomes 740.
                        if (f.Top + f.Height > firstScreen.WorkArea.Bottom) {
                            f.Top = firstScreen.WorkArea.Bottom - f.Height;
                        }
                        //test action hors écran de d'affichage
                        CDisplayInfo secondScreen = CDisplayInfo.GetCurrentScreen(new Point(f.Left + f.Width, 0));
                        // If the right edge falls on another screen or on none, the window is
                        // shifted so its right edge meets the first screen's monitor right.
                        if (firstScreen != secondScreen) {
                            f.Left = firstScreen.MonitorArea.Right - f.Width;
                        }
                    }
                }
            } catch (Exception ex) {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Called from CWindowConversation.closeWindow after DataContext is cleared; it unregisters
        /// the scale listener, cleans the conversation and drops the overlay reference.
        /// </summary>
        public void Clean() {
            Messenger.Default.Unregister<NotificationMessage>(this, "ScaleChanged", onScaleChanged);
            if (m_conversation != null) {
                m_conversation.Cleanup();
                m_conversation = null;
            }
            m_waitScreen = null;
        }
    }
}
