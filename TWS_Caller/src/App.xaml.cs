/*
 * Sets up the Silverlight application: the constructor attaches the startup, exit and
 * unhandled-exception handlers, and startup fills shared option values before choosing the root
 * page from the install state. Unhandled errors are always logged; without a debugger they are
 * also marked handled and passed on to the hosting page as a JavaScript error.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using TWS_Logger;
using ZenvoTec.Utils;

namespace TWS_Caller
{
    public partial class App : Application
    {
        public App()
        {
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;

            this.InitializeComponent();
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // These values are set before any page is created, so pages that read
            // COptions.Instance, such as BackgroundPage.ApplicationName, see them.
            COptions.Instance.ApplicationName = "TWS Caller";
            COptions.Instance.Application = "TWS";
            COptions.Instance.Skin = "";

            // There are three cases: installed and running out of browser loads the splash and
            // MainPage; installed but running in the browser shows Installed; anything else shows
            // Installer.
            if (Current.InstallState == InstallState.Installed &&
                Current.IsRunningOutOfBrowser)
            {
                Splash.Load();
                RootVisual = new MainPage();
            }
            else if (Current.InstallState == InstallState.Installed)
            {
                RootVisual = new Installed();
            }
            else
            {
                RootVisual = new Installer();
            }
        }

        private void Application_Exit(object sender, EventArgs e)
        {
            MainWindow.Close();
        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            CLogger.Error(e.ExceptionObject, "FATAL ERROR");

            // With a debugger attached the exception is left unhandled, so it reaches the
            // debugger.
            if (!Debugger.IsAttached)
            {
                e.Handled = true;
                // BeginInvoke queues the report to run after this handler has returned.
                Deployment.Current.Dispatcher.BeginInvoke(() => ReportErrorToDOM(e));
            }
        }

        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            // Any failure while reporting is swallowed, since this already runs from the error
            // path.
            try
            {
                string stackTrace = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Backslashes are doubled, double quotes become single quotes, and CRLF becomes a
                // literal \n, so the text stays inside one JavaScript string; for example C:\a"b
                // becomes C:\\a'b.
                stackTrace = stackTrace.Replace(@"\", @"\\").Replace('\"', '\'').Replace("\r\n", @"\n");
                HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight Application " + stackTrace + "\");");
                CLogger.Error(e.ExceptionObject);
            }
            catch (Exception)
            {
            }
        }
        
    }
}
