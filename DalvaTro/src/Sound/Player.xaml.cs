/*
 * Plays an audio file in a MediaElement, with a play/pause toggle, a mute button and a timeline
 * slider. SetSource resets playback and points the element at the file's URL or its second URL;
 * for a .wav URL it first asks a web service for an MP3 copy. MediaOpened starts playback once for
 * each user-chosen load. A per-frame rendering handler moves the slider to the current position,
 * and duringTickEvent stops those updates from being taken as user seeks. When a file ends and has
 * an unplayed second URL, that URL is loaded next.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SELDAREX_Logger;
using ZenvoTec;
using ZenvoTec.ViewModels;
using ZenvoTec.ViewModels.Preferences.AudioLibrary;
using ZenvoTec.Utils;
using SELDAREX_Database;
using ZenvoTec.WebManager;


namespace DalvaTro.Sound
{
    public partial class Player : UserControl
    {
        /// <summary>
        /// True only while CompositionTarget_Rendering writes the slider, so ValueChanged can tell
        /// those updates apart from user clicks and drags.
        /// </summary>
        private bool duringTickEvent = false;
        /// <summary>
        /// Records whether playback was running when a thumb drag began, so DragCompleted resumes
        /// only in that case.
        /// </summary>
        private bool playVideoWhenSliderDragIsOver = false;
        /// <summary>
        /// Set by SetSource and cleared after the first auto-play in MediaOpened, so only a newly
        /// chosen file starts playing on its own.
        /// </summary>
        private bool _isUserAction = false;
        private CMediaFileExt _currentMedia = null;
        public static Player Instance;
        /// <summary>
        /// True while the current media's second URL is loaded; MediaEnded checks it so a file's
        /// URL2 is queued at most once.
        /// </summary>
        private bool _isPlayedSecondSound = false;

        public Player()
        {
            InitializeComponent();
            Instance = this;
            CompositionTarget.Rendering += new EventHandler(CompositionTarget_Rendering);
        }

        public void SetSource(CMediaFileExt soundFile, bool isUrl2 = false)
        {
            try
            {
                _currentMedia = soundFile;
                _isPlayedSecondSound = isUrl2;
                _isUserAction = true;
                this.infoSound.Text = SELDAREX_Localizing.Languages.Language.Loading;
                this.mediaElement.Stop();
                this.mediaElement.Source = null;
                if (soundFile != null)
                {
                    if (!string.IsNullOrEmpty(soundFile.URL))
                    {
                        // The placeholder is replaced on the media object itself, so the object
                        // keeps the resolved server name afterwards.
                        soundFile.URL = soundFile.URL.Replace("[-ServerName-]", CSettings.Instance.Servername);
                        // Only the first URL is checked, case-insensitively, by its last four
                        // characters. A URL ending in .WAV goes to conversion, while a second-URL
                        // request plays as it is, whatever its extension.
                        if (!isUrl2 && soundFile.URL.Substring(soundFile.URL.Length-4).ToLower() == ".wav")
                        {
                            this.infoSound.Text = "Convert to mp3";
                            convertMediaFile(soundFile);
                        }
                        else
                        {
                            if (isUrl2)
                            {
                                setUriSource(new Uri(soundFile.URL2));
                                // The flag set above keeps the second file from being queued again once it ends.
                            }
                            else
                                setUriSource(new Uri(soundFile.URL));
                        }
                    }
                    // This runs after either branch, so the display name replaces the loading or
                    // convert message at once, even while conversion is still pending.
                    this.infoSound.Text = soundFile.DisplayName;
                }
            }
            catch(Exception e)
            {
                CLogger.Error(e);
            }
        }

        private void setUriSource(Uri uri)
        {
            this.mediaElement.Source = uri;
        }

        private async void convertMediaFile(CMediaFile soundFile)
        {
            CResult<CMediaFile> newSoundFile = await CWebServicesManager.Instance.Audio.SELDAREX_ConvertAnnouncementFile(soundFile.Guid, "MP3");
            // The conversion is awaited, and the user may pick another file in the meantime.
            // Comparing references with _currentMedia drops a result that belongs to a file that
            // is no longer selected.
            if (!object.ReferenceEquals(_currentMedia, soundFile))
                return;
            if(newSoundFile != null && newSoundFile.Result != null)
            {
                newSoundFile.Result.URL = newSoundFile.Result.URL.Replace("[-ServerName-]", CSettings.Instance.Servername);
                setUriSource(new Uri(newSoundFile.Result.URL));
            }
        }

        private void MediaElement_MediaOpened(object sender, RoutedEventArgs e)
        {
            TimeSpan diff = this.mediaElement.NaturalDuration.TimeSpan;
            totalTimeTextBlock.Text = TimeSpanToString(diff);
            // Reuses the play handler. It always checks the toggle, but it only calls Play while
            // _isUserAction is set.
            BigPlayButton_Click(sender, e);
        }

        private void BigPlayButton_Click(object sender, RoutedEventArgs e)
        {
            playPauseButton.IsChecked = true;
            if (_isUserAction)
            {
                PlayPauseButton_Click(sender, e);
                _isUserAction = false;
            }
        }
        
        private void PlayPauseButton_Click(object sender, RoutedEventArgs e)
        {
            if (playPauseButton.IsChecked ?? false)
            {
                this.mediaElement.Play();
            }
            else
            {
                this.mediaElement.Pause();
            }
        }

        private void Seek(double percentComplete)
        {
            if (duringTickEvent)
            {
                throw new Exception("Can't call Seek() now, you'll get an infinite loop");
            }

            TimeSpan total = this.mediaElement.NaturalDuration.TimeSpan;
            // The fraction runs from 0 to 1 and is truncated to whole seconds. For example, 0.5 of
            // a 185-second file gives 92.5, stored as 92.
            int totalSeconds = (int)(total.TotalSeconds * percentComplete);
            this.mediaElement.Position = new TimeSpan(0, 0, totalSeconds);
        }
        
        private Slider GetSliderParent(object sender)
        {
            FrameworkElement parent = (FrameworkElement)sender;
            do
            {
                parent = (FrameworkElement)VisualTreeHelper.GetParent(parent);
            } while (!(parent is Slider));
            return (Slider)parent;
        }

        private void LeftTrack_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            e.Handled = true;
            FrameworkElement s = (sender as FrameworkElement).FindName("LeftTrack") as FrameworkElement;
            FrameworkElement r = (sender as FrameworkElement).FindName("RightTrack") as FrameworkElement;
            
            double p = e.GetPosition(s).X; //mouse position relative to the left track
            double w = r.TransformToVisual(s).Transform(new Point(r.ActualWidth, r.ActualHeight)).X;
            // The click offset divided by the track's full width gives a fraction from 0 to 1. For
            // example, a click 150 pixels in on a 300-pixel track sets 0.5, which ValueChanged
            // turns into a seek.
            double val = p / w;
            GetSliderParent(sender).Value = val;
        }

        private void HorizontalThumb_DragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            if (GetSliderParent(sender) != timelineSlider)
            {
                return;
            }
            if (mediaElement.CurrentState == MediaElementState.Paused || 
                mediaElement.CurrentState == MediaElementState.Stopped )
            {
                playVideoWhenSliderDragIsOver = false;
            }
            else
            {
                playVideoWhenSliderDragIsOver = true;
                mediaElement.Pause();
            }
        }

        private void HorizontalThumb_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            if (playVideoWhenSliderDragIsOver)
            {
                mediaElement.Play();
            }
        }

        private void TimelineSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (duringTickEvent)
            {
                return;
            }
            Seek(timelineSlider.Value);
        }

        private void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            duringTickEvent = true;

            TimeSpan total =   this.mediaElement.NaturalDuration.TimeSpan;
            // A zero total duration is skipped, so the ratio below is never divided by zero.
            if (total.TotalSeconds != 0d)
            {
                double totalSeconds = this.mediaElement.Position.TotalSeconds;
                double ratioComplete =  totalSeconds / total.TotalSeconds;
                timelineSlider.Value = ratioComplete;
                string timeSpanTostring = TimeSpanToString(this.mediaElement.Position);

                if (currentTimeTextBlock.Text != timeSpanTostring)
                {
                    currentTimeTextBlock.Text = timeSpanTostring;
                }
            }
            duringTickEvent = false;
        }
       
        private static string TimeSpanToString(TimeSpan time)
        {
            // Hours are folded into minutes, so 1 h 5 min 7 s prints as 65:07 and no hour field is
            // ever shown.
            return string.Format("{0:00}:{1:00}", time.Hours * 60 + time.Minutes, time.Seconds);
        }

        // UI button handlers

        private void MuteButton_Click(object sender, RoutedEventArgs e)
        {
            this.mediaElement.IsMuted = muteButton.IsChecked.Value;
        }

        private void mediaElement_MediaEnded(object sender, RoutedEventArgs e)
        {
            try
            {
                playPauseButton.IsChecked = false;
                timelineSlider.Value = 0;
                if (_currentMedia != null && !string.IsNullOrEmpty(_currentMedia.URL2) && !_isPlayedSecondSound)
                {
                    // Loads the second URL as soon as the first ends. SetSource also sets
                    // _isUserAction, so the second file starts playing once it opens.
                    this.SetSource(_currentMedia, true);
                    _isPlayedSecondSound = true;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
    }
}
