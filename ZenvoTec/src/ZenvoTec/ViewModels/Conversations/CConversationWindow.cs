/*
 * Holds the display state of a conversation window: which side buttons are visible and which panel
 * is active. The video, document and call-log panels are mutually exclusive, so switching one on
 * switches the other two off through their setters. The video setter also switches the webcam
 * display through the caller. Every setter notifies through RaiseProperty, which hands the name to
 * a new thread; that thread posts the change, together with AuthorizeResize, to the UI dispatcher,
 * so notifications arrive asynchronously.
 */
using System.Windows;
using GalaSoft.MvvmLight;

namespace ZenvoTec.ViewModels.Conversations
{
        public class CConversationWindow : ViewModelBase
        {
            #region IsOpen

            private bool _isOpen;
            public bool IsOpen
            {
                get { return _isOpen; }
                set { _isOpen = value; RaiseProperty("IsOpen"); }
            }

            #endregion

            #region IsVisibleChatButton

            private bool _isVisibleChatButton;
            public bool IsVisibleChatButton
            {
                get { return _isVisibleChatButton; }
                set { _isVisibleChatButton = value; RaiseProperty("IsVisibleChatButton"); }
            }

            #endregion

            #region IsVisibleVideoButton

            private bool _isVisibleVideoButton;
            public bool IsVisibleVideoButton
            {
                get 
                {
                    // Stays false while the preferences report no webcam or the user's own contact
                    // lacks video, whatever value was last set; the stored value applies only when
                    // both conditions hold.
                    if (!ViewModelLocator.Preferences.AVParameter.HaveWebCam || ! ViewModelLocator.MyContact.Video)
                        return false;

                    return _isVisibleVideoButton; 
                }
                set { _isVisibleVideoButton = value; RaiseProperty("IsVisibleVideoButton"); }
            }
            #endregion

            #region IsVisibleDocumentButton
            /// <summary>
            /// This button starts visible, while the other buttons start hidden.
            /// </summary>
            private bool _isVisibleDocumentButton=true;
            public bool IsVisibleDocumentButton
            {
                get { return _isVisibleDocumentButton; }
                set { _isVisibleDocumentButton = value; RaiseProperty("IsVisibleDocumentButton"); }
            }
            #endregion

            #region IsActivatedChat
            private bool _isActivatedChat;
            public bool IsActivatedChat
            {
                get { return _isActivatedChat; }
                set 
                { 
                    _isActivatedChat = value;
                    
                    // Activating chat hides the chat button by writing its field directly, so only
                    // IsActivatedChat is announced; turning chat off does not show the button
                    // again.
                    if (_isActivatedChat)
                        _isVisibleChatButton = false;
                    RaiseProperty("IsActivatedChat"); 
                }
            }
            #endregion

            #region IsActivatedVideo
            private bool _isActivatedVideo;
            public bool IsActivatedVideo
            { 
                get { return _isActivatedVideo; }
                set 
                { 
                    // Turning video off (true to false) shows the webcam in windows again, and
                    // turning it on hides it there. Example: with video on, setting
                    // IsActivatedDocument to true sets IsActivatedVideo to false, which calls
                    // DisplayWebCamInWindows(true).
                    if(_isActivatedVideo && !value)
                        ViewModelLocator.Instance.Caller.DisplayWebCamInWindows(true);

                    _isActivatedVideo = value;

                    if (value)
                    {
                        // The other panels are only ever reset to false, which never switches
                        // video back on, so these setters do not call each other in a loop.
                        IsActivatedDocument = false;
                        IsActivatedCallLog = false;
                        ViewModelLocator.Instance.Caller.DisplayWebCamInWindows(false);
                    }
                    RaiseProperty("IsActivatedVideo"); 
                }
            }
            #endregion

            #region IsActivatedDocument
            private bool _isActivatedDocument;
            public bool IsActivatedDocument
            {
                get { return _isActivatedDocument; }
                set 
                {
                    _isActivatedDocument = value;

                    if (value)
                    {
                        IsActivatedVideo = false;
                        IsActivatedCallLog = false;
                    }

                    RaiseProperty("IsActivatedDocument");
                }
            }
            #endregion

            #region AuthorizeResize
            /// <summary>
            /// True while any of the four panels is active; it has no setter and is announced
            /// alongside every property change in onRaiseProperty.
            /// </summary>
            public bool AuthorizeResize
            {
                get 
                {
                    if (_isActivatedChat || _isActivatedDocument || _isActivatedCallLog || _isActivatedVideo)
                        return true;

                    return false; 
                }
            }
            #endregion

            #region IsVisibleCallLogButton
            private bool _isVisibleCallLogButton;
            public bool IsVisibleCallLogButton
            {
                get { return _isVisibleCallLogButton; }
                set { _isVisibleCallLogButton = value; RaiseProperty("IsVisibleCallLogButton"); }
            }
            #endregion

            #region IsActivatedCallLog
            private bool _isActivatedCallLog;
            public bool IsActivatedCallLog
            {
                get { return _isActivatedCallLog; }
                set
                {
                    _isActivatedCallLog = value;

                    if (value)
                    {
                        IsActivatedVideo = false;
                        IsActivatedDocument = false;
                    }
                    RaiseProperty("IsActivatedCallLog");
                }
            }
            #endregion

            #region Methods

            private void RaiseProperty(string property)
            {
                // Each call starts its own thread, so notifications for several properties set in
                // a row may be posted to the dispatcher in any order.
                System.Threading.Thread _work = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(onRaiseProperty));
                _work.Start(property);
            }

            private void onRaiseProperty(object property)
            {
                // When started from RaiseProperty this runs on a worker thread, so it takes the
                // else branch and re-posts itself through BeginInvoke.
                if (Deployment.Current.Dispatcher.CheckAccess())
                {
                    RaisePropertyChanged(property.ToString());
                    RaisePropertyChanged("AuthorizeResize");
                }
                else
                {
                    Deployment.Current.Dispatcher.BeginInvoke(() => { onRaiseProperty(property); });
                }
            }
            #endregion

            #region Update
            /// <summary>
            /// Re-announces IsActivatedVideo and AuthorizeResize without changing any field.
            /// </summary>
            public void Update()
            {                
                RaiseProperty("IsActivatedVideo");
            }
            #endregion
        }
}
