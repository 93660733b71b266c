/*
 * Builds a confirmation popup around a caller's element, or around a string that it wraps in a
 * TextBlock, and reports the user's choice through a callback. The constructor stores the parent,
 * action, top offset, element, callback and user state, and applies the current preference scale;
 * callers can then set CanUseKeyboard, CheckWhenOk, AutomaticClosure or ActiveQuestion before
 * calling Show. Show picks the visible buttons through ChangeAction and hosts the control in a new
 * CPopUp. Clicks go through sendConfirmation, which passes the original element and
 * ConfirmationEventArgs to the callback. Close then drops every stored reference and closes the
 * popup.
 */
#region Using directives

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.Windows.Media;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

using GalaSoft.MvvmLight.Messaging;

using TWS_Database;
using TWS_Localizing.Languages;

using ZenvoTec;
using ZenvoTec.Utils;
using ZenvoTec.Utils.CustomEventArgs;

using TWS_Logger;

#endregion
namespace DalvaTro.PopUp
{
    public partial class ConfirmationCaller : UserControl
    {
        #region Enums
        /// <summary>
        /// Chooses which buttons ChangeAction shows; None matches no case in the switch, so every
        /// button stays collapsed.
        /// </summary>
        public enum EPopupAction
        {
            None,
            Close,
            OkCancel,
            YesNo,
            Delete,
            DeleteCancel,
            SaveCancel,
            SendCancel,
            RestartCancel
        }
        #endregion

        #region Attributes
        /// <summary>
        /// Set true by Show and false by Close; the delayed pixel correction in
        /// ContentPresenter_Loaded reads it so that it does nothing once the popup is closed.
        /// </summary>
        private    bool                              _isOpen;
        
        /// <summary>
        /// False by default; when true, the KeyUp handler maps Enter to the visible action and
        /// Escape to Close.
        /// </summary>
        public     bool                              CanUseKeyboard;
        /// <summary>
        /// Runs before a confirm is sent; a result that is not Ok opens a nested Close popup with
        /// its ErrorMessage and keeps this popup open so the user can correct input.
        /// </summary>
        public Func<TWS_Database.CResult> CheckWhenOk { get; set; }
        
        private CPopUp                               m_popup;
        private FrameworkElement                     m_parentElement;
        /// <summary>
        /// Handed back unchanged as the sender argument of the callback, whatever type it is.
        /// </summary>
        private object                               m_element;
        private EPopupAction                         m_action;
        private object                               m_userState;
        private Action<object, ConfirmationEventArgs> m_onAction;
        
        /// <summary>
        /// When false, confirm and restart leave the popup open; the Close button closes it
        /// regardless.
        /// </summary>
        public bool AutomaticClosure = true;
        /// <summary>
        /// NaN unless a top offset is passed in, and copied to the popup's Top on each Show.
        /// </summary>
        private double m_top = Double.NaN;
        #endregion

        #region Getters/Setters
        public bool IsOpen { get { return _isOpen; } }
        #endregion

        #region Methods
        /// <summary>
        /// Call once after construction; each call creates a fresh CPopUp that hosts this control
        /// inside m_parentElement.
        /// </summary>
        public void Show()
        {
            // Runs here rather than in the constructor so the title passed in is already set, and
            // the default titles below fill it in only when it is still empty.
            ChangeAction(m_action);

            m_popup = new CPopUp();
            m_popup.Top = m_top;
            m_popup.Content = this;
            m_popup.Parent = m_parentElement;

            m_popup.Show();
            _isOpen = true;
        }

        /// <summary>
        /// Collapses all nine buttons first so each call starts clean, then shows only the pair for
        /// the given action; public, so the buttons can be switched while the popup is open. For
        /// example, Delete with a null title shows Yes and No, not the Delete button, and sets the
        /// title to Language.Deleting.
        /// </summary>
        public void ChangeAction(EPopupAction action)
        {
            ButtonYes   .Visibility = Visibility.Collapsed;
            ButtonNo    .Visibility = Visibility.Collapsed;
            ButtonOk    .Visibility = Visibility.Collapsed;
            ButtonCancel.Visibility = Visibility.Collapsed;
            ButtonDelete.Visibility = Visibility.Collapsed;
            ButtonSave  .Visibility = Visibility.Collapsed;
            ButtonSend  .Visibility = Visibility.Collapsed;
            ButtonClose .Visibility = Visibility.Collapsed;
            ButtonRestart.Visibility = Visibility.Collapsed;

            switch (action)
            {
                case EPopupAction.YesNo:
                    ButtonYes.Visibility = Visibility.Visible;
                    ButtonNo.Visibility = Visibility.Visible;
                    break;

                case EPopupAction.OkCancel:
                    ButtonOk.Visibility = Visibility.Visible;
                    ButtonCancel.Visibility = Visibility.Visible;
                    break;

                case EPopupAction.DeleteCancel:
                    ButtonDelete.Visibility = Visibility.Visible;
                    ButtonCancel.Visibility = Visibility.Visible;

                    if (String.IsNullOrEmpty(ConfirmationTitle.Text))
                    {
                        ConfirmationTitle.Text = TWS_Localizing.Languages.Language.Deleting;
                    }

                    break;

                case EPopupAction.Delete:
                    ButtonYes.Visibility = Visibility.Visible;
                    ButtonNo.Visibility = Visibility.Visible;

                    if (String.IsNullOrEmpty(ConfirmationTitle.Text))
                    {
                        ConfirmationTitle.Text = TWS_Localizing.Languages.Language.Deleting;
                    }

                    break;

                case EPopupAction.SaveCancel:
                    ButtonSave.Visibility = Visibility.Visible;
                    ButtonCancel.Visibility = Visibility.Visible;

                    if (String.IsNullOrEmpty(ConfirmationTitle.Text))
                    {
                        ConfirmationTitle.Text = TWS_Localizing.Languages.Language.Saving;
                    }

                    break;

                case EPopupAction.SendCancel:
                    ButtonSend.Visibility = Visibility.Visible;
                    ButtonCancel.Visibility = Visibility.Visible;
                    break;

                case EPopupAction.RestartCancel:
                    // Restart is offered only when CUtils.CanRestart() allows it; otherwise the
                    // popup degrades to a single Close button.
                    if (CUtils.CanRestart())
                    {
                        ButtonRestart.Visibility = Visibility.Visible;
                        ButtonCancel.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        ButtonClose.Visibility = Visibility.Visible;
                    }

                    break;

                case EPopupAction.Close:
                    ButtonClose.Visibility = Visibility.Visible;

                    if (String.IsNullOrEmpty(ConfirmationTitle.Text))
                    {
                        ConfirmationTitle.Text = TWS_Localizing.Languages.Language.Warning;
                    }

                    break;
            }
        }

        /// <summary>
        /// Guarded by m_popup, so a second call does nothing; clearing m_onAction makes any later
        /// sendConfirmation call skip the callback.
        /// </summary>
        public void Close()
        {
            if (m_popup != null)
            {
                m_parentElement = null;
                m_element = null;
                m_userState = null;
                m_onAction = null;

                m_popup.Close();
                m_popup = null;

                _isOpen = false;
            }
        }
        #endregion

        #region Construtors
        /// <summary>
        /// Shortcut that uses the default NaN top and no title.
        /// </summary>
        public ConfirmationCaller(FrameworkElement parentElement, object element, EPopupAction action, Action<object, ConfirmationEventArgs> onAction, object userState = null) :
               this(parentElement, element, action, double.NaN, null, onAction, userState)
        {

        }

        /// <summary>
        /// The whole setup is inside a try, so any failure is logged and the control may be left
        /// partly initialised rather than throwing to the caller.
        /// </summary>
        public ConfirmationCaller(FrameworkElement parentElement, object element, EPopupAction action, double top = Double.NaN, string title = null, Action<object, ConfirmationEventArgs> onAction = null, object userState = null)
        {
            try
            {
                InitializeComponent();
                
                Loaded += ConfirmationCaller_Loaded;
                // Keeps the scale in step with later "ScaleChanged" notifications sent through the
                // MVVM Light messenger.
                Messenger.Default.Register<NotificationMessage>(this, "ScaleChanged", onScaleChanged);

                m_parentElement = parentElement;
                m_action = action;
                m_top = top;
                m_element = element;
                m_onAction = onAction;

                // A FrameworkElement is hosted directly and gets the sub-pixel correction once it
                // loads. A string is wrapped in a wrapping TextBlock that uses the theme's
                // PopupForegroundColor brush. Any other type leaves the presenter empty but is
                // still passed back to the callback.
                if (element is FrameworkElement)
                {
                    contentPresenter.Content = element;
                    contentPresenter.Loaded += ContentPresenter_Loaded;
                }
                else if (element is string)
                {
                    TextBlock textBlock = new TextBlock();
                    textBlock.TextWrapping = TextWrapping.Wrap;
                    textBlock.FontSize = 12;
                    textBlock.FontWeight = FontWeights.SemiBold;
                    textBlock.Foreground = Application.Current.Resources["PopupForegroundColor"] as System.Windows.Media.Brush;
                    textBlock.Text = (element as string).ToString();
                    contentPresenter.Content = textBlock;
                }

                // A null title is kept here so that ChangeAction can supply the action's default
                // title at Show time.
                ConfirmationTitle.Text = title;
                m_userState = userState;
                
                // Applies the current scale at once instead of waiting for the first message.
                onScaleChanged(null);

                KeyUp += ConfirmationCaller_KeyUp;
            }
            catch (Exception exception)
            {
                CLogger.Error(exception);
            }
        }

        

        /// <summary>
        /// Waits 125 ms off the UI thread so layout can settle, then on the dispatcher shifts the
        /// control by the fractional part of its position on the root visual, so that it lands on
        /// whole pixels.
        /// </summary>
        private void ContentPresenter_Loaded(object sender, RoutedEventArgs e)
        {
            #region task
            Task.Factory.StartNew(() =>
            {
                Thread.Sleep(125);

                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    // The popup may have closed during the delay; there is then nothing to adjust.
                    if (!_isOpen)
                    {
                        return;
                    }

                    Point p = this.TransformToVisual(Application.Current.RootVisual).Transform(new Point(0, 0));

                    #region fix Y&X Offset
                    // For positive coordinates both branches below give p - Floor(p). For example,
                    // Y = 10.7 rounds to 11, which is greater, so the offset is 10.7 - 10 = 0.7. Y
                    // = 10.3 rounds to 10, which is smaller, so the offset is 0.3. Either way the
                    // control moves up to 10.0.
                    double scaledYOffset = Math.Round(p.Y);
                    double scaledXOffset = Math.Round(p.X);
                    double unscaledYOffset = 0.0;
                    double unscaledXOffset = 0.0;
                    if (scaledYOffset != p.Y)
                    {
                        if (scaledYOffset > p.Y)
                        {
                            unscaledYOffset = p.Y - Math.Floor(p.Y);
                        }
                        else if (scaledYOffset < p.Y)
                        {
                            unscaledYOffset = p.Y - scaledYOffset;
                        }
                    }

                    if (scaledXOffset != p.X)
                    {
                        if (scaledXOffset > p.X)
                        {
                            unscaledXOffset = p.X - Math.Floor(p.X);
                        }
                        else if (scaledXOffset < p.X)
                        {
                            unscaledXOffset = p.X - scaledXOffset;
                        }
                    }

                    #endregion

                    // Negative offsets pull the content up and left by the fraction so it sits on
                    // the integer pixel below the computed position.
                    TranslateTransform translateTransform = new TranslateTransform() { X = -unscaledXOffset, Y = -unscaledYOffset };
                    RenderTransform = translateTransform;
                    // Forces a layout pass so the new transform takes effect at once.
                    UpdateLayout();

                }
                );
            }
           );
            #endregion
        }

       /// <summary>
       /// After 500 ms, activates the window that hosts this control; Window.GetWindow returns null
       /// when there is none, and that case is skipped.
       /// </summary>
       private void         ConfirmationCaller_Loaded(object sender, RoutedEventArgs e)
       {
           #region Task
           Task.Factory.StartNew(() =>
           {
               Thread.Sleep(500);
               
               Deployment.Current.Dispatcher.BeginInvoke(() =>
               {
                   Window window = Window.GetWindow(this);
                   if (window != null)
                   {
                       window.Activate();
                   }
               });
           });
           #endregion
       }
       
       /// <summary>
       /// Shows the checkbox area with the given message; its checked state later becomes
       /// ConfirmationEventArgs.Response, so call this before the user can click.
       /// </summary>
       public void ActiveQuestion(string message)
        {
            checkBoxPresenter.Visibility = System.Windows.Visibility.Visible;
            
            TextBlock textBlock = new TextBlock();
            textBlock.TextWrapping = TextWrapping.Wrap;
            textBlock.Text = message;
            checkBoxPresenter.Content = textBlock;
        }

       
       private void         ConfirmationCaller_KeyUp(object sender, KeyEventArgs e)
       {
           if (CanUseKeyboard && e.Key == Key.Enter)
           {
               // Enter acts like the Close button when it is shown, otherwise like a confirm
               // click.
               if (ButtonClose.Visibility == Visibility.Visible)
               {
                   ButtonCloseClick(sender, e);
               }
               else
               {
                   ButtonConfirmClick(sender, e);
               }
           }

           // Escape calls Close directly, without sendConfirmation, so the callback is not told
           // about the dismissal.
           if (CanUseKeyboard && e.Key == Key.Escape)
           {
              Close();
           }
       }
       #endregion

       #region Messenger Calls
       /// <summary>
       /// Sets both scale axes to Preferences.Scale.UseScale and reapplies the layout transform so
       /// the measured size follows the scale; it is skipped while Preferences is null, and errors
       /// are only logged.
       /// </summary>
       private void onScaleChanged(NotificationMessage message = null)
       {
           try
           {
               if(ViewModelLocator.Preferences != null)
               {
                   scaleTransform.ScaleX = ViewModelLocator.Preferences.Scale.UseScale;
                   scaleTransform.ScaleY = ViewModelLocator.Preferences.Scale.UseScale;
                   layoutTransformer.ApplyLayoutTransform();
               }
               
           }
           catch (Exception ex)
           {
               CLogger.Error(ex);
           }
       }
       #endregion

       #region Event Handlers
       /// <summary>
       /// Also reached from the Enter key whenever the Close button is hidden.
       /// </summary>
       private void ButtonConfirmClick (object sender, RoutedEventArgs e)
       {
           if(CheckWhenOk != null)
           {
               CResult cResult = CheckWhenOk();

               if(cResult.Ok)
               {
                   confirm();
               }
               else
               {
                   // The error popup is parented to this control's own LayoutRoot, so it opens
                   // over it while this popup stays open.
                   ConfirmationCaller cc = new ConfirmationCaller(LayoutRoot, cResult.ErrorMessage, EPopupAction.Close);
                   cc.Show();
               }
           }
           else
           {
               confirm();
           }
       }

       /// <summary>
       /// The callback runs before Close, because Close clears m_onAction, m_element and
       /// m_userState.
       /// </summary>
       private void confirm()
       {
           sendConfirmation(true);
           if(AutomaticClosure)
           {
               Close();
           }
       }

       /// <summary>
       /// Restarts only if CUtils.CanRestart() still allows it at click time; the callback is not
       /// called on this path.
       /// </summary>
       private void ButtonRestart_Click(object sender, RoutedEventArgs e)
       {
           if (CUtils.CanRestart())
           {
               CUtils.Restart(false);
           }

           if (AutomaticClosure)
           {
               Close();
           }
       }
       /// <summary>
       /// Reports IsOk false and always closes, ignoring AutomaticClosure.
       /// </summary>
       private void         ButtonCloseClick(object sender, RoutedEventArgs e)
       {
           sendConfirmation(false);
           Close();
       }
       #endregion

        /// <summary>
        /// Toggles only Yes, Ok, Delete and Save; Send, Restart, Close, No and Cancel keep their
        /// state.
        /// </summary>
        public void EnableValidButton(bool enabled)
        {
            ButtonYes.IsEnabled = enabled;
            ButtonOk.IsEnabled = enabled;
            ButtonDelete.IsEnabled = enabled;
            ButtonSave.IsEnabled = enabled;
        }
        

       #region SendConfirmation
       /// <summary>
       /// Does nothing when no callback was given or Close has already cleared it.
       /// </summary>
       private void         sendConfirmation(bool isOk)
       {
           if (m_onAction != null)
           {
               bool response = false;

               // IsChecked is nullable, so an indeterminate (null) box counts as false; only an
               // explicit true gives Response true.
               if (checkBoxPresenter.IsChecked != null && checkBoxPresenter.IsChecked == true)
               {
                   response = true;
               }

               ConfirmationEventArgs e = new ConfirmationEventArgs
               {
                   IsOk = isOk,
                   Response = response,
                   UserState = m_userState
               };

               // The callback receives the original element as sender, not this control.
               m_onAction(m_element, e);
           }
       }
       #endregion
   }
}
