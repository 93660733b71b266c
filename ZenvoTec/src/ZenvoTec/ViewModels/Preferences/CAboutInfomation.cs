/*
 * Exposes the application name and version strings read from CSettings and COptions for the About
 * page. It also composes them into a RichTextBlock: a bold "Application Version" heading, a blank
 * line, then "ApplicationName : build" and "Application Server : server build" lines.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using GalaSoft.MvvmLight;
using ZenvoTec.Utils;

namespace ZenvoTec.ViewModels.Preferences
{
    /// <summary>
    /// Get Application infos
    /// </summary>
    public class CAboutInfomation : ViewModelBase
    {
        public string GlobalVersion
        {
            get
            {
                return CSettings.Instance.Version;
            }
        }

        public string ServerVersion
        {
            get
            {
                return CSettings.Instance.ServerBuild;
            }
        }

        public string CallerVersion 
        { 
            get 
            { 
                return CSettings.Instance.Build; 
            } 
        }

        public string ApplicationName
        {
            get
            {
                return COptions.Instance.ApplicationName;
            }
        }

        public string Application
        {
            get
            {
                return COptions.Instance.Application;
            }
        }

        /// <summary>
        /// Builds a new RichTextBlock on every read, from the current values of the properties
        /// above.
        /// </summary>
        public RichTextBlock About
        {
            get
            {
                Paragraph par = new Paragraph();
               
                // Both heading runs are 16-point bold, joined by a plain space run.
                par.Inlines.Add(new Run() { Text = Application, FontSize = 16, FontWeight = FontWeights.Bold });
                par.Inlines.Add(new Run() { Text = " " });
                par.Inlines.Add(new Run() { Text = GlobalVersion, FontSize = 16, FontWeight = FontWeights.Bold });
                // Two consecutive breaks end the heading line and leave one empty line before the
                // version lines.
                par.Inlines.Add(new LineBreak());
                par.Inlines.Add(new LineBreak());
                par.Inlines.Add(new Run() { Text = ApplicationName });
                par.Inlines.Add(new Run() { Text = " : " });
                par.Inlines.Add(new Run() { Text = CallerVersion });
                par.Inlines.Add(new LineBreak());
                // The server label is the Application text with " Server" appended.
                par.Inlines.Add(new Run() { Text = Application + " Server" });
                par.Inlines.Add(new Run() { Text = " : " });
                par.Inlines.Add(new Run() { Text = ServerVersion });

                RichTextBlock tbAbout = new RichTextBlock();
                tbAbout.Blocks.Add(par);

                return tbAbout;

            }
        }
    }
}
