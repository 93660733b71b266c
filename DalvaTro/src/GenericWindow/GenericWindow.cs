/*
 * Provides the custom chrome around a hosted CGenericWindow element: a templated control that
 * draws the border, title bar and buttons and moves, resizes, maximizes and rescales the host
 * Window. OnApplyTemplate puts the element into the template's content grid, then wires border,
 * header and buttons, then applies the current scale. Resizing is two-step: mouse moves over the
 * border classify the pointer into an edge or corner, remembered in a field, and a left press
 * resizes along that edge. Messenger messages rescale the content and open or close a
 * connection-lost popup, and language changes refresh the title; Clear drops these registrations.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using GalaSoft.MvvmLight.Messaging;
using TWS_Localizing;
using TWS_Localizing.Languages;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Utils;
using DalvaTro.PopUp;
using Catel;

namespace DalvaTro.GenericWindow
{
    /// <summary>
    /// Template parts looked up by name in OnApplyTemplate and its helpers; a missing part leaves
    /// its field null, and the exception that then follows is caught and logged.
    /// </summary>
    [TemplatePart(Name = "myBorder", Type = typeof(Border))]
    [TemplatePart(Name = "myHeader", Type = typeof(Grid))]
    [TemplatePart(Name = "myHeaderPicture", Type = typeof(ContentControl))]
    [TemplatePart(Name = "myTitle", Type = typeof(TextBlock))]
    [TemplatePart(Name = "myContent", Type = typeof(Grid))]
    [TemplatePart(Name = "myButtonTopMost", Type = typeof(ToggleButton))]
    [TemplatePart(Name = "myButtonMinimize", Type = typeof(Button))]
    [TemplatePart(Name = "myButtonMaximize", Type = typeof(Button))]
    [TemplatePart(Name = "myButtonRestore", Type = typeof(Button))]
    [TemplatePart(Name = "myButtonClose", Type = typeof(Button))]
    [TemplatePart(Name = "scaleTransform", Type = typeof(ScaleTransform))]
    [TemplatePart(Name = "layoutTransformer", Type = typeof(LayoutTransformer))]
    [TemplatePart(Name = "myButtonInternal", Type = typeof(Button))]
    [TemplatePart(Name = "myLogo", Type = typeof(ContentControl))]
    internal class GenericWindow : ContentControl
    {
        #region Private members

        #region SCALING

        /// <summary>
        /// Grid inside the template that receives the hosted element and also parents the error
        /// popup.
        /// </summary>
        private Grid                      _myContent;
        private Border                    border;
        private Button                    close;
        private Button                    minimize;
        private Button                    maximize;
        private Button                    restore;
        private Button                    internalCaller;
        private ToggleButton              topMost;
        private ScaleTransform            scaleTransform;
        private LayoutTransformer         layoutTransformer;

        #endregion

        /// <summary>
        /// Connection-lost popup currently shown; null when none is open.
        /// </summary>
        private ConfirmationCaller  m_ErrorScreen;
        private CGenericWindow      m_GenericWindow;
        /// <summary>
        /// Width in pixels of the border band that counts as an edge for resizing.
        /// </summary>
        private const double        OFFSET = 3;
        /// <summary>
        /// Edge or corner under the pointer, set by onChangeCursor on mouse move and read on the
        /// left press to choose the resize direction.
        /// </summary>
        private PositionCursor      m_CurrentPosition;

        #endregion

        #region Public properties

        public Grid MyContent
        {
            get { return _myContent; }
            private set { _myContent = value; }
        }

        /// <summary>
        /// The hosted window description; null after Clear.
        /// </summary>
        public CGenericWindow GenericWindowElement
        {
            get { return m_GenericWindow; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Registers the messenger handlers and language handler, loads the control template from
        /// the XAML resource and stores the element description. The element is assigned last, so
        /// an exception earlier leaves it null.
        /// </summary>
        public GenericWindow(CGenericWindow genericWindow)
        {
            // Paired with the Destroy call in the finalizer.
            ViewModelLocator.Debug.Add("GenericWindow");
            try
            {
                Messenger.Default.Register<GalaSoft.MvvmLight.Messaging.NotificationMessage>(this, "ScaleChanged", onScaleChanged);
                Messenger.Default.Register<GalaSoft.MvvmLight.Messaging.NotificationMessage>(this, "WebServiceAlive", CloseErrorScreen);
                Messenger.Default.Register<GalaSoft.MvvmLight.Messaging.NotificationMessage>(this, "WebServiceError", OpenErrorScreen);

                // On Windows the language handler is held weakly so the static event does not keep
                // this window alive. Elsewhere the subscription is strong and is removed in
                // Clear.
                if (CSettings.PlatformOS == EPlatformOS.Windows)
                {
                    WeakEventListener<GenericWindow, LangHelper, EventArgs>.SubscribeToWeakGenericEvent(this, null, "OnChangedLanguage", LangHelper_OnChangedLanguage);
                }
                else
                {
                    LangHelper.OnChangedLanguage += LangHelper_OnChangedLanguage;
                }

                ResourceDictionary resources = CUtils.GetXamlResources("/DalvaTro;component/GenericWindow/GenericWindowTemplate.xaml");
                Template = resources["GenericWindowTemplate"] as ControlTemplate;

                MouseRightButtonDown += delegate (object sender, MouseButtonEventArgs e)
                    {
                        // Every right-button press on the control is marked handled so it does not
                        // route further.
                        e.Handled = true;
                    };

                m_GenericWindow = genericWindow;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        ~GenericWindow()
        {
            ViewModelLocator.Debug.Destroy("GenericWindow");
        }

        /// <summary>
        /// Drops template parts and unregisters the messenger handlers. It must run before the
        /// window is discarded, since the Messenger registrations target this instance. The
        /// strong language subscription made outside Windows is removed here as well.
        /// </summary>
        public void Clear()
        {
            this._myContent = null;
            this.border = null;
            this.close = null;
            this.minimize = null;
            this.maximize = null;
            this.restore = null;
            this.internalCaller = null;
            this.topMost = null;
            this.scaleTransform = null;
            this.layoutTransformer = null;
            this.m_ErrorScreen = null;
            this.m_GenericWindow = null;

            // Unregistering needs the same token and handler used at registration.
            Messenger.Default.Unregister<GalaSoft.MvvmLight.Messaging.NotificationMessage>(this, "ScaleChanged", onScaleChanged);
            Messenger.Default.Unregister<GalaSoft.MvvmLight.Messaging.NotificationMessage>(this, "WebServiceAlive", CloseErrorScreen);
            Messenger.Default.Unregister<GalaSoft.MvvmLight.Messaging.NotificationMessage>(this, "WebServiceError", OpenErrorScreen);

            if (CSettings.PlatformOS != EPlatformOS.Windows)
            {
                LangHelper.OnChangedLanguage -= LangHelper_OnChangedLanguage;
            }
        }

        /// <summary>
        /// Only the title text depends on the language here, so a change just re-reads it and its
        /// fonts.
        /// </summary>
        public void LangHelper_OnChangedLanguage(object sender, EventArgs e)
        {
            try
            {
                setTitle();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        #endregion

        #region Scaling

        private void onScaleChanged(GalaSoft.MvvmLight.Messaging.NotificationMessage message)
        {
            rescaling();
        }

        /// <summary>
        /// Applies the preference scale uniformly on both axes, but only when the element allows
        /// rescaling. Before the template is applied the transform fields are null; the resulting
        /// exception is caught and logged.
        /// </summary>
        private void rescaling()
        {
            try
            {
                if (m_GenericWindow.CanRescaling)
                {
                    scaleTransform.ScaleX = ViewModelLocator.Preferences.Scale.UseScale;
                    scaleTransform.ScaleY = ViewModelLocator.Preferences.Scale.UseScale;
                    // Changing ScaleX and ScaleY alone does not redo layout; this makes the
                    // transformer re-measure with the new scale.
                    layoutTransformer.ApplyLayoutTransform();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
        #endregion

        #region Template

        public override void OnApplyTemplate()
        {
            try
            {
                base.OnApplyTemplate();

                MyContent = GetTemplateChild("myContent") as Grid;

                // An element can have only one visual parent, so if it is still inside a Grid, for
                // example from an earlier template, that grid is emptied before the element is
                // added here.
                DependencyObject d = VisualTreeHelper.GetParent(m_GenericWindow.Element);
                if (d != null && d is Grid)
                {
                    (d as Grid).Children.Clear();
                }
                MyContent.Children.Add(m_GenericWindow.Element);

                onBorderApplyTemplate();
                onHeaderApplyTemplate();
                onButtonsApplyTemplate();

                // The transform parts must be fetched before rescaling, which uses them.
                scaleTransform = GetTemplateChild("scaleTransform") as ScaleTransform;
                layoutTransformer = GetTemplateChild("layoutTransformer") as LayoutTransformer;

                rescaling();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private void onBorderApplyTemplate()
        {
            try
            {
                border = GetTemplateChild("myBorder") as Border;
                this.border.MouseMove += new MouseEventHandler(border_MouseMove);
                this.border.MouseLeftButtonDown += new MouseButtonEventHandler(border_MouseLeftButtonDown);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Starts a resize along the edge remembered by the last mouse move; None starts nothing.
        /// Afterwards the window's width and height are raised to the element's minimums if below
        /// them.
        /// </summary>
        private void border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Window w = Window.GetWindow(this);
                switch (m_CurrentPosition)
                {
                    case PositionCursor.Left:
                        w.DragResize(WindowResizeEdge.Left);
                        break;
                    case PositionCursor.Right:
                        w.DragResize(WindowResizeEdge.Right);
                        break;
                    case PositionCursor.Top:
                        w.DragResize(WindowResizeEdge.Top);
                        break;
                    case PositionCursor.Bottom:
                        w.DragResize(WindowResizeEdge.Bottom);
                        break;
                    case PositionCursor.TopLeft:
                        w.DragResize(WindowResizeEdge.TopLeft);
                        break;
                    case PositionCursor.BottomRight:
                        w.DragResize(WindowResizeEdge.BottomRight);
                        break;
                    case PositionCursor.TopRight:
                        w.DragResize(WindowResizeEdge.TopRight);
                        break;
                    case PositionCursor.BottomLeft:
                        w.DragResize(WindowResizeEdge.BottomLeft);
                        break;
                    default:
                        break;
                }

                if (m_GenericWindow.MinWidth != Double.NaN && w.Width < m_GenericWindow.MinWidth)
                {
                    w.Width = m_GenericWindow.MinWidth;
                }

                if (m_GenericWindow.MinHeight != Double.NaN && w.Height < m_GenericWindow.MinHeight)
                {
                    w.Height = m_GenericWindow.MinHeight;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Maps the pointer to an edge or corner zone. Corners are tested before edges; the
        /// bottom-right grip is 16 pixels and the rest use OFFSET. Any top zone needs the window's
        /// Top at 1 or more. Example, 800 by 600: (790, 595) is BottomRight; (2, 2) with Top 0
        /// fails the top tests and becomes Left.
        /// </summary>
        private void border_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                Window w = Window.GetWindow(this);
                Point p;
                p = e.GetPosition(this);

                if ((ActualWidth - p.X) <= 16 && (ActualHeight - p.Y) <= 16)
                {
                    onChangeCursor(PositionCursor.BottomRight);
                }
                else if (p.X <= OFFSET && p.Y <= OFFSET && w.Top >= 1)
                {
                    onChangeCursor(PositionCursor.TopLeft);
                }
                else if ((ActualWidth - p.X) <= OFFSET && p.Y <= OFFSET && w.Top >= 1)
                {
                    onChangeCursor(PositionCursor.TopRight);
                }
                else if (p.X <= OFFSET && (ActualHeight - p.Y) <= OFFSET)
                {
                    onChangeCursor(PositionCursor.BottomLeft);
                }
                else if (p.X <= OFFSET)
                {
                    onChangeCursor(PositionCursor.Left);
                }
                else if (p.Y <= OFFSET && w.Top >= 1)
                {
                    onChangeCursor(PositionCursor.Top);
                }
                else if ((ActualWidth - p.X) <= OFFSET)
                {
                    onChangeCursor(PositionCursor.Right);
                }
                else if ((ActualHeight - p.Y) <= OFFSET)
                {
                    onChangeCursor(PositionCursor.Bottom);
                }
                else
                {
                    onChangeCursor(PositionCursor.None);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Only a window in Normal state updates the remembered position and cursor; when minimized
        /// or maximized both keep their last values.
        /// </summary>
        private void onChangeCursor(PositionCursor position)
        {
            try
            {
                if (Window.GetWindow(this).WindowState == WindowState.Normal)
                {
                    m_CurrentPosition = position;

                    switch (m_CurrentPosition)
                    {
                        case PositionCursor.Left:
                        case PositionCursor.Right:
                            Cursor = System.Windows.Input.Cursors.SizeWE;
                            break;
                        case PositionCursor.Top:
                        case PositionCursor.Bottom:
                            Cursor = System.Windows.Input.Cursors.SizeNS;
                            break;
                        case PositionCursor.TopLeft:
                        case PositionCursor.BottomRight:
                            Cursor = System.Windows.Input.Cursors.SizeNWSE;
                            break;
                        case PositionCursor.TopRight:
                        case PositionCursor.BottomLeft:
                            Cursor = System.Windows.Input.Cursors.SizeNESW;
                            break;
                        default:
                            // Clears the local cursor for None.
                            Cursor = null;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// For each chrome button, attaches its handler when the element's flags allow it, or else
        /// collapses the button.
        /// </summary>
        private void onButtonsApplyTemplate()
        {
            try
            {
                #region close button

                close = GetTemplateChild("myButtonClose") as Button;
                if (m_GenericWindow.CanClose)
                {
                    close.Click += new RoutedEventHandler(close_Click);
                }
                else
                {
                    close.Visibility = Visibility.Collapsed;
                }

                #endregion

                #region minimize button

                minimize = GetTemplateChild("myButtonMinimize") as Button;
                if (m_GenericWindow.CanMinimize)
                {
                    minimize.Click += new RoutedEventHandler(minimize_Click);
                }
                else
                {
                    minimize.Visibility = Visibility.Collapsed;
                }

                #endregion

                #region maximize - restore button

                maximize = GetTemplateChild("myButtonMaximize") as Button;
                restore = GetTemplateChild("myButtonRestore") as Button;
                if (m_GenericWindow.CanMaximize)
                {
                    maximize.Click += new RoutedEventHandler(maximize_Click);
                    // Maximize and restore share one handler, which toggles the state.
                    restore.Click += new RoutedEventHandler(maximize_Click);

                    initButtons();
                }
                else
                {
                    maximize.Visibility = Visibility.Collapsed;
                    restore.Visibility = Visibility.Collapsed;
                }

                #endregion

                #region topmost button

                topMost = GetTemplateChild("myButtonTopMost") as ToggleButton;
                if (m_GenericWindow.CanTopMost)
                {
                    topMost.Checked += topMost_Checked;
                    topMost.Unchecked += topMost_Unchecked;
                    // Set after subscribing, so the matching Checked or Unchecked handler runs and
                    // writes the same TopMost value back.
                    topMost.IsChecked = Window.GetWindow(this).TopMost;
                }
                else
                {
                    topMost.Visibility = Visibility.Collapsed;
                }

                #endregion

                #region internal button

                internalCaller = GetTemplateChild("myButtonInternal") as Button;
                if (m_GenericWindow.OnInternalWindow != null)
                {
                    internalCaller.Click += new RoutedEventHandler(internalCaller_Click);
                }
                else
                {
                    internalCaller.Visibility = Visibility.Collapsed;
                }

                #endregion
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        void topMost_Unchecked(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this).TopMost = false;
        }

        void topMost_Checked(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this).TopMost = true;
        }

        private void minimize_Click(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this).WindowState = WindowState.Minimized;
        }

        private void internalCaller_Click(object sender, RoutedEventArgs e)
        {
            m_GenericWindow.OnInternalWindow();
        }

        /// <summary>
        /// Closing is left to the element description rather than done on the window here.
        /// </summary>
        private void close_Click(object sender, RoutedEventArgs e)
        {
            m_GenericWindow.Close();
        }

        /// <summary>
        /// Toggles between Normal and Maximized, then lets initButtons show whichever of maximize
        /// or restore fits the new state.
        /// </summary>
        private void maximize_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Window.GetWindow(this).WindowState == WindowState.Normal)
                {
                    Window.GetWindow(this).WindowState = WindowState.Maximized;

                    CDisplayInfo.MoveWindowOnMaximiseIfOfficeIntegrated(this);
                }
                else
                {
                    Window.GetWindow(this).WindowState = WindowState.Normal;
                }

                initButtons();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Shows restore when maximized and maximize otherwise, and writes the current state back
        /// to the window.
        /// </summary>
        private void initButtons()
        {
            try
            {
                if (Window.GetWindow(this).WindowState == WindowState.Maximized)
                {
                    restore.Visibility = Visibility.Visible;
                    maximize.Visibility = Visibility.Collapsed;
                    Window.GetWindow(this).WindowState = WindowState.Maximized;
                }
                else
                {
                    restore.Visibility = Visibility.Collapsed;
                    maximize.Visibility = Visibility.Visible;
                    Window.GetWindow(this).WindowState = WindowState.Normal;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// A press on the header drags the window. A named picture template from application
        /// resources replaces the logo; without one the logo is shown and the title indented 40
        /// pixels.
        /// </summary>
        private void onHeaderApplyTemplate()
        {
            try
            {
                Grid header = GetTemplateChild("myHeader") as Grid;
                header.MouseLeftButtonDown += new MouseButtonEventHandler(header_MouseLeftButtonDown);

                TextBlock title = setTitle();
                ContentControl picture = GetTemplateChild("myHeaderPicture") as ContentControl;
                ContentControl logo = GetTemplateChild("myLogo") as ContentControl;
                if (!string.IsNullOrWhiteSpace(m_GenericWindow.PictureTemplateName))
                {
                    picture.Template = (ControlTemplate)Application.Current.Resources[m_GenericWindow.PictureTemplateName];
                    logo.Visibility = Visibility.Collapsed;
                }
                else
                {
                    picture.Visibility = Visibility.Collapsed;
                    logo.Visibility = Visibility.Visible;
                    title.Margin = new Thickness(40, 0, 0, 0);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private void header_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Window.GetWindow(this).DragMove();
        }

        /// <summary>
        /// Copies the hosted UserControl's typography to the title and sets its text, returning the
        /// title block so the header can adjust its margin. Also used on language change, when the
        /// element description may be null after Clear.
        /// </summary>
        private TextBlock setTitle()
        {
            TextBlock title = GetTemplateChild("myTitle") as TextBlock;

            // change the default fonts
            if (m_GenericWindow != null && m_GenericWindow.Element is UserControl)
            {
                UserControl userControl = m_GenericWindow.Element as UserControl;
                title.FontFamily = userControl.FontFamily;
                title.CharacterSpacing = userControl.CharacterSpacing;
                title.FontSize = userControl.FontSize;
                title.FontStretch = userControl.FontStretch;
            }

            if (m_GenericWindow != null)
            {
                title.Text = m_GenericWindow.Title;
            }

            return title;
        }

        /// <summary>
        /// The message can arrive off the UI thread, so the popup is opened on the dispatcher
        /// thread.
        /// </summary>
        public void OpenErrorScreen(GalaSoft.MvvmLight.Messaging.NotificationMessage e)
        {
            if (Deployment.Current.Dispatcher.CheckAccess())
            {
                openErrorScreen();
            }
            else
            {
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                    {
                        openErrorScreen();
                    });
            }
        }

        private void openErrorScreen()
        {
            // A new popup is made only when none exists or the previous one is no longer open, so
            // repeated error messages show one popup.
            if (m_ErrorScreen == null || !m_ErrorScreen.IsOpen)
            {
                m_ErrorScreen = new ConfirmationCaller(MyContent, TWS_Localizing.Languages.Language.ConnectionLost, ConfirmationCaller.EPopupAction.None);
                m_ErrorScreen.Show();
            }
        }

        public void CloseErrorScreen(GalaSoft.MvvmLight.Messaging.NotificationMessage e)
        {
            if (Deployment.Current.Dispatcher.CheckAccess())
            {
                closeErrorScreen();
            }
            else
            {
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                    {
                        closeErrorScreen();
                    });
            }
        }

        private void closeErrorScreen()
        {
            if (m_ErrorScreen != null)
            {
                m_ErrorScreen.Close();
            }
            // Cleared even if the popup was already closed, so the next error opens a fresh one.
            m_ErrorScreen = null;
        }

        /// <summary>
        /// Edges and corners numbered clockwise from the left edge, None meaning the pointer is
        /// inside the border.
        /// </summary>
        private enum PositionCursor
        {
            None = 0,
            Left = 1,
            TopLeft = 2,
            Top = 3,
            TopRight = 4,
            Right = 5,
            BottomRight = 6,
            Bottom = 7,
            BottomLeft = 8
        }

        #endregion
    }
}
