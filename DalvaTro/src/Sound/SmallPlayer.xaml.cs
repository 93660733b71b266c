/*
 * A compact media player control around a MediaElement, with a play/pause toggle, a timeline
 * slider, elapsed and total time labels, mute, and an optional volume control. SetSource replaces
 * a server-name placeholder in the CMediaFile URL. For .wav files it asks the audio web service
 * for an MP3 conversion on a background thread, and the converted file is then set on the UI
 * dispatcher. Every rendered frame copies the playback position into the slider and the time text.
 * The duringTickEvent flag keeps those writes from being treated as user seeks. Dragging the
 * slider thumb pauses playback and resumes it afterwards.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using SELDAREX_Logger;
using SELDAREX_Database;
using ZenvoTec.WebManager;
using BelmeVo;
using ZenvoTec.Utils;
using ZenvoTec.WebManager.WebServices;

namespace DalvaTro.Sound
{
    public partial class SmallPlayer : UserControl
    {
        #region Fields

        /// <summary>
        /// True only while the Rendering handler writes the slider. During that time
        /// TimelineSlider_ValueChanged ignores changes and Seek refuses to run.
        /// </summary>
        private bool duringTickEvent;
        /// <summary>
        /// Records whether media was playing when a thumb drag began, so DragCompleted resumes only
        /// in that case.
        /// </summary>
        private bool playVideoWhenSliderDragIsOver;
        /// <summary>
        /// Both fields are static and shared by every SmallPlayer instance, so only one conversion
        /// is in progress at a time. The worker thread holds the lock until the completion handler
        /// sets the event.
        /// </summary>
        private static object locker = new object();
        private static AutoResetEvent autoResetEvent = new AutoResetEvent(false);

        #endregion

        #region Constructors

        public SmallPlayer()
        {
            InitializeComponent();

            // Rendering fires once per frame and keeps a reference to this instance, so the
            // handler is removed on Unloaded and added again on Loaded.
            CompositionTarget.Rendering += new EventHandler(CompositionTarget_Rendering);

            this.Loaded += new RoutedEventHandler(onLoaded);
            this.Unloaded += new RoutedEventHandler(onUnloaded);
        }

        #endregion

        #region Dependency Properties

        /// <summary>
        /// No metadata is registered, so changing Source after load does not reload the media.
        /// onLoaded and the conversion callback pass it to SetSource explicitly.
        /// </summary>
        public static readonly DependencyProperty SourceProperty = DependencyProperty.RegisterAttached(
                 "Source",
                 typeof(CMediaFile),
                 typeof(SmallPlayer),
                 null);

        public CMediaFile Source
        {
            get { return (CMediaFile)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        /// <summary>
        /// Read only on Loaded. True shows VolumeControl, and nothing here hides it again.
        /// </summary>
        public static readonly DependencyProperty DisplayVolumeProperty = DependencyProperty.RegisterAttached(
                "DisplayVolume",
                typeof(bool),
                typeof(SmallPlayer),
                null);

        public bool DisplayVolume
        {
            get { return (bool)GetValue(DisplayVolumeProperty); }
            set { SetValue(DisplayVolumeProperty, value); }
        }
        
        /// <summary>
        /// Executed with a null parameter after every play/pause toggle, in either direction.
        /// </summary>
        public static readonly DependencyProperty PlayCommandProperty = DependencyProperty.RegisterAttached(
                "PlayCommand",
                typeof(ICommand),
                typeof(SmallPlayer),
                null);

        public ICommand PlayCommand
        {
            get { return (ICommand)GetValue(PlayCommandProperty); }
            set { SetValue(PlayCommandProperty, value); }
        }

        #endregion

        #region Events

        private void onUnloaded(object sender, RoutedEventArgs e)
        {
            CompositionTarget.Rendering -= new EventHandler(CompositionTarget_Rendering);
        }

        /// <summary>
        /// Removing before adding keeps a single Rendering subscription even though the constructor
        /// already added one and Loaded can fire again. Delegates built from the same instance and
        /// method compare equal, so the removal matches.
        /// </summary>
        private void onLoaded(object sender, RoutedEventArgs e)
        {
            CompositionTarget.Rendering -= new EventHandler(CompositionTarget_Rendering);
            CompositionTarget.Rendering += new EventHandler(CompositionTarget_Rendering);
            SetSource(Source);
            if (DisplayVolume)
            {
                VolumeControl.Visibility = Visibility.Visible;
            }
        }

        private void setUriSource(Uri uri)
        {
            this.mediaElement.Source = uri;
        }

        /// <summary>
        /// Set Source on player; unless infiniteLoop is true, a WAV file is first converted to MP3 by the audio service
        /// </summary>
        /// <param name="soundFile"></param>
        /// <param name="infiniteLoop"></param>
        public void SetSource(CMediaFile soundFile, bool infiniteLoop = false)
        {
            // The placeholder is replaced in the passed CMediaFile itself. A null file or empty
            // URL leaves the current media in place. infiniteLoop is true only from the conversion
            // callback, which sets the converted file directly without another conversion.
            try
            {
                if (soundFile != null && !string.IsNullOrEmpty(soundFile.URL))
                {
                    soundFile.URL = soundFile.URL.Replace("[-ServerName-]",CSettings.Instance.Servername);
                    // The check is case-insensitive, so "clip.WAV" yields ".wav" and is converted.
                    // A URL shorter than four characters makes Substring throw, and the exception
                    // is logged below.
                    if (!infiniteLoop && soundFile.URL.Substring(soundFile.URL.Length - 4).ToLower() == ".wav")
                    {
                        convertMediaFile(soundFile);
                    }
                    else
                    {
                        // This Uri constructor expects an absolute URL; a relative string throws
                        // UriFormatException and is logged.
                        setUriSource(new System.Uri(soundFile.URL));
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private void convertMediaFile(CMediaFile soundFile)
        {
            // Each conversion runs on its own thread because the worker blocks until the service
            // replies.
            Thread t = new Thread(new ParameterizedThreadStart(onConvertMediaFile));
            t.Start(soundFile);            
        }

        private void onConvertMediaFile(object parameter)
        {
            // The lock makes conversions run one at a time. So while one request is pending, only
            // one completion handler is subscribed on the shared client, and that handler removes
            // itself before releasing the event.
            lock (locker)
            {
                CMediaFile soundFileMP3 = parameter as CMediaFile;
                CWebServicesManager.Instance.Audio.Client.SELDAREX_ConvertAnnouncementFileCompleted += new EventHandler<BelmeVo.SELDAREX_ConvertAnnouncementFileCompletedEventArgs>(Client_SELDAREX_ConvertAnnouncementFileCompleted);
                CWebServicesManager.Instance.Audio.Client.SELDAREX_ConvertAnnouncementFileAsync(soundFileMP3.Guid, "MP3");
                autoResetEvent.WaitOne();
            }
        }

        /// <summary>
        /// Only a reply with no error, no cancellation and a non-null inner result sets a new
        /// source. The finally block always unsubscribes and releases the waiting worker, even
        /// after a failure.
        /// </summary>
        void Client_SELDAREX_ConvertAnnouncementFileCompleted(object sender, BelmeVo.SELDAREX_ConvertAnnouncementFileCompletedEventArgs e)
        {
            try
            {
                if (e.Error == null && !e.Cancelled && e.Result != null && e.Result.Result != null)
                {
                    CMediaFile soundFileMp3 = e.Result.Result;
                    soundFileMp3.URL = soundFileMp3.URL.Replace("[-ServerName-]", CSettings.Instance.Servername);

                    // The reply may arrive off the UI thread, so Source and the MediaElement are
                    // set through the dispatcher.
                    Deployment.Current.Dispatcher.BeginInvoke(() =>
                    {
                        this.Source = soundFileMp3;
                        SetSource(this.Source, true);
                    });
                }
            }
            finally
            {
                CWebServicesManager.Instance.Audio.Client.SELDAREX_ConvertAnnouncementFileCompleted -= new EventHandler<BelmeVo.SELDAREX_ConvertAnnouncementFileCompletedEventArgs>(Client_SELDAREX_ConvertAnnouncementFileCompleted);
                autoResetEvent.Set();
            }
        }

        /// <summary>
        /// Shows the error panel and logs the failure.
        /// </summary>
        private void mediaElement_MediaFailed(object sender, ExceptionRoutedEventArgs e)
        {
            GridError.Visibility = Visibility.Visible;
            CLogger.Error(e.ErrorException);
        }

        private void MediaElement_MediaOpened(object sender, RoutedEventArgs e)
        {
            // Fills the total-time label once the duration is known.
            TimeSpan mediaTimespan = mediaElement.NaturalDuration.TimeSpan;
            totalTimeTextBlock.Text = TimeSpanToString(mediaTimespan);
        }

        private void PlayPauseButton_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked == true indicates that the button is toggled to play mode.
            if (playPauseButton.IsChecked == true)
            {
                mediaElement.Play();
            }
            else
            {
                mediaElement.Pause();
            }
            // Runs after both play and pause, so the command sees every toggle.
            if (PlayCommand != null)
            {
                PlayCommand.Execute(null);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// percentComplete is the slider's 0–1 fraction, and the result holds whole seconds. For
        /// example, 200 s × 0.25 = 50, so Position becomes 50 s. Fractions are truncated. Calls
        /// made during a render tick throw, and the exception is logged below.
        /// </summary>
        private void Seek(double percentComplete)
        {
            try
            {
                if (duringTickEvent)
                {
                    throw new Exception("Can't call Seek() now, you'll get an infinite loop");
                }
                TimeSpan mediaTimeSpan = mediaElement.NaturalDuration.TimeSpan;
                int milliseconds = (int)(mediaTimeSpan.TotalSeconds * percentComplete);
                mediaElement.Position = new TimeSpan(0, 0, (int)milliseconds);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
        #endregion



        #region Events

        /// <summary>
        /// Climbs visual parents from the sender until it reaches the first Slider ancestor.
        /// </summary>
        private Slider GetSliderParent(object sender)
        {
             FrameworkElement element = (FrameworkElement)sender;
            do
            {
                element = (FrameworkElement)VisualTreeHelper.GetParent(element);
            } while (!(element is Slider));
            return (Slider)element;
        }

        // Code to support Click to Seek
        private void LeftTrack_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Marking the event handled stops the slider's default click handling.
                e.Handled = true;

                FrameworkElement leftTrackRoot = (sender as FrameworkElement).FindName("LeftTrack") as FrameworkElement;
                FrameworkElement rightTrackRoot = (sender as FrameworkElement).FindName("RightTrack") as FrameworkElement;

                Point previewPoint = e.GetPosition(leftTrackRoot);
                Point transformPoint = rightTrackRoot.TransformToVisual(leftTrackRoot).Transform(new Point(rightTrackRoot.ActualWidth, rightTrackRoot.ActualHeight));
                // The click X is divided by the right track's far edge in left-track coordinates,
                // which gives the fraction of the whole track. A click at 50 px on a 200 px track
                // gives 0.25. Setting the slider value raises ValueChanged, which then seeks.
                double percentage = previewPoint.X / transformPoint.X;
                GetSliderParent(sender).Value = percentage;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private void HorizontalThumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            try
            {
                // Only the timeline slider affects playback. Paused or stopped media stays that
                // way after the drag; playing media is paused and marked for resuming.
                if (GetSliderParent(sender) == timelineSlider)
                {
                    if ((mediaElement.CurrentState == MediaElementState.Paused || mediaElement.CurrentState == MediaElementState.Stopped))
                    {
                        playVideoWhenSliderDragIsOver = false;
                    }
                    else
                    {
                        playVideoWhenSliderDragIsOver = true;
                        mediaElement.Pause();
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private void HorizontalThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            try
            {
                if (playVideoWhenSliderDragIsOver)
                {
                    mediaElement.Play();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private void TimelineSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                // Changes written by the render tick are position updates, not user seeks.
                if (duringTickEvent)
                {
                    return;
                }
                Seek(timelineSlider.Value);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
        #endregion

        #region Rendering

        /// <summary>
        /// Runs every frame. Position is divided by duration, so 30 s into a 120 s clip gives a
        /// slider value of 0.25. A zero duration skips the update. The text label is only written
        /// when its string changes.
        /// </summary>
        void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            try
            {
                this.duringTickEvent = true;
                // Update seeker
                TimeSpan mediaTimeSpan = mediaElement.NaturalDuration.TimeSpan;
                if (mediaTimeSpan.TotalSeconds != 0)
                {
                    double newValue = mediaElement.Position.TotalSeconds / mediaTimeSpan.TotalSeconds;
                    timelineSlider.Value = newValue;
                    string ts = TimeSpanToString(mediaElement.Position);
                    if (currentTimeTextBlock.Text != ts)
                    {
                        currentTimeTextBlock.Text = ts;
                    }
                }
                this.duringTickEvent = false;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

        }

        /// <summary>
        /// Hours are folded into minutes, so 1 h 5 min 7 s gives "65:07". Minutes beyond 99 print
        /// with three digits.
        /// </summary>
        private static string TimeSpanToString(TimeSpan time)
        {
            return string.Format("{0:00}:{1:00}", time.Hours * 60 + time.Minutes, time.Seconds); ;
        }

        private void MuteButton_Click(object sender, RoutedEventArgs e)
        {
            // Mute follows the toggle's checked state.
            mediaElement.IsMuted = muteButton.IsChecked.Value;
        }

        private void mediaElement_MediaEnded(object sender, RoutedEventArgs e)
        {
            try
            {
                playPauseButton.IsChecked = false;
                // This runs outside a render tick, so resetting the slider to 0 raises
                // ValueChanged and seeks back to the start, ready for the next play.
                timelineSlider.Value = 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
        #endregion
    }
}
