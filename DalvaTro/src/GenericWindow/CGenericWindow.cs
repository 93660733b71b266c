/*
 * Builds and tracks top-level windows that host a FrameworkElement, keyed by a window id in the
 * shared CAllOpenedWindows registry. A caller constructs a CGenericWindow with the element and
 * title keys, sets its options, then passes it to Open, which either creates a window wrapping it
 * in a GenericWindow or reactivates the one already registered under that id. The static
 * window_Closing handler, attached to each new window, runs the OnClosing callback and, when the
 * close goes ahead, saves the position, unregisters the id and detaches the language and popup
 * listeners. The instance Close path can first ask through a popup for confirmation and whether to
 * save the chat, then closes the window, which passes through window_Closing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ZenvoTec.Enums;
using ZenvoTec.ViewModels;
using SELDAREX_Logger;
using DalvaTro.GenericScreen;
using ZenvoTec.ViewModels.Ctip;
using ZenvoTec.Utils.CustomEventArgs;
using DalvaTro.PopUp;
using ZenvoTec;
using GalaSoft.MvvmLight.Messaging;
using ZenvoTec.Utils;
using SELDAREX_Localizing;

namespace DalvaTro.GenericWindow
{
    public class CGenericWindow
    {
        private string _windowId;
        /// <summary>
        /// Position and size fields start as NaN until a caller sets them; in Open any comparison
        /// with NaN is false, so an unset minimum never replaces the default size.
        /// </summary>
        private double _defaultLeft = double.NaN;
        private double _defaultTop = double.NaN;
        private double _defaultWidth = double.NaN;
        private double _defaultHeight = double.NaN;
        private double _minWidth = double.NaN;
        private double _minHeight = double.NaN;
        
        private string _title;
        /// <summary>
        /// Extra title keys, each translated and appended after _title with a space between them.
        /// </summary>
        private string[] _titles; 

        private bool _canRescaling = true;
        private bool _canResize = true;
        private System.Windows.WindowStyle _windowStyle = System.Windows.WindowStyle.None;

        private FrameworkElement _element;

        private string _pictureTemplateName;

        private bool _canClose = true;
        private bool _canMaximize = true;
        private bool _canMinimize = true;
        private bool _canTopMost = false;
        /// <summary>
        /// Only AlwaysOnTop is read by Open to set TopMost; _canTopMost is just stored and returned
        /// by its property.
        /// </summary>
        private bool _alwaysOnTop;

        private bool _savePosition = true;

        private string _messageToClose;

        private bool _enableSaveChat = false;
        /// <summary>
        /// Set from the user's answer in either confirmation callback and exposed read-only through
        /// ResponseSaveChat.
        /// </summary>
        private bool _responseSaveChat = false;

        /// <summary>
        /// Guards close() against re-entry: it is cleared when a close attempt starts and set again
        /// only on a direct close or when the user declines the confirmation, so repeated Close
        /// calls while a popup is showing do nothing.
        /// </summary>
        private bool _canTryClose = true;

        /// <summary>
        /// Show internal window
        /// </summary>
        /// <param name="genericWindow">parameters</param>
        /// <param name="singleInstance">if singleInstance, than we check if the window with the identifier is always open</param>

        public static void Open(CGenericWindow genericWindow, bool singleInstance = true)
        {
            try
            {
                // A null Element throws here, and the exception is caught and logged below, so no
                // window opens.
                Type typeOfTheElement = genericWindow.Element.GetType();
                if (typeOfTheElement != null)
                {

                    // The registry key is WindowId when it has non-blank text, otherwise the
                    // element's type name; window_Closing derives the key the same way so that it
                    // removes the same entry.
                    string id = String.IsNullOrWhiteSpace(genericWindow.WindowId) ? typeOfTheElement.Name : genericWindow.WindowId;

                    // With singleInstance false a second window is built even though the id is
                    // already registered; it then takes the id's place in the registry.
                    if (!CAllOpenedWindows.ContainsKey(id) || !singleInstance)
                    {
                        System.Windows.Window window = new System.Windows.Window();

                        window.WindowStyle = genericWindow.WindowStyle;
                        window.Title = genericWindow.WindowTitle;

                       // The smaller of default and minimum is raised to the minimum: DefaultWidth
                       // 300 with MinWidth 400 gives 400, while DefaultWidth 500 keeps 500.
                       double defaultWidthCheckMinWidth = genericWindow.DefaultWidth < genericWindow.MinWidth ? genericWindow.MinWidth : genericWindow.DefaultWidth;
                       double defaultHeightCheckMinHeight = genericWindow.DefaultHeight < genericWindow.MinHeight ? genericWindow.MinHeight : genericWindow.DefaultHeight;

                       CWindowParameter.SetPositionWindow(id, window, genericWindow.DefaultLeft, genericWindow.DefaultTop, defaultWidthCheckMinWidth, defaultHeightCheckMinHeight, false);
                        
                        if (genericWindow.AlwaysOnTop) { window.TopMost = true; }

                        window.Content = new GenericWindow(genericWindow);
                        
                        // The handler is static and finds its CGenericWindow again through the
                        // window's GenericWindow content.
                        window.Closing += new EventHandler<ClosingEventArgs>(window_Closing);

                        // default handler for stop windows
                        if (genericWindow.OnClosing == null)
                            genericWindow.OnClosing = (sender, e) => { e.Cancel = false; };

                        window.Show();
                        
                        // The id is registered only after Show returns; with singleInstance false
                        // an existing entry is replaced by the new window.
                        if (CAllOpenedWindows.ContainsKey(id))
                            CAllOpenedWindows.Remove(id);
                        CAllOpenedWindows.Add(id, window);

                    }
                    else
                    {
                        System.Windows.Window window = CAllOpenedWindows.GetValue(id);

                        // The window is restored from a minimized or maximized state before being
                        // brought to the front.
                        window.WindowState = WindowState.Normal;
                        window.Activate();
                    }

                    // if we have donnée at new window
                    if (genericWindow.Element is IGenericWindow)
                    {
                        IGenericWindow element = genericWindow.Element as IGenericWindow;

                        if (element.Parameter != null)
                        {
                            ParametersWindowArgs dataParameters = new ParametersWindowArgs
                            {
                                WindowType = element.WindowType,
                                Parameter = element.Parameter
                            };

                            // Sent with the token "SendParameterToWindow"; only recipients
                            // registered for that token and message type receive it.
                            Messenger.Default.Send(new NotificationMessage<ParametersWindowArgs>(dataParameters, string.Empty), "SendParameterToWindow");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        public event EventHandler<ConfirmationPopupOpenedEventArgs> OnConfirmationPopupOpenedEvent;
        public event EventHandler<System.ComponentModel.ClosingEventArgs> OnCloseEvent;

        /// <summary>
        /// Runs for every window created by Open. e.Cancel is set to true before OnClosing is
        /// called, so if the callback throws, the catch logs it and the window stays open with its
        /// id still registered.
        /// </summary>
        private static void window_Closing(object sender, System.ComponentModel.ClosingEventArgs e) // window at closing
        {
            CGenericWindow cGenericWindow = null;

            try
            {
                System.Windows.Window window = sender as System.Windows.Window;
                GenericWindow genericWindow = window.Content as GenericWindow;
                // GenericWindowElement is the CGenericWindow that Open passed to the GenericWindow
                // constructor.
                cGenericWindow = genericWindow.GenericWindowElement;

                if (cGenericWindow != null)
                {
                    Type typeOfTheElement = cGenericWindow.Element.GetType();
                    if (typeOfTheElement != null)
                    {
                        string id = (string.IsNullOrWhiteSpace(cGenericWindow.WindowId)) ? typeOfTheElement.Name : cGenericWindow.WindowId;

                        if (CAllOpenedWindows.ContainsKey(id))
                        {
                            // The callback decides by setting e.Cancel back to false to allow the
                            // close; the default one installed by Open always does so.
                            e.Cancel = true;

                            if (cGenericWindow.OnClosing != null)
                            {
                                cGenericWindow.OnClosing(sender, e);

                                // The position is saved and the id removed only when OnClosing
                                // lets the window close, so a window that stays open is still
                                // found by IsOpen, Close or Show.
                                if (!e.Cancel)
                                {
                                    if (cGenericWindow.SavePosition)
                                        CWindowParameter.SavePositionWindow(id, window);

                                    CAllOpenedWindows.Remove(id);

                                    CLogger.Info("Window " + id + " is closed");

                                    // Clear runs only after a close that is allowed, after the id
                                    // has been removed.
                                    genericWindow.Clear();
                                }
                                else CLogger.Info("Close Window " + id + " is stopped");
                            }
                            else e.Cancel = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            finally
            {
                // Runs in finally so the language handler and popup listeners are detached, when
                // the close goes ahead, even if an exception was thrown above, keeping the
                // registry of LangHelper from holding this object.
                if (cGenericWindow != null && !e.Cancel)
                {
                    // Removing the instance's handler here keeps LangHelper's static event from
                    // holding a reference to the closed window.
                    LangHelper.OnChangedLanguage -= cGenericWindow.onChangedLanguage;
                    cGenericWindow.OnConfirmationPopupOpenedEvent = null;
                }
            }
        }

        public static FrameworkElement GetContent(Type typeOfElement)
        {
            return GetContent(typeOfElement.Name);
        }
        public static FrameworkElement GetContent(string windowId)
        {
            try
            {
                // A missing id or content that is not a GenericWindow ends in the catch, which
                // logs and returns null.
                GenericWindow proprieteWindow = (GenericWindow)CAllOpenedWindows.GetValue(windowId).Content;
                return proprieteWindow.MyContent;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Internal window is open
        /// </summary>
        /// <param name="typeOfElement">type of the element in fenetre</param>
        /// <returns>Return true if the window is open</returns>
        public static bool IsOpen(Type typeOfElement)
        {
            // Looks up only the type name, so a window opened with a custom WindowId is not found
            // through this overload.
            if (CAllOpenedWindows.ContainsKey(typeOfElement.Name))
                return true;
            return false;
        }

        public static bool IsOpen(string windowId)
        {
            if (CAllOpenedWindows.ContainsKey(windowId))
                return true;
            return false;
        }

        public static void Close(Type typeOfElement)
        {
            Close(typeOfElement.Name);
        }

        public static void Close(string windowId)
        {
            if (CAllOpenedWindows.ContainsKey(windowId))
            {
                // Calling Close on the window raises Closing, so window_Closing and the OnClosing
                // callback still decide whether it actually closes.
                CAllOpenedWindows.GetValue(windowId).Close();
            }
        }

        public static void Show(string windowId)
        {
            try
            {
                // A null or empty id does nothing; exceptions from the lookup are logged rather
                // than thrown.
                if (!String.IsNullOrEmpty(windowId))
                {
                    Window window = CAllOpenedWindows.GetValue(windowId);

                    if (window != null)
                        window.Activate();
                }
            }
            catch (Exception ex) { CLogger.Error(ex); }
        }

       
        public string WindowId
        {
            get { return _windowId; }
            set { _windowId = value; }
        }
        
        public string WindowTitle
        {
            // Recomputed on each read, so the application name prefix and the translated title
            // follow the current language.
            get { return COptions.Instance.ApplicationName + " - " + Title; }
        }
        public string Title
        {
            get
            {
                // Each part is translated and followed by a space, then the result is trimmed:
                // titles "A" and "B" with translations "Alpha" and "Beta" give "Alpha Beta". A
                // null _title contributes just a space, which the trim removes.
                string withTrad = getTrad(_title) + " ";

                if (_titles != null)
                {
                    foreach (string val in _titles)
                    {
                        withTrad += getTrad(val) + " ";
                    }
                }

                withTrad = withTrad.Trim();

                return withTrad;
            }
        }

        /// <summary>
        /// Left of the window
        /// </summary>
        public double DefaultLeft
        {
            get { return _defaultLeft; }
            set { _defaultLeft = value; }
        }

        /// <summary>
        /// Top of the window
        /// </summary>
        public double DefaultTop
        {
            get { return _defaultTop; }
            set { _defaultTop = value; }
        }

        /// <summary>
        /// Width of the window
        /// </summary>
        public double DefaultWidth
        {
            get { return _defaultWidth; }
            set { _defaultWidth = value; }
        }

        /// <summary>
        /// Height of the window
        /// </summary>
        public double DefaultHeight
        {
            get { return _defaultHeight; }
            set { _defaultHeight = value; }
        }

        public string PictureTemplateName
        {
            get { return _pictureTemplateName; }
            set { _pictureTemplateName = value; }
        }

        /// <summary>
        /// The user can resize the window
        /// </summary>
        public bool CanResize
        {
            get { return _canResize; }
            set { _canResize = value; }
        }

        public FrameworkElement Element
        {
            get { return _element; }
            set { _element = value; }
        }

        public bool CanClose
        {
            get { return _canClose; }
            set { _canClose = value;  }
        }

        public bool CanMaximize
        {
            get { return _canMaximize; }
            set { _canMaximize = value; }
        }

        public bool CanMinimize
        {
            get { return _canMinimize; }
            set { _canMinimize = value; }
        }

        public bool CanTopMost
        {
            get { return _canTopMost; }
            set { _canTopMost = value; }
        }

        /// <summary>
        /// Called by window_Closing with e.Cancel already true; leaving it true keeps the window
        /// open.
        /// </summary>
        public Action<object, ClosingEventArgs> OnClosing { get; set; }
        public Action OnInternalWindow { get; set; }

        public bool SavePosition
        {
            get { return _savePosition; }
            set { _savePosition = value; }
        }

        public bool AlwaysOnTop
        {
            get { return _alwaysOnTop; }
            set { _alwaysOnTop = value; }
        }

        public string MessageToClose
        {
            // Returned translated; close() shows a confirmation popup only when this value is not
            // blank.
            get { return getTrad(_messageToClose); }
            set { _messageToClose = value; }
        }

        public bool EnableSaveChat
        {
            get { return _enableSaveChat; }
            set { _enableSaveChat = value; }
        }

        public bool ResponseSaveChat
        {
            get { return _responseSaveChat; }
            // Set only by the confirmation callbacks, so callers read the user's save-chat answer
            // after the window closes.
            private set { _responseSaveChat = value; }
        }

        public double MinWidth
        {
            get { return _minWidth; }
            set { _minWidth = value; }
        }

        public double MinHeight
        {
            get { return _minHeight; }
            set { _minHeight = value; }
        }

        public bool CanRescaling
        {
            get { return _canRescaling; }
            set { _canRescaling = value; }
        }

        public WindowStyle WindowStyle
        {
            get { return _windowStyle; }
            set { _windowStyle = value; }
        }

        public CGenericWindow(FrameworkElement element, string title, params string[]titles) 
        {
            // Paired with the Destroy call in the finalizer.
            ViewModelLocator.Debug.Add("CGenericWindow");

            _title = title;
            _element = element;
            _titles = titles;

            // Subscribed for the life of the window; both close(window) and window_Closing
            // unsubscribe it.
            LangHelper.OnChangedLanguage += new EventHandler<EventArgs>(onChangedLanguage);
        }

        ~CGenericWindow()
        {
            ViewModelLocator.Debug.Destroy("CGenericWindow");
        }

        public void onChangedLanguage(object sender, EventArgs e)
        {
            try
            {
                // Window.GetWindow returns null while the element is not in a window, in which
                // case nothing is updated.
                Window window = Window.GetWindow(_element);

                if (window != null)
                    window.Title = WindowTitle;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Returns the translation of a key unless it ends with "*" or "#", in which case the key
        /// itself is returned; a null or empty value is returned unchanged.
        /// </summary>
        private string getTrad(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                string translated = LangHelper.GetString(value);
                if (!translated.EndsWith("*") && !translated.EndsWith("#"))
                    return translated;
            }
            return value;
        }

        public void Close()
        {
            // Runs close() directly on the UI thread; otherwise it reschedules itself through the
            // dispatcher, which then takes the first branch.
            if (Deployment.Current.Dispatcher.CheckAccess()) close();
            else Deployment.Current.Dispatcher.BeginInvoke(() => this.Close());
        }

        private void close()
        {
            try
            {
                if (_canTryClose)
                {
                    _canTryClose = false;
                    System.Windows.Window window = Window.GetWindow(_element);

                    if (!String.IsNullOrWhiteSpace(MessageToClose))
                    {
                        // The confirmation popup is placed in the first child of the element's
                        // visual root, and only when that child is a Grid.
                        DependencyObject element = VisualTreeHelper.GetChild(VisualTreeHelper.GetRoot(_element), 0);

                        if (element is Grid)
                        {
                            ConfirmationCaller confirm = new ConfirmationCaller(element as Grid, MessageToClose, ConfirmationCaller.EPopupAction.YesNo, new Action<object, ConfirmationEventArgs>(confirmation_OnConfirmartionEvent));

                            // When the user has chosen to save chats manually, the same popup also
                            // asks whether to save the chat.
                            if (EnableSaveChat && ViewModelLocator.Preferences.ContactsParameter.SaveChatManually)
                                confirm.ActiveQuestion(SELDAREX_Localizing.Languages.Language.AskSaveChat);
                             
                            confirm.Width = 260;
                            confirm.Show();

                            // Listeners are told the popup is open; the confirmation callbacks
                            // send the matching closed notice.
                            if (OnConfirmationPopupOpenedEvent != null)
                            {
                                ConfirmationPopupOpenedEventArgs popupOpened = new ConfirmationPopupOpenedEventArgs { IsOpen = true };

                                OnConfirmationPopupOpenedEvent(this, popupOpened);
                            }
                        }
                    }
                    else if (EnableSaveChat && ViewModelLocator.Preferences.ContactsParameter.SaveChatManually)
                    {
                        DependencyObject element = VisualTreeHelper.GetChild(VisualTreeHelper.GetRoot(_element), 0);

                        if (element is Grid)
                        {
                            ConfirmationCaller confirm = new ConfirmationCaller(element as Grid, SELDAREX_Localizing.Languages.Language.AskSaveChat, ConfirmationCaller.EPopupAction.YesNo, new Action<object, ConfirmationEventArgs>(confirmation_OnConfirmartionEvent2));

                            confirm.Width = 260;
                            confirm.Show();

                            if (OnConfirmationPopupOpenedEvent != null)
                            {
                                ConfirmationPopupOpenedEventArgs popupOpened = new ConfirmationPopupOpenedEventArgs { IsOpen = true };

                                OnConfirmationPopupOpenedEvent(this, popupOpened);
                            }
                        }
                    }
                    else
                    {
                        // Direct close with no popup, so the guard is reset at once.
                        close(window);
                        _canTryClose = true;
                    }
                }
            }
            catch (Exception ex) { CLogger.Error(ex); }
        }

        /// <summary>
        /// Closes only when the user confirms; declining resets _canTryClose so a later Close can
        /// ask again.
        /// </summary>
        public void confirmation_OnConfirmartionEvent(object sender, ConfirmationEventArgs e)
        {
            bool ok = e.IsOk;
            // Response carries the answer to the save-chat question added by ActiveQuestion.
            bool response = e.Response;
            System.Windows.Window window = Window.GetWindow(_element);

            if (OnConfirmationPopupOpenedEvent != null)
            {
                ConfirmationPopupOpenedEventArgs popupOpened = new ConfirmationPopupOpenedEventArgs { IsOpen = false };

                OnConfirmationPopupOpenedEvent(this, popupOpened);
            }

            ResponseSaveChat = response;

            if (ok)
                close(window);
            else _canTryClose = true;
        }

        public void confirmation_OnConfirmartionEvent2(object sender, ConfirmationEventArgs e)
        {
            bool ok = e.IsOk;
            System.Windows.Window window = Window.GetWindow(_element);

            if (OnConfirmationPopupOpenedEvent != null)
            {
                ConfirmationPopupOpenedEventArgs popupOpened = new ConfirmationPopupOpenedEventArgs { IsOpen = false };

                OnConfirmationPopupOpenedEvent(this, popupOpened);
            }

            // Here the yes or no answer itself is the save-chat choice, and the window closes
            // either way.
            ResponseSaveChat = ok;

            close(window);
        }

        private void close(System.Windows.Window window)
        {
            try
            {
                // A new delegate for the same instance method removes the handler added in the
                // constructor.
                LangHelper.OnChangedLanguage -= new EventHandler<EventArgs>(onChangedLanguage);

                if (window != null)
                {
                    window.WindowState = WindowState.Normal;
                    // Raises Closing, so window_Closing still runs OnClosing and may cancel.
                    window.Close();
                    // OnCloseEvent is raised after Close returns, whether or not OnClosing
                    // cancelled the close.
                    if (OnCloseEvent != null)
                        OnCloseEvent(this, new System.ComponentModel.ClosingEventArgs(false));
                }
            }
            catch (Exception ex) { CLogger.Error(ex); }
        }
    }
}
