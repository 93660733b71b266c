/*
 * Mirrors the selected webcam between listWebcam and the AVParameter preferences. When the list
 * loads, the saved webcam is logged and selected. Each later selection change is stored back, with
 * a null value if the selected item is not an AVInterface.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using SELDAREX_Logger;
using ZenvoTec;

namespace RalmeVik.AudioVideo.Webcam
{
    public partial class WebcamControl : UserControl
    {
        public WebcamControl()
        {
            InitializeComponent();
        }

        private void listWebcam_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // With no saved webcam, the list's selection is left untouched; any exception here
                // is logged instead of thrown.
                if (ViewModelLocator.Preferences.AVParameter.SelectedWebcam !=null)
                {
                    CLogger.Info("Get listWebcam_Loaded -> SelectedWebcam: "+ViewModelLocator.Preferences.AVParameter.SelectedWebcam.Name);
                    listWebcam.SelectedItem = ViewModelLocator.Preferences.AVParameter.SelectedWebcam;
                }
            }
            catch (Exception exc)
            {
                CLogger.Error(exc);
            }
   
        }

        private void listWebcam_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
     
                ViewModelLocator.Preferences.AVParameter.SelectedWebcam = listWebcam.SelectedItem as PlugIn.AVInterface;
            
        }
    }
}
