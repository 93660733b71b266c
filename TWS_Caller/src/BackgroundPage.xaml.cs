/*
 * Code-behind for a page control that implements IBackgroundPage and exposes values for its
 * bindings. These are a link address with separate display text, the login panel's layout, version
 * and build from CSettings, the application name from COptions, a fixed company name and a
 * DisplayCloseButton dependency property. The plain fields only back the interface setters. The
 * close button closes the application's main window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using GalaSoft.MvvmLight;
using ZenvoTec.Utils;

namespace TWS_Caller
{
    public partial class BackgroundPage : UserControl, IBackgroundPage
    {
        /// <summary>
        /// This is the display text that UrlContent returns, without the scheme. It does not change
        /// when the Url setter replaces the link address.
        /// </summary>
        private string _display_Url = "www.telvirex.example";
        private string _url = "http://www.telvirex.example";
        /// <summary>
        /// Thickness order is left, top, right, bottom: 160 down from the top and 90 in from the
        /// right edge, which matches the right alignment below.
        /// </summary>
        private Thickness _loginMargin = new Thickness(0, 160, 90, 0);
        private HorizontalAlignment _loginHorizontalAlignment = HorizontalAlignment.Right;
        private double _loginWidth = 200d;

        #region Properties

        #region Interface IBackgroundPage

        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        public Thickness LoginMargin
        {
            get { return _loginMargin; }
            set { _loginMargin = value; }
        }

        public HorizontalAlignment LoginHorizontalAlignment
        {
            get { return _loginHorizontalAlignment; }
            set { _loginHorizontalAlignment = value; }
        }

        public double LoginWidth
        {
            get { return _loginWidth; }
            set { _loginWidth = value; }
        }

        public string Version
        {
            get { return CSettings.Instance.Version; }
        }

        public string Build
        {
            get { return CSettings.Instance.Build; }
        }
        
        public string ApplicationName
        {
            get
            {
                // At design time this returns a fixed name instead of reading COptions, which is
                // filled in by App's startup handler.
                if (ViewModelBase.IsInDesignModeStatic)
                {
                    return "TWS Caller";
                }

                return COptions.Instance.ApplicationName;
            }
        }

        public string CompanyName
        {
            get
            {
                return "Telvirex";
            }
        }

        /// <summary>
        /// Backed by DisplayCloseButtonProperty, so it can be set from XAML or through a binding;
        /// it stays false until set.
        /// </summary>
        public bool DisplayCloseButton
        {
            get { return (bool)GetValue(DisplayCloseButtonProperty); }
            set { SetValue(DisplayCloseButtonProperty, value); }
        }

        #endregion

        #endregion

        #region Constructors

        public BackgroundPage()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Events

        #region Close

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            // App.Exit also calls MainWindow.Close.
            App.Current.MainWindow.Close();
        }

        #endregion

        #endregion

        #region IBackgroundPage

        public string UrlContent
        {
            get { return _display_Url; }
        }

        /// <summary>
        /// Registered with RegisterAttached, with BackgroundPage as owner and a default of false;
        /// the DisplayCloseButton wrapper reads and writes it on this control.
        /// </summary>
        public static readonly DependencyProperty DisplayCloseButtonProperty =
            DependencyProperty.RegisterAttached("DisplayCloseButton", typeof (bool), typeof (BackgroundPage),
                                                new PropertyMetadata(false));

        /// <summary>
        /// Always true, so the company name is always shown; the same holds for DisplayUrl below.
        /// </summary>
        public bool DisplayByCompany
        {
            get { return true; }
        }

        public bool DisplayUrl
        {
            get { return true; }
        }

        #endregion
    }
}
