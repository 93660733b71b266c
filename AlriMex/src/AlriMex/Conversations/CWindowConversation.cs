/*
 * A borderless window that hosts one conversation. The constructor scales the window from the
 * scale preference and positions it from its parameter. When the master view is always on top, it
 * slides the window beside the master so the two do not overlap. It then sets a
 * ConversationControl bound to the conversation as its content. A close is cancelled unless
 * ForceClose was set; a forced close runs closeWindow, which tears the content down, sends close
 * messages and saves the position. Closed is raised on every close attempt, whether or not it was
 * cancelled, and Clean releases the conversation and parameter afterwards.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using GalaSoft.MvvmLight.Messaging;
using SELDAREX_Localizing.Languages;
using SELDAREX_Logger;
using ZenvoTec;
using ZenvoTec.EventManager;
using ZenvoTec.ManagerInterface;
using ZenvoTec.Utils;
using ZenvoTec.Utils.CustomEventArgs;
using ZenvoTec.Utils.Messengers;
using ZenvoTec.ViewModels.Conversations;
using System.ComponentModel;
using PlugIn;
using SELDAREX_Constants;
using DalvaTro.PopUp;
using ZenvoTec.ViewModels;
using Catel;

namespace AlriMex.Conversations {
    public class CWindowConversation : Window {
        #region property
        /// <summary>
        /// Static, so every instance shares the scale read by the most recently constructed window.
        /// </summary>
        public static double scale;
        /// <summary>
        /// Base size in unscaled units; the constructor multiplies it by the scale preference, so a
        /// scale of 1.25 gives 375 by 220.
        /// </summary>
        public static double DefaultWidth = 300;
        public static double DefaultHeight = 176;
        private CConversation _conversation;
        private CWindowParameter _parameter;
        private string _connectionId = null;
        private string _windowId = null;
        public event EventHandler<ClosedWindowConversationEventArgs> Closed;
        /// <summary>
        /// Must be set to true just before Close for the close to go through; the Closing handler
        /// resets it to false after every attempt, so it covers one close only.
        /// </summary>
        public bool ForceClose { get; set; }
        /// <summary>
        /// Becomes true only after a forced close; a cancelled close leaves it as it was.
        /// </summary>
        public bool isClosed { get; private set; }
        public WindowState LastState { get; set; }

        public CConversation Conversation {
            get {
                return _conversation;
            }
            set {
                _conversation = value;
            }
        }

        /// <summary>
        /// Set once in the constructor from the conversation's ConversationId; it has no setter.
        /// </summary>
        public string WindowId {
            get {
                return _windowId;
            }
        }

        public string ConnectionId {
            get {
                return _connectionId;
            }
            set {
                _connectionId = value;
            }
        }

        public CWindowParameter Parameter {
            get {
                return _parameter;
            }
        }
        #endregion

        #region constructor
        /// <summary>
        /// conversation and parameter are dereferenced here without checks, so both must be
        /// non-null.
        /// </summary>
        public CWindowConversation(CConversation conversation, CWindowParameter parameter, string connectionId = null) {
            ViewModelLocator.Debug.Add("CWindowConversation");
            Conversation = conversation;
            _parameter = parameter;
            _connectionId = connectionId;
            _windowId = conversation.ConversationId;
            scale = ViewModelLocator.Preferences.Scale.UseScale;
            WindowStyle = WindowStyle.None;
            Visibility = Visibility.Collapsed;
            Title = Conversation.Title;
            // Weak subscription, so the conversation's event does not keep this window alive; the
            // handler only reacts to Title.
            WeakEventListener<CWindowConversation, CConversation>.SubscribeToWeakPropertyChangedEvent(this, Conversation, Conversation_PropertyChanged, "PropertyChanged");
            // Position is applied before the size is set, so the overlap check below reads this
            // Left together with the scaled Width.
            CWindowParameter.SetPositionWindow(_parameter.Name, this, _parameter.Left, _parameter.Top);
            Width = CWindowConversation.DefaultWidth * ViewModelLocator.Preferences.Scale.UseScale;
            Height = CWindowConversation.DefaultHeight * ViewModelLocator.Preferences.Scale.UseScale;
            //calcul pour moitié dehors..
            if (CSettings.PlatformOS == EPlatformOS.MAC && this.Top <= 20) {
                this.Top = 20;
            }
            CWindowParameter MasterPosition = MasterView.GetPosition();
            if (MasterPosition != null && MasterPosition.AlwaysOnTop) {
                {
                    double left1 = MasterPosition.Left;
                    double right1 = MasterPosition.Left + MasterPosition.Width;
                    double left2 = this.Left;
                    double right2 = this.Left + this.Width;
                    bool needLeft = false;
                    // needRight is set when the conversation's left edge lies inside the master,
                    // its right edge lies inside the master, or it spans the master completely;
                    // for example, master 100..400 and conversation 350..650 match the first test.
                    bool needRight = false;

                    //la conv risque de sortir de l'écran à cause du masterview
                    if ((left1 < left2 && left2 <= right1) ||
                            (left1 < right2 && right2 <= right1) ||
                            (left1 > left2 && right1 < right2)) {
                        needRight = true;
                    }

                    // piste is the candidate Left. Tracing that example: piste becomes 400; if the
                    // screens found at x=400 and x=700 are the same, the window moves to 400.
                    // Otherwise it tries piste = 100 - 300 = -200, and if no screen is found there
                    // both flags are cleared and Left stays 350.
                    double piste = left2;
                    if (needRight) {
                        piste = right1;
                        var scr1 = CDisplayInfo.GetCurrentScreen(new Point(piste, 0));
                        // Screens are probed at y = 0 only, so they are told apart by x alone.
                        var scr2 = CDisplayInfo.GetCurrentScreen(new Point(piste + this.Width, 0));
                        if (scr2 == null) {
                            needLeft = true;
                        } else if (scr1 != scr2) {
                            //on pas le droit pass sur l'écran d'apres
                            needLeft = true;
                        }
                    }

                    if (needLeft) {
                        piste = left1 - this.Width;
                        var scr3 = CDisplayInfo.GetCurrentScreen(new Point(piste, 0));
                        if (scr3 == null) {
                            needLeft = false;
                            needRight = false;
                        }
                    }

                    if (needLeft | needRight) {
                        //conv doit passer avant Master
                        this.Left = piste;
                    }
                }
            }
            // ConversationControl reads its DataContext in its Loaded handler, so DataContext is
            // set before the control becomes Content.
            ConversationControl WindowContent = new ConversationControl();
            WindowContent.DataContext = Conversation;
            this.Content = WindowContent;

            Closing += new EventHandler<ClosingEventArgs>(CWindowConversation_Closing);
        }

        ~CWindowConversation() {
            ViewModelLocator.Debug.Destroy("CWindowConversation");
        }
        #endregion
        #region events
        public void Conversation_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            // The update runs later on the dispatcher, so Content may be null by then; once
            // closeWindow has cleared it, Title changes are ignored.
            Deployment.Current.Dispatcher.BeginInvoke(() => {
                try {
                    if (e.PropertyName == "Title") {
                        if (this.Content != null) {
                            this.Title = Conversation.Title;
                        }
                    }
                } catch (Exception ex) {
                    CLogger.Error(ex);
                }
            });
        }

        /// <summary>
        /// Any close without ForceClose is cancelled, so a window is only closed by setting
        /// ForceClose and then calling Close. Closed fires from finally in both cases, with a null
        /// ConversationId if Clean already ran.
        /// </summary>
        private void CWindowConversation_Closing(object sender, ClosingEventArgs e) {
            try {
                if (ForceClose) {
                    closeWindow();
                    isClosed = true;
                } else {
                    e.Cancel = true;
                }
                ForceClose = false;
            } catch (Exception ex) {
                CLogger.Error(ex);
            } finally {
                if (this.Closed != null) {
                    Closed(this, new ClosedWindowConversationEventArgs()
                    {
                        ConversationId = Conversation?.ConversationId
                    });
                }
            }
        }
        #endregion

        private void closeWindow() {
            try {
                if (CSettings.PlatformOS == EPlatformOS.WINDOWS) {
                    // The window Title is sent as WindowsName to identify the window in the
                    // broadcast message.
                    CloseVideoCall message = new CloseVideoCall() { AccountId = "1", WindowsName = Title };
                    string messageXml = CTools.XmlSerialize(message);
                    //Send event to other clients
                    CEventPlugin.Instance.SendMessage(messageXml);
                    GetMessageEventArgs args = new GetMessageEventArgs() { Message = messageXml, EventType = EEventMessageType.Message, EventSource = EEventSource.Client };
                    CEventParser.OnGetMessageEvent(this, args);
                }
                //Unregister WeakEvent
                var b = this.Content as ConversationControl;
                // Content is assumed to be the ConversationControl set in the constructor; its
                // Clean also unregisters its scale listener and cleans the conversation.
                b.DataContext = null;
                b.Clean();
                //Clear content
                b.ClearChildren();
                this.Content = null;
                // The CloseConversation message, the state reset and the clearing of the
                // connection id are skipped only when call controls are shown in the sidebar and
                // the connection state has an active call enabled.
                if (!ViewModelLocator.Preferences.General.DisplayCallControlInSidebar || Conversation.ConnectionState == null || !Conversation.ConnectionState.IsEnabledActiveCall) {
                    ConversationMessageContent message = new ConversationMessageContent() { ConversationId = Conversation.ConversationId };
                    Messenger.Default.Send<NotificationMessage<ConversationMessageContent>>(new NotificationMessage<ConversationMessageContent>(message, Conversation.ConversationId), "CloseConversation");
                    WindowState = WindowState.Normal;
                    _connectionId = null;
                }

                //pour rappel
                Conversation.OpenByUser = false;

                // Saves the position under the parameter's Name; this reads _parameter and
                // Conversation, so Clean must come after a forced close, not before.
                CWindowParameter.SavePositionWindow(_parameter.Name, this);
                CLogger.Info("Conversation " + Conversation.ConversationId + " is close");
            } catch (Exception ex) {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// After this, Conversation and Parameter return null.
        /// </summary>
        public void Clean() {
            if (_conversation != null) {
                _conversation.Cleanup();
                _conversation = null;
            }
            _parameter = null;
            CLogger.Info("Conversation is clean");
        }
    }
}
