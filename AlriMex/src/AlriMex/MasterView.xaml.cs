using System;
using System.Collections.Generic;
using Catel;
using GalaSoft.MvvmLight.Messaging;
using System.IO;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Resources;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using System.Windows.Threading;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Net.NetworkInformation;
using System.Threading;
using SELDAREX_Database;
using SELDAREX_Localizing;
using SELDAREX_Logger;
using SELDAREX_Localizing.Languages;
using ZenvoTec;
using ZenvoTec.Utils;
using ZenvoTec.EventManager;
using DalvaTro.HotKey;
using DalvaTro.PopUp;
using ZenvoTec.Models;
using SELDAREX_Datas;
using ZenvoTec.Utils.CustomEventArgs;
using AlriMex.Alerter;
using DalvaTro.Global;
using System.Diagnostics.CodeAnalysis;
using ZenvoTec.Utils.Messengers;
using Microsoft.Win32.SafeHandles;
using SELDAREX_Constants;

namespace AlriMex
{
    public partial class MasterView : UserControl
    {

        #region Static Members
        public const string name = "Caller";
        private bool _isPlayCallQueueSoundAlert = false;
        private static Window window = null;

        static MasterView()
        {
            RalmeVik.General.SidebarGeneral.MonitorDisplay.OnPositionChangedEvent += MonitorDisplay_OnPositionChangedEvent;
        }

        static void MonitorDisplay_OnPositionChangedEvent(object sender, EventArgs e)
        {
            setWindowDimension(true);
        }

        public static void Open()
        {
            if (window == null)
            {
                MasterView masterView = new MasterView();

                window = new Window();
                window.WindowStyle = WindowStyle.None;
                window.Title = ZenvoTec.Utils.COptions.Instance.ApplicationName;
                window.Content = masterView;
                window.Hide();
                window.Closing += window_Closing;
            }
            (window.Content as MasterView).timerToNoWindowMove.Start();
            if (!isLoaded)
            {
                window.WindowState = WindowState.Minimized;
            }
            else
            {
                var position = CWindowParameter.GetPositionWindow(name, double.NaN, double.NaN, double.NaN, double.NaN);

                window.TopMost = position.AlwaysOnTop;
                window.Show();
                window.Activate();
                window.WindowState = WindowState.Normal;
            }
        }


        static bool isLoaded = false;

        static void window_Closing(object sender, System.ComponentModel.ClosingEventArgs e)
        {
            CWindowParameter.SavePositionWindow(name, window); 
            Messenger.Default.Send<NotificationMessageAction<Boolean>>(new NotificationMessageAction<Boolean>(Application.Current.MainWindow, "CanCloseCaller", (result) =>
            {
                if (result)
                {
                    MasterView.window = null;
                    Application.Current.MainWindow.Close();
                }
            })
            );
            if (CSettings.PlatformOS == SELDAREX_Datas.EPlatformOS.Windows)
            {
                SideBarManager.UnregisterBar();
            }
        }

        public static void Close()
        {
            if (window != null)
            {
                window.Close();
            }
        }

        public static void Hide()
        {
            lock (ViewModelLocator.Locker)
            {
                if (ViewModelLocator.Preferences.Display.Sidebar.IsHideSidebar && ViewModelLocator.CountOpenedPopup == 0 && window != null)
                {
                    setWindowDimension(true);
                    
                    (window.Content as MasterView).timerToHide.Stop();
                    (window.Content as MasterView).timerToNoWindowMove.Stop();
                    window.Hide();
                    HideCaller.Open();
                }
            }
        }

        private static object _lockerOfficeIntegration = new object();
        private static bool _isOfficeIntegration = false;
        private static AutoResetEvent _resetEventOfficeIntegration = new AutoResetEvent(false);

        private static void setWindowDimension(bool enableOfficeIntegration = true)
        {
            try
            {
                if (ViewModelLocator.Preferences.Display.Sidebar.IsHideSidebar)
                {
                    var position = CWindowParameter.GetPositionWindow(name, double.NaN, double.NaN, double.NaN, double.NaN);   
                    window.Top = 0;
                    window.Width = (position == null || double.IsNaN(position.Width)) ? 250 : position.Width;
                    int displayNumber = COptions.Instance.CallerPosition;
                    int screenNumber = displayNumber / 2;
                    if (CSettings.DisplayInfos.Count - 1 >= screenNumber)
                    {
                        CDisplayInfo display = CSettings.DisplayInfos[screenNumber];
                        window.Top = CSettings.DisplayInfos[screenNumber].WorkArea.Top;
                        window.Height = CSettings.DisplayInfos[screenNumber].WorkArea.Bottom - window.Top;
                        if (displayNumber % 2 == 0)
                        {
                            window.Left = display.MonitorArea.Left;
                        }
                        else
                        {
                            window.Left = display.MonitorArea.Right - window.Width;
                        }
                    }
                    else
                    {
                        window.Left = 0;
                        window.Height = CSettings.DisplayInfos[0].WorkArea.Bottom;
                        COptions.Instance.CallerPosition = 0;
                        COptions.Instance.Save();
                    }
                    window.TopMost = true;
                }
                else
                {
                    if (CSettings.DisplayInfos != null)
                    {
                        CWindowParameter.SetPositionWindow(name, window, 0, 0, 250, CSettings.DisplayInfos[0].WorkArea.Bottom, false);
                    }
                    if (enableOfficeIntegration && CSettings.PlatformOS == SELDAREX_Datas.EPlatformOS.Windows)
                    {
                        setOfficeIntegration();
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private static void setOfficeIntegration()
        {
            Task.Factory.StartNew(() =>
            {
                lock (_lockerOfficeIntegration)
                {
                    if (ViewModelLocator.Preferences.Display.Sidebar.IsOfficeIntegration)
                    {
                        if (_isOfficeIntegration && CSettings.PlatformOS == SELDAREX_Datas.EPlatformOS.Windows)
                        {
                            SideBarManager.UnregisterBar();
                            Thread.Sleep(350);
                        }
                        int position = COptions.Instance.CallerPosition % 2;
                        int monitorNumber = COptions.Instance.CallerPosition / 2;
                        if (CSettings.PlatformOS == SELDAREX_Datas.EPlatformOS.Windows)
                        {
                            _resetEventOfficeIntegration.Reset();
                            Deployment.Current.Dispatcher.BeginInvoke(() =>
                                {
                                    try
                                    {
                                        SideBarManager.RegisterBar(window, monitorNumber, position, window.Width);
                                    }
                                    catch (Exception ex)
                                    {
                                        CLogger.Error(ex);
                                    }
                                    finally
                                    {
                                        _resetEventOfficeIntegration.Set();
                                    }
                                });
                            _resetEventOfficeIntegration.WaitOne();
                            _isOfficeIntegration = true;
                        }
                        Thread.Sleep(350);
                        if (Deployment.Current.Dispatcher.CheckAccess())
                        {
                            CWindowParameter.SavePositionWindow(name, window);
                        }
                        else
                        {
                            Deployment.Current.Dispatcher.BeginInvoke(() =>
                                {
                                    CWindowParameter.SavePositionWindow(name, window);
                                });
                        }

                        return;
                    }
                    if (_isOfficeIntegration && CSettings.PlatformOS == SELDAREX_Datas.EPlatformOS.Windows)
                    {
                        SideBarManager.UnregisterBar();
                    }
                    _isOfficeIntegration = false;
                }

            });
        }

        private static void updateOfficeIntegration()
        {
            Task.Factory.StartNew(() =>
            {
                lock (_lockerOfficeIntegration)
                {
                    if (ViewModelLocator.Preferences.Display.Sidebar.IsOfficeIntegration && CSettings.PlatformOS == SELDAREX_Datas.EPlatformOS.Windows)
                    {
                        _resetEventOfficeIntegration.Reset();
                        Deployment.Current.Dispatcher.BeginInvoke(() =>
                        {
                            try
                            {
                                SideBarManager.UpdateBar(window.Width);
                            }
                            catch (Exception ex)
                            {
                                CLogger.Error(ex);
                            }
                            finally
                            {
                                _resetEventOfficeIntegration.Set();
                            }
                        });
                        _resetEventOfficeIntegration.WaitOne();
                        Thread.Sleep(500);
                        if (Deployment.Current.Dispatcher.CheckAccess())
                        {
                            CWindowParameter.SavePositionWindow(name, window);
                        }
                        else
                        {
                            Deployment.Current.Dispatcher.BeginInvoke(() =>
                                {
                                    CWindowParameter.SavePositionWindow(name, window);
                                });
                        }
                    }
                }
            });

        }

        public static CWindowParameter GetPosition()
        {
            CWindowParameter position = null;
            if (window != null)
            {
                position = new CWindowParameter();
                position.Width = window.Width;
                position.Height = window.Height;
                position.Top = window.Top;
                position.Left = window.Left;
                position.Maximized = (window.WindowState == WindowState.Maximized);
                position.Name = name;
                position.AlwaysOnTop = window.TopMost;
            }
            return position;
        }

        #endregion

        #region Members
        private DispatcherTimer timerToHide = null;
        private DispatcherTimer timerToNoWindowMove = null;
        private DispatcherTimer timerDragDropIsOver;
        private Grid mydropGrid = null;
        private PositionCursor currentPosition = PositionCursor.None;

        private DispatcherTimer _mySoundLoopTimer;

        private bool _isPlayingLoop = false;

        private WindowState _state;
        #endregion

        #region Constructor
        public MasterView()
        {
            try
            {
                this.InitializeComponent();

                WeakEventListener<MasterView, ZenvoTec.ViewModels.Preferences.CSidebarParameter>.SubscribeToWeakPropertyChangedEvent(this, ViewModelLocator.Preferences.Display.Sidebar, Sidebar_PropertyChanged, "PropertyChanged");
                WeakEventListener<MasterView, LangHelper, EventArgs>.SubscribeToWeakGenericEvent(this, (LangHelper)null, "OnChangedLanguage", onChangedLanguage);
                WeakEventListener<MasterView, CEventParser, EventArgs>.SubscribeToWeakGenericEvent(this, (CEventParser)null, "OnInvalidPasswordEvent", onInvalidPasswordEvent);
                LangHelper.ChangeCulture(ZenvoTec.Utils.COptions.Instance.Culture, "");

                this.addDragDropControl();

                this.Loaded += MasterView_Loaded;
                this.LayoutUpdated += MasterView_LayoutUpdated;

                this.MouseMove += MasterView_MouseMove;
                this.MouseLeave += MasterView_MouseLeave;
                this.MouseLeftButtonDown += MasterView_MouseLeftButtonDown;
                this.MouseLeftButtonUp += MasterView_MouseLeftButtonUp;

                this.DragEnter += MasterView_DragEnter;
                this.MouseRightButtonDown += (sender, e) => { e.Handled = true; };

                timerToHide = new DispatcherTimer();
                timerToHide.Interval = new TimeSpan(0, 0, 0, 1, 500);
                timerToHide.Tick += timer_Tick;

                timerToNoWindowMove = new DispatcherTimer();
                timerToNoWindowMove.Interval = new TimeSpan(0, 0, 4);
                timerToNoWindowMove.Tick += timer_Tick;

                timerDragDropIsOver = new DispatcherTimer();
                timerDragDropIsOver.Interval = new TimeSpan(0, 0, 0, 0, 300);
                timerDragDropIsOver.Tick += myIsOverTimer_Tick;

                CNotificationWindowManager.Init();
                Conversations.CConversationManager.Init();
                Components.CallsQueues.MainWindowQueues.Init();
                Conferences.ConferencesManager.Init();
                ApplicationSharing.ApplicationSharingViewer.Init();

                Messenger.Default.Register<NotificationMessage>(this, "ScaleChanged", onScaleChanged);
                Messenger.Default.Register<NotificationMessageMedia>(this, "Media_PlayMediaElement", onPlayMediaElement);
                Messenger.Default.Register<NotificationMessage>(this, "Media_StopMediaElement", onStopMediaElement);


                Messenger.Default.Register<NotificationMessage>(this, "WebServiceAlive", (e) => CloseErrorScreen());
                Messenger.Default.Register<NotificationMessage>(this, "WebServiceError", OpenErrorScreen);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
          

        }

        void mediaAlert_MediaEnded(object sender, RoutedEventArgs e)
        {
            CLogger.Debug("End of sound playback");
            if (_isPlayingLoop)
            {
                CLogger.Debug("Play the sound in loop - Wait 3s");
                _mySoundLoopTimer.Start();
            }

        }
        /// <summary>
        /// Event linked to timer, used by playLoop()
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onTick(object sender, EventArgs e)
        {
            try
            {
                if (_isPlayingLoop)
                {
                    CLogger.Debug("Play the sound in loop - Wait 3s");
                    mediaAlert.Position = new TimeSpan(0);
                    CLogger.Debug("set the sound position to 0");
                    playAlert(); //restart media player
                }
            }
            finally
            {
                //Stop Timer
                CLogger.Debug("Stop Timer");
                _mySoundLoopTimer.Stop();
            }

        }

        void onPlayMediaElement(NotificationMessageMedia notif)
        {
            try
            {
                if (notif != null)
                {
                    if (notif.PlayLoop)
                    {
                        playLoop(notif.URI);
                    }
                    else if (notif.Type == EPlayMediaType.Alert)
                    {
                        playAlert(notif.URI);
                    }
                    else
                    {
                        playSound(notif.URI);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            
        }

        void onStopMediaElement(NotificationMessage obj)
        {
            CLogger.Debug("Reset Loop and Stop Alert Sound");
            _isPlayingLoop = false;
            Dispatcher.BeginInvoke(() => { mediaAlert.Stop(); });
        }


        /// <summary>
        /// play the source send in parameters
        /// if parameter == null --> play the current source
        /// </summary>
        /// <param name="source"></param>
        private void playAlert(Uri source = null)
        {
            if (Dispatcher.CheckAccess())
            {
                CLogger.Debug(string.Format("Play Alert {0}", source));
                if (source != null)
                {
                    mediaAlert.Source = source;
                }
                mediaAlert.Play();
            }
            else
            {
                Dispatcher.BeginInvoke(() => playAlert(source));
            }
        }
        
        /// <summary>
        /// play the source send in parameters
        /// if parameter == null --> play the current source
        /// </summary>
        /// <param name="source"></param>
        private void playSound(Uri source = null)
        {
            if (Dispatcher.CheckAccess())
            {
                CLogger.Debug(string.Format("Play Sound {0}", source));
                if (source != null)
                {
                    mediaSound.Source = source;
                }
                mediaSound.Play();
            }
            else
            {
                Dispatcher.BeginInvoke(() => playSound(source));
            }
        }

        /// <summary>
        /// Play the source in a loop
        /// </summary>
        /// <param name="source"></param>
        private void playLoop(Uri source)
        {
            Dispatcher.BeginInvoke(() =>
            {
                CLogger.Debug(string.Format("Play Alert in loop {0}", source));
                if (_mySoundLoopTimer == null)
                {
                    CLogger.Debug("Init Timer for loop");
                    _mySoundLoopTimer = new DispatcherTimer();
                    _mySoundLoopTimer.Tick += onTick;
                    _mySoundLoopTimer.Interval = new TimeSpan(0, 0, 3); // 3 secondes 
                }

                _isPlayingLoop = true;
               
                playAlert(source); //start playback

            });
        }
        #endregion

        #region Events
        public void Sidebar_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsHideSidebar")
            {
                HideCaller.Close();
            }
            if (e.PropertyName == "IsOfficeIntegration" && CSettings.PlatformOS == SELDAREX_Datas.EPlatformOS.Windows)
            {
                setOfficeIntegration();
            }
        }
        #endregion

        private double _minWidth = 180;
        private void MasterView_Loaded(object sender, RoutedEventArgs e)
        {
            onScaleChanged(null);
            window.Show();
            window.WindowState = WindowState.Normal;
            setWindowDimension(false);
            isLoaded = true;
            HotKeysController.Init();
        }

        private void MasterView_LayoutUpdated(object sender, EventArgs e)
        {
            try
            {
                if (window != null)
                {
                    if (window.WindowState == WindowState.Maximized)
                    {
                        window.WindowState = WindowState.Normal;
                    }
                    if (window.WindowState != _state && _state == WindowState.Minimized && CSettings.PlatformOS == SELDAREX_Datas.EPlatformOS.Windows)
                    {
                        setOfficeIntegration();
                        _state = WindowState.Normal;
                    }
                    else if (window.WindowState != _state && _state == WindowState.Normal && CSettings.PlatformOS == SELDAREX_Datas.EPlatformOS.Windows)
                    {
                        SideBarManager.UnregisterBar();
                        _state = WindowState.Minimized;
                    }
                }
            }
            catch (Exception r)
            {
                CLogger.Error(r);
            }
        }

        public void onChangedLanguage(object sender, EventArgs e)
        {
            LayoutRoot.Children.Remove(mydropGrid);
            addDragDropControl();
        }

        private void MasterView_DragEnter(object sender, DragEventArgs e)
        {
            if (mydropGrid.Visibility == Visibility.Collapsed)
            {
                if (CSettings.PlatformOS == SELDAREX_Datas.EPlatformOS.Windows)
                {
                    mydropGrid.Visibility = Visibility.Visible;
                }
                timerDragDropIsOver.Start();
            }
        }

        private void myIsOverTimer_Tick(object sender, EventArgs e)
        {
            if (Application.Current.HasElevatedPermissions && Application.Current.IsRunningOutOfBrowser && CSettings.PlatformOS == SELDAREX_Datas.EPlatformOS.Windows && !WinHelpers.HookManager.IsMouseOverCaller(window.Title))
            {
                timerDragDropIsOver.Stop();
                mydropGrid.Visibility = Visibility.Collapsed;
            }
        }

        private void addDragDropControl()
        {
            WebBrowser _webBrowser = new WebBrowser();
            _webBrowser.Margin = new Thickness(10, 100, 10, 100);
            _webBrowser.Height = 355;
            _webBrowser.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            _webBrowser.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;

            _webBrowser.Loaded += _webBrowser_Loaded;
            _webBrowser.ScriptNotify += _webBrowser_ScriptNotify;
            ScrollViewer.SetHorizontalScrollBarVisibility(_webBrowser, ScrollBarVisibility.Disabled);
            ScrollViewer.SetVerticalScrollBarVisibility(_webBrowser, ScrollBarVisibility.Disabled);

            mydropGrid = new Grid();
            mydropGrid.Visibility = Visibility.Collapsed;
            mydropGrid.Background = new SolidColorBrush(Colors.Gray);
            mydropGrid.Opacity = 0.6;
            mydropGrid.Children.Add(_webBrowser);
            Grid.SetRowSpan(mydropGrid, 6);
            LayoutRoot.Children.Add(mydropGrid);
        }

        private void _webBrowser_Loaded(object sender, RoutedEventArgs e)
        {
            CLogger.Info("webBrowser_Loaded");
            StreamResourceInfo streamResourceInfo = Application.GetResourceStream(new Uri("DropZone.html", UriKind.Relative));
            BinaryReader binaryReader = new BinaryReader(streamResourceInfo.Stream);
            byte[] buffer = binaryReader.ReadBytes((int)streamResourceInfo.Stream.Length);
            binaryReader.Close();

            string htmlText = System.Text.Encoding.UTF8.GetString(buffer, 0, buffer.Length);
            htmlText = htmlText.Replace("[TextDragAndDrop]", LangHelper.GetString("DragAndDropCallOrSearh"));

            (sender as WebBrowser).NavigateToString(htmlText);
        }

        private void _webBrowser_ScriptNotify(object sender, NotifyEventArgs e)
        {
            timerDragDropIsOver.Stop();
            mydropGrid.Visibility = Visibility.Collapsed;
            string phoneNumber = e.Value.Trim();
            // verify that the phone number is correct
            if (!String.IsNullOrWhiteSpace(phoneNumber))
            {
                String regularExpression = "[0-9\\+\\*\\#\\(\\)\\[\\]\\.\\- ]";
                MatchCollection matches = Regex.Matches(phoneNumber, regularExpression);
                if (matches.Count >= 2 && Regex.Matches(phoneNumber, "[0-9]").Count >= 2)
                {
                    string number = string.Empty;
                    foreach (Match item in matches)
                    {
                        number += item.Value;
                    }
                    (LayoutRoot.DataContext as ViewModelLocator).Datas.CTI.Command_MakeCallByDefaultDevice.Execute(number);
                }
                else
                {
                    (LayoutRoot.DataContext as ViewModelLocator).Caller.Search.ValueToSearch = phoneNumber;
                }
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            MasterView.Hide();
        }

        private void MasterView_MouseLeave(object sender, MouseEventArgs e)
        {
            timerToHide.Start();
        }

        private void MasterView_MouseMove(object sender, MouseEventArgs e)
        {
            timerToHide.Stop();
            timerToNoWindowMove.Stop();
            Point position = e.GetPosition(this);

            if (this.ActualWidth - position.X <= 16 && this.ActualHeight - position.Y <= 16)
            {
                this.changeCursor(PositionCursor.BottomRight);
            }
            else if (position.X <= 3 && position.Y <= 3 && window.Top >= 1)
            {
                this.changeCursor(PositionCursor.TopLeft);
            }
            else if (this.ActualWidth - position.X <= 3 && position.Y <= 3 && window.Top >= 1)
            {
                this.changeCursor(PositionCursor.TopRight);
            }
            else if (position.X <= 3 && this.ActualHeight - position.Y <= 3)
            {
                this.changeCursor(PositionCursor.BottomLeft);
            }
            else if (position.X <= 3)
            {
                this.changeCursor(PositionCursor.Left);
            }
            else if (position.Y <= 3 && window.Top >= 1)
            {
                this.changeCursor(PositionCursor.Top);
            }
            else if (this.ActualWidth - position.X <= 3)
            {
                this.changeCursor(PositionCursor.Right);
            }
            else if (this.ActualHeight - position.Y <= 3)
            {
                this.changeCursor(PositionCursor.Bottom);
            }
            else
            {
                this.changeCursor(PositionCursor.None);
            }
        }

        enum PositionCursor { None, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, BottomLeft };

        private void changeCursor(PositionCursor position)
        {
            int side = COptions.Instance.CallerPosition % 2;
            currentPosition = position;
            switch (currentPosition)
            {
                case PositionCursor.Left:
                    if (ViewModelLocator.Preferences.Display.Sidebar.IsOfficeIntegration)
                    {
                        if (side == 1)
                        {
                            this.Cursor = Cursors.SizeWE;
                        }
                    }
                    else
                        if (!ViewModelLocator.Preferences.Display.Sidebar.IsHideSidebar)
                    {
                        this.Cursor = Cursors.SizeWE;
                    }
                    break;
                case PositionCursor.Right:
                    if (ViewModelLocator.Preferences.Display.Sidebar.IsOfficeIntegration)
                    {
                        if (side == 0)
                        {
                            this.Cursor = Cursors.SizeWE;
                        }
                    }
                    else
                        if (!ViewModelLocator.Preferences.Display.Sidebar.IsHideSidebar)
                    {
                        this.Cursor = Cursors.SizeWE;
                    }
                    break;
                case PositionCursor.Top:
                case PositionCursor.Bottom:
                    if (ViewModelLocator.Preferences.Display.Sidebar.IsFreeDisplay)
                    {
                        this.Cursor = Cursors.SizeNS;
                    }
                    break;
                case PositionCursor.TopLeft:
                case PositionCursor.BottomRight:
                    if (ViewModelLocator.Preferences.Display.Sidebar.IsFreeDisplay)
                    {
                        this.Cursor = Cursors.SizeNWSE;
                    }
                    break;
                case PositionCursor.TopRight:
                case PositionCursor.BottomLeft:
                    if (ViewModelLocator.Preferences.Display.Sidebar.IsFreeDisplay)
                    {
                        this.Cursor = Cursors.SizeNESW;
                    }
                    break;
                default:
                    this.Cursor = null;
                    break;
            }
        }

        private void MasterView_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (currentPosition == PositionCursor.None)
                return;

            int side = COptions.Instance.CallerPosition % 2;
            bool startResize = false;
            WindowResizeEdge edge = WindowResizeEdge.Left;
            switch (currentPosition)
            {
                case PositionCursor.Left:
                    if (ViewModelLocator.Preferences.Display.Sidebar.IsOfficeIntegration)
                    {
                        if (side == 1)
                        {
                            edge = WindowResizeEdge.Left;
                            startResize = true;
                        }
                    }
                    else
                        if (!ViewModelLocator.Preferences.Display.Sidebar.IsHideSidebar)
                    {
                        edge = WindowResizeEdge.Left;
                        startResize = true;
                    }
                    break;
                case PositionCursor.Right:
                    if (ViewModelLocator.Preferences.Display.Sidebar.IsOfficeIntegration)
                    {
                        if (side == 0)
                        {
                            edge = WindowResizeEdge.Right;
                            startResize = true;
                        }
                    }
                    else
                        if (!ViewModelLocator.Preferences.Display.Sidebar.IsHideSidebar)
                    {
                        edge = WindowResizeEdge.Right;
                        startResize = true;
                    }
                    break;
                case PositionCursor.Top:
                    if (ViewModelLocator.Preferences.Display.Sidebar.IsFreeDisplay)
                    {
                        edge = WindowResizeEdge.Top;
                        startResize = true;
                    }
                    break;
                case PositionCursor.Bottom:
                    if (ViewModelLocator.Preferences.Display.Sidebar.IsFreeDisplay)
                    {
                        edge = WindowResizeEdge.Bottom;
                        startResize = true;
                    }
                    break;
                case PositionCursor.TopLeft:
                    if (ViewModelLocator.Preferences.Display.Sidebar.IsFreeDisplay)
                    {
                        edge = WindowResizeEdge.TopLeft;
                        startResize = true;
                    }
                    break;
                case PositionCursor.BottomRight:
                    if (ViewModelLocator.Preferences.Display.Sidebar.IsFreeDisplay)
                    {
                        edge = WindowResizeEdge.BottomRight;
                        startResize = true;
                    }
                    break;
                case PositionCursor.TopRight:
                    if (ViewModelLocator.Preferences.Display.Sidebar.IsFreeDisplay)
                    {
                        edge = WindowResizeEdge.TopRight;
                        startResize = true;
                    }
                    break;
                case PositionCursor.BottomLeft:
                    if (ViewModelLocator.Preferences.Display.Sidebar.IsFreeDisplay)
                    {
                        edge = WindowResizeEdge.BottomLeft;
                        startResize = true;
                    }
                    break;
            }
            if (startResize)
            {
                if (CSettings.PlatformOS == SELDAREX_Datas.EPlatformOS.Windows)
                {
                    SideBarManager.UnregisterBar();
                }
                Window.GetWindow(this).Activate();
                window.DragResize(edge);
                this.resizeWindow();
            }


        }

        private void MasterView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (CSettings.PlatformOS == SELDAREX_Datas.EPlatformOS.Mac)
            {
                resizeWindow();
            }
        }


        private void resizeWindow()
        {
            try
            {
                Window myWindow = Window.GetWindow(this);
                _minWidth = Math.Ceiling(180 * ViewModelLocator.Preferences.Scale.UseScale);

                if (myWindow.Width < _minWidth)
                {
                    myWindow.Width = _minWidth;
                    var rect = CWindowParameter.GetPosition(myWindow.Left, myWindow.Top, myWindow.Width, myWindow.Height);
                    myWindow.Left = rect.Left;
                }
                if (CSettings.PlatformOS == SELDAREX_Datas.EPlatformOS.Windows)
                {
                    setOfficeIntegration();
                }
                var newSize = new Point(myWindow.Width, myWindow.Height);
                Messenger.Default.Send<NotificationMessage>(new NotificationMessage(newSize, null), "ResizeEnd");
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

        }

        private void onScaleChanged(NotificationMessage message)
        {
            scaleTransform.ScaleX = ViewModelLocator.Preferences.Scale.UseScale;
            scaleTransform.ScaleY = ViewModelLocator.Preferences.Scale.UseScale;
            layoutTransformer.ApplyLayoutTransform();
            
            if (message != null)
            {
                resizeWindow();
            }
        }

        private ConfirmationCaller errorScreen;

        public void OpenErrorScreen(NotificationMessage notification)
        {
            if (Deployment.Current.Dispatcher.CheckAccess())
                openErrorScreen(notification.Notification);
            else
                Deployment.Current.Dispatcher.BeginInvoke(() => { openErrorScreen(notification.Notification); });
        }

        private void openErrorScreen(string message)
        {
            if (errorScreen == null || !errorScreen.IsOpen)
            {
                if (string.IsNullOrWhiteSpace(message))
                {
                    message = String.Format("{0}\r\n\r\n{1}", SELDAREX_Localizing.Languages.Language.ConnectionLost, SELDAREX_Localizing.Languages.Language.WaitOrClickClose);
                }
                errorScreen = new ConfirmationCaller(
#if SILVERLIGHT
                    LayoutRoot,
#endif
 message, ConfirmationCaller.EPopupAction.CloseApplication,errorScreen_OnConfirmartionEvent);
                errorScreen.Show();
            }
        }

        public void errorScreen_OnConfirmartionEvent(object sender, ConfirmationEventArgs e)
        {
            Application.Current.MainWindow.Close();
        }

        public void CloseErrorScreen()
        {
            if (Deployment.Current.Dispatcher.CheckAccess())
                closeErrorScreen();
            else
                Deployment.Current.Dispatcher.BeginInvoke(() => { closeErrorScreen(); });
        }

        private void closeErrorScreen()
        {
            if (errorScreen != null)
            {
                errorScreen.Close();
            }
            errorScreen = null;
        }

        public void onInvalidPasswordEvent(object sender, EventArgs e)
        {
            try
            {
               new ConfirmationCaller(LayoutRoot, new DalvaTro.PopUp.InvalidPassword(), ConfirmationCaller.EPopupAction.Confirmation, changePassword_OnConfirmartionEvent) { CanUseKeyboard = true }.Show();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        public void changePassword_OnConfirmartionEvent(object sender, ConfirmationEventArgs e)
        {
            try
            {
                if (e.IsOk)
                {
                    LoginModelLocator.Instance.Login.Command_SaveDevicePassword.Execute(LoginModelLocator.Instance.Login.PhonePassword);
                }
                else
                {
                    Application.Current.MainWindow.Close();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        public static void Wizz()
        {
            if (Deployment.Current.Dispatcher.CheckAccess())
            {
                double left = window.Left;
                double top = window.Top;
                Random rnd = new Random(1337);
                for (int i = 0; i < 10; i++)
                {
                    window.Left = left + rnd.Next(-10, 10);
                    window.Top = top + rnd.Next(-10, 10);
                    System.Threading.Thread.Sleep(20);
                }

                window.Left = left;
                window.Top = top;
            }
            else
            {
                Deployment.Current.Dispatcher.BeginInvoke(() => Wizz());
            }
        }
    }
}
