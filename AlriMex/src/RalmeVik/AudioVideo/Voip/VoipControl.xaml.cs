/*
 * Keeps three device combo boxes (speakers, headset and microphone) in step with the AVParameter
 * preferences in both directions. On each box's Loaded event, and on the "UpdateAVParameter"
 * message, the load methods copy the view model's selection into the box. A SelectionChanged
 * handler writes the box's current item back to the view model. Setting SelectedItem from a load
 * method raises SelectionChanged when the selection actually changes, which writes the same value
 * back. A slider commits its bound value when it loses focus.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using GalaSoft.MvvmLight.Messaging;
using ZenvoTec;

namespace RalmeVik.AudioVideo.Voip
{
    public partial class VoipControl : UserControl
    {
        public VoipControl()
        {
            InitializeComponent();
            Messenger.Default.Register<NotificationMessage>(this, "UpdateAVParameter", onUpdateAVParameter);
        }

        private void onUpdateAVParameter(NotificationMessage mess)
        {
            // All three boxes are refreshed, because the message does not say which device
            // changed.
            loadHeadset();
            loadMicrophone();
            loadSpeaker();    
        }
   

        /// <summary>
        /// Loaded handler for the speakers combo box.
        /// </summary>
        private void ComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            loadSpeaker();
        }

        private void cbxHeadset_Loaded(object sender, RoutedEventArgs e)
        {
            loadHeadset();
        }

        private void cbxMicrophone_Loaded(object sender, RoutedEventArgs e)
        {
            loadMicrophone();
        }

        private void loadSpeaker()
        {
            cbxSpeakers.SelectedItem = ViewModelLocator.Preferences.AVParameter.SelectedSpeakers;
        }

        private void loadHeadset()
        {
            cbxHeadset.SelectedItem = ViewModelLocator.Preferences.AVParameter.SelectedHeadset;
        }

        private void loadMicrophone()
        {
            cbxMicrophone.SelectedItem = ViewModelLocator.Preferences.AVParameter.SelectedMicrophones;
        }

        private void cbxHeadset_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            
                // The `as` cast yields null when nothing is selected or the item is not an
                // AVInterface, so the preference is then cleared.
                ViewModelLocator.Preferences.AVParameter.SelectedHeadset = cbxHeadset.SelectedItem as PlugIn.AVInterface;
            
        }

        private void cbxMicrophone_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
          
                ViewModelLocator.Preferences.AVParameter.SelectedMicrophones = cbxMicrophone.SelectedItem as PlugIn.AVInterface;
            
        }

        private void cbxSpeakers_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            
                ViewModelLocator.Preferences.AVParameter.SelectedSpeakers = cbxSpeakers.SelectedItem as PlugIn.AVInterface;
            
        }

        /// <summary>
        /// Pushes the slider's current Value into its bound source when focus leaves the slider.
        /// </summary>
        private void volHandsfree_LostFocus(object sender, RoutedEventArgs e)
        {
            ((Slider)sender).GetBindingExpression(RangeBase.ValueProperty).UpdateSource();
        }
    }
}
