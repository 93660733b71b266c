/*
 * A Button that configures the PlaySoundAction attached to its own first interaction trigger,
 * copying the sound Uri and volume from two dependency properties. The action is updated when the
 * control loads and each time SoundSource changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using Microsoft.Expression.Interactivity.Media;

namespace DalvaTro.Sound
{
	public partial class ButtonPlaySound : Button
	{
		/// <summary>
        /// Initializes a new instance of the ButtonPlaySound class.
		/// </summary>
		public ButtonPlaySound()
		{
			// Required to initialize variables
			this.InitializeComponent();
            // The Loaded handler applies SoundSource once more, in addition to the change
            // callback.
            this.Loaded += new RoutedEventHandler(ButtonPlaySound_Loaded);
		}

        private void ButtonPlaySound_Loaded(object sender, RoutedEventArgs e)
        {
            this.setPlaySound();
        }

        #region SoundSource DependencyProperty

        public string SoundSource
        {
            get { return (string)this.GetValue(SoundSourceProperty); }
            set { this.SetValue(SoundSourceProperty, value); }
        } // SoundSource

        public static readonly DependencyProperty SoundSourceProperty =
            DependencyProperty.Register("SoundSource", 
                                        typeof(string), 
                                        typeof(ButtonPlaySound), 
                                        new PropertyMetadata(onSoundSourceChanged));

        private static void onSoundSourceChanged(DependencyObject d, 
                                                DependencyPropertyChangedEventArgs e)
        {
            (d as ButtonPlaySound).setPlaySound();
        }
        #endregion

        #region SoundVolume DependencyProperty

        /// <summary>
        /// The getter round-trips the stored value through ToString and double.Parse. The 0.5
        /// fallback matches the registered default.
        /// </summary>
        public double SoundVolume
        {
            get 
            {
                if (this.GetValue(SoundVolumeProperty) != null)
                {
                    return double.Parse(this.GetValue(SoundVolumeProperty).ToString());
                }
                return 0.5;
            }
            set { this.SetValue(SoundVolumeProperty, value); }
        } // SoundVolume

        /// <summary>
        /// There is no change callback here, so a new SoundVolume reaches the action only on the
        /// next setPlaySound, at load or when SoundSource changes.
        /// </summary>
        public static readonly DependencyProperty SoundVolumeProperty =
            DependencyProperty.Register("SoundVolume",
                                        typeof(double),
                                        typeof(ButtonPlaySound),
                                        new PropertyMetadata(0.5));
        #endregion


        #region private methods

        /// <summary>
        /// Does nothing when SoundSource is null or empty, or when no triggers are attached. The
        /// Uri is built as Relative only, so an absolute string throws UriFormatException, and this
        /// method does not catch it.
        /// </summary>
        private void setPlaySound()
        {
            if (!string.IsNullOrEmpty(this.SoundSource))
            {
                TriggerCollection triggerColl = Interaction.GetTriggers(this);
                if (triggerColl.Count > 0)
                {
                    // Expects the first action of the first trigger to be the PlaySoundAction to
                    // configure.
                    PlaySoundAction pa = triggerColl[0].Actions[0] as PlaySoundAction;
                    pa.Source = new Uri(this.SoundSource, UriKind.Relative);
                    pa.Volume = this.SoundVolume;
                }
            }
        }

        #endregion
	}
}
