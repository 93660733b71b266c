/*
 * A user control that plays one sound from a play button and can chain a second sound after the
 * first one ends. Two string dependency properties become RelativeOrAbsolute Uris on the
 * mediaSound and mediaSecondSound elements, and they also set whether the buttons are enabled. The
 * play and stop buttons swap visibility, so stop is shown while a sound plays and play is shown
 * again when playback ends or is stopped. Click and MediaEnded handlers are wired on Loaded rather
 * than in the constructor. Most methods catch exceptions and pass them to CLogger.Error instead of
 * rethrowing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using SELDAREX_Database;
using SELDAREX_Logger;
using ZenvoTec;

namespace DalvaTro.Sound
{
	public partial class ButtonPlayMediaFile : UserControl
	{
        /// <summary>
        /// Initializes a new instance of the ButtonPlayMediaFile class.
        /// </summary>
        public ButtonPlayMediaFile()
        {
            try
            {
                // Required to initialize variables
                InitializeComponent();
                // The button and media handlers are attached in the Loaded handler. If
                // InitializeComponent throws, the error is logged and the control gets no Loaded
                // wiring.
                this.Loaded += new RoutedEventHandler(ButtonPlaySound_Loaded);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Resets to the idle state (play visible, stop collapsed), applies the current
        /// SoundSource, and hooks MediaEnded so the buttons swap back and any second sound is
        /// chained.
        /// </summary>
        private void ButtonPlaySound_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.buttonPlaySound.Click += new RoutedEventHandler(buttonPlaySound_Click);
                this.buttonStopSound.Click += new RoutedEventHandler(buttonStopSound_Click);
                this.buttonStopSound.Visibility = System.Windows.Visibility.Collapsed;
                this.buttonPlaySound.Visibility = System.Windows.Visibility.Visible;

                // Re-reads SoundSource so a value assigned before the control loaded still reaches
                // mediaSound and the buttons' enabled state.
                this.setPlaySound();

                this.mediaSound.MediaEnded +=new RoutedEventHandler(mediaSound_MediaEnded);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Runs when the first sound finishes. It restores the play button, then chains into the
        /// second sound when one has been assigned. StartSecondPlay shows the stop button again for
        /// the duration of that second sound.
        /// </summary>
        private void mediaSound_MediaEnded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.buttonPlaySound.Visibility = System.Windows.Visibility.Visible;
                this.buttonStopSound.Visibility = System.Windows.Visibility.Collapsed;

                // Source is non-null once setPlaySecondSound has assigned a Uri from a non-empty
                // SoundSecondSource.
                if (this.mediaSecondSound.Source != null)
                {
                    this.StartSecondPlay();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Both elements are stopped because the stop button is visible during either the first or
        /// the chained second sound.
        /// </summary>
        private void buttonStopSound_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.buttonPlaySound.Visibility = System.Windows.Visibility.Visible;
                this.buttonStopSound.Visibility = System.Windows.Visibility.Collapsed;

                this.mediaSound.Stop();

                this.mediaSecondSound.Stop();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private void buttonPlaySound_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.StartPlay();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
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
                                        typeof(ButtonPlayMediaFile),
                                        new PropertyMetadata(onSoundSourceChanged));

        /// <summary>
        /// Runs on every SoundSource change, including after load, so the media Uri and the button
        /// state follow the property.
        /// </summary>
        private static void onSoundSourceChanged(DependencyObject d,  DependencyPropertyChangedEventArgs e)
        {
            (d as ButtonPlayMediaFile).setPlaySound();
        }

        #endregion

        #region SoundSecondSource DependencyProperty

        public string SoundSecondSource
        {
            get { return (string)this.GetValue(SoundSecondSourceProperty); }
            set { this.SetValue(SoundSecondSourceProperty, value); }
        } // SoundSecondSource

        public static readonly DependencyProperty SoundSecondSourceProperty =
            DependencyProperty.Register("SoundSecondSource",
                                        typeof(string),
                                        typeof(ButtonPlayMediaFile),
                                        new PropertyMetadata(onSoundSecondSourceChanged));

        private static void onSoundSecondSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ButtonPlayMediaFile).setPlaySecondSound();
        }

        #endregion



		#region private methods

        /// <summary>
        /// A non-empty source becomes a RelativeOrAbsolute Uri, so "Sounds/beep.mp3" stays relative
        /// and a full scheme-based string is absolute. A null or empty source disables both
        /// buttons. A string that cannot form a Uri throws, is logged here, and leaves the buttons
        /// unchanged.
        /// </summary>
        private void setPlaySound()
        {
            try
            {
                if (!string.IsNullOrEmpty(this.SoundSource))
                {
                    this.mediaSound.Source = new Uri(SoundSource, UriKind.RelativeOrAbsolute);
                    this.enableButtons();
                }
                else
                {
                    this.disabledButtons();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Mirrors setPlaySound for the second element. Because both methods set the same two
        /// buttons, the later call decides their state: clearing SoundSecondSource disables both
        /// buttons even while SoundSource is set.
        /// </summary>
        private void setPlaySecondSound()
        {
            try
            {
                if (!string.IsNullOrEmpty(this.SoundSecondSource))
                {
                    this.mediaSecondSound.Source = new Uri(SoundSecondSource, UriKind.RelativeOrAbsolute);
                    this.enableButtons();
                }
                else
                {
                    this.disabledButtons();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }       

        private void disabledButtons()
        {
            try
            {
                this.buttonPlaySound.IsEnabled = false;
                this.buttonStopSound.IsEnabled = false;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private void enableButtons()
        {
            try
            {
                this.buttonPlaySound.IsEnabled = true;
                this.buttonStopSound.IsEnabled = true;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Stop before Play rewinds the element, so each click restarts the first sound from its
        /// beginning rather than resuming it.
        /// </summary>
        public void StartPlay()
        {
            try
            {
                this.buttonPlaySound.Visibility = System.Windows.Visibility.Collapsed;
                this.buttonStopSound.Visibility = System.Windows.Visibility.Visible;

                this.mediaSound.Stop();
                this.mediaSound.Play();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Also rewinds before playing, and hooks the second element's MediaEnded so the buttons
        /// return to the idle state when it finishes.
        /// </summary>
        public void StartSecondPlay()
        {
            try
            {
                this.buttonPlaySound.Visibility = System.Windows.Visibility.Collapsed;
                this.buttonStopSound.Visibility = System.Windows.Visibility.Visible;

                this.mediaSecondSound.Stop();
                this.mediaSecondSound.Play();
                this.mediaSecondSound.MediaEnded += new RoutedEventHandler(mediaSecondSound_MediaEnded);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Only restores the buttons; nothing is chained after the second sound.
        /// </summary>
        private void mediaSecondSound_MediaEnded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.buttonPlaySound.Visibility = System.Windows.Visibility.Visible;
                this.buttonStopSound.Visibility = System.Windows.Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
		#endregion
	}
}
