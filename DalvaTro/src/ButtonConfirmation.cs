/*
 * A button that, when clicked, opens a confirmation box over a Grid it finds in the visual tree,
 * then sends the user's answer to bound commands. OnClick finds the host Grid, starting from the
 * application root or from the button's window. It works out the box's position and width from the
 * dependency properties and stores a new ConfirmationCaller in the confirmation field. The answer
 * comes back through onConfirmartionEvent, which runs CommandWithConfirmation or CommandCancel and
 * closes the box through CloseConfirmation. It raises ConfirmationClosing only once that field has
 * been cleared. The ConfirmationAction and ConfirmationError change callbacks pass their new
 * values to the box only while one is open.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using DalvaTro.PopUp;
using ZenvoTec.Utils.CustomEventArgs;
using SELDAREX_GenericClass.Objects;
using SELDAREX_GenericClass.Services;
using System.ComponentModel.DataAnnotations;
using DalvaTro.Controls;
using SELDAREX_Localizing;

namespace DalvaTro
{
    using SELDAREX_Database.Objects;
    using SELDAREX_Logger;
    using ZenvoTec.Objects;
    using ZenvoTec.Utils;
    using ZenvoTec.Utils.Attributes;
    using DalvaTro.Controls.Forms;

    /// <summary>
    /// Affiche une boite de confirmation avec un bouton ok ou annuler
    /// </summary>
    public class ButtonConfirmation : Button
    {
        /// <summary>
        /// Raised after an answer has closed the box, and carries only IsOk. It is not raised when
        /// a positive answer is held back by hasErrors or by a failing CanExecute, because the box
        /// then stays open.
        /// </summary>
        public event EventHandler<ConfirmationEventArgs> ConfirmationClosing;

        #region Properties
        /// <summary>
        /// The default is an empty string, so a button whose content was never set passes an empty
        /// string to the box instead of null. The field is private and is exposed through the
        /// static getter below.
        /// </summary>
        private static readonly DependencyProperty confirmationContentProperty = DependencyProperty.Register("ConfirmationContent", typeof(object), typeof(ButtonConfirmation), new PropertyMetadata(string.Empty));
        public static DependencyProperty ConfirmationContentProperty
        {
            get { return confirmationContentProperty; }
        }
        /// <summary>
        /// Contenu du message
        /// </summary>
        public object ConfirmationContent
        {
            get { return (object)this.GetValue(ButtonConfirmation.ConfirmationContentProperty); }
            set { this.SetValue(ButtonConfirmation.ConfirmationContentProperty, value); }
        }

        /// <summary>
        /// Libelle du titre du message
        /// </summary>
        public static readonly DependencyProperty ConfirmationTitleProperty = DependencyProperty.Register("ConfirmationTitle", typeof(string), typeof(ButtonConfirmation), null);
        public string ConfirmationTitle
        {
            // Returns null when no title has been set, because the property is registered without
            // metadata and so has no default string.
            get { return GetValue(ButtonConfirmation.ConfirmationTitleProperty) as String; }
            set { SetValue(ButtonConfirmation.ConfirmationTitleProperty, value); }
        }

        /// <summary>
        /// Initialisation avec la largeur du message
        /// </summary>
        public static readonly DependencyProperty ConfirmationWidthProperty = DependencyProperty.Register("ConfirmationWidth", typeof(Double), typeof(ButtonConfirmation), new PropertyMetadata(double.NaN));
        /// <summary>
        /// Defaults to NaN. OnClick copies it to the box and then limits it to between 40 and the
        /// host Grid's width. NaN compares false against both limits, so it passes through
        /// unchanged.
        /// </summary>
        public double ConfirmationWidth
        {
            get { return (double)GetValue(ButtonConfirmation.ConfirmationWidthProperty); }
            set { SetValue(ButtonConfirmation.ConfirmationWidthProperty, value); }
        }

        /// <summary>
        /// Position de la boite du message
        /// </summary>
        public enum EPosition { CENTER, COMPONENT }
        /// <summary>
        /// With CENTER the vertical position passed to the box stays NaN. With COMPONENT, OnClick
        /// places the box just below this button.
        /// </summary>
        public static readonly DependencyProperty ConfirmationPositionProperty = DependencyProperty.Register("ConfirmationPosition", typeof(EPosition), typeof(ButtonConfirmation), new PropertyMetadata(EPosition.CENTER));
        public EPosition ConfirmationPosition
        {
            get { return (EPosition)GetValue(ButtonConfirmation.ConfirmationPositionProperty); }
            set { SetValue(ButtonConfirmation.ConfirmationPositionProperty, value); }
        }

        /// <summary>
        /// Initialise le type de boite de confirmation (Yes/No)
        /// </summary>
        public static readonly DependencyProperty ConfirmationActionProperty = DependencyProperty.Register("ConfirmationAction", typeof(ConfirmationCaller.EPopupAction), typeof(ButtonConfirmation), new PropertyMetadata(ConfirmationCaller.EPopupAction.YesNo, new PropertyChangedCallback(ButtonConfirmation.UpdateConfirmationAction)));
        /// <summary>
        /// Méthode appelée en cas de modification du type de confirmation
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        static void UpdateConfirmationAction(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Passes the new action only to a box that is already open. Each later click reads
            // ConfirmationAction again when it builds the next box.
            if (d is ButtonConfirmation)
            {
                ButtonConfirmation buttonCnf = d as ButtonConfirmation;
                if (buttonCnf.confirmation != null)
                {
                    buttonCnf.confirmation.ChangeAction((ConfirmationCaller.EPopupAction)e.NewValue);
                }
            }
        }
        public ConfirmationCaller.EPopupAction ConfirmationAction
        {
            get { return (ConfirmationCaller.EPopupAction)GetValue(ButtonConfirmation.ConfirmationActionProperty); }
            set { SetValue(ButtonConfirmation.ConfirmationActionProperty, value); }
        }

        /// <summary>
        /// Initialise la commande en cas de validation de la boite de confirmation
        /// </summary>
        public static readonly DependencyProperty CommandWithConfirmationProperty =
            DependencyProperty.Register("CommandWithConfirmation", typeof(ICommand), typeof(ButtonConfirmation), null);
        public ICommand CommandWithConfirmation
        {
            get { return (ICommand)GetValue(CommandWithConfirmationProperty); }
            set { SetValue(CommandWithConfirmationProperty, value); }
        }

        /// <summary>
        /// Initialise la commande à appeler en cas d'annulation de la boite de confirmation
        /// </summary>
        public static readonly DependencyProperty CommandCancelProperty =
            DependencyProperty.Register("CommandCancel", typeof(ICommand), typeof(ButtonConfirmation), null);
        public ICommand CommandCancel
        {
            get { return (ICommand)GetValue(CommandCancelProperty); }
            set { SetValue(CommandCancelProperty, value); }
        }

        /// <summary>
        /// Initialise la commande si un evenement loaded intervient sur la boite de confirmation
        /// </summary>
        public static readonly DependencyProperty CommandConfirmationLoadedProperty =
            DependencyProperty.Register("CommandConfirmationLoaded", typeof(ICommand), typeof(ButtonConfirmation), null);
        public ICommand CommandConfirmationLoaded
        {
            get { return (ICommand)GetValue(CommandConfirmationLoadedProperty); }
            set { SetValue(CommandConfirmationLoadedProperty, value); }
        }

        public static readonly DependencyProperty ConfirmationErrorProperty =
           DependencyProperty.Register("ConfirmationError", typeof(Boolean), typeof(ButtonConfirmation), new PropertyMetadata(false, new PropertyChangedCallback(ButtonConfirmation.UpdateConfirmationValidationError)));
        public Boolean ConfirmationError
        {
            get { return (Boolean)GetValue(ConfirmationErrorProperty); }
            set { SetValue(ConfirmationErrorProperty, value); }
        }
        /// <summary>
        /// Mirrors ConfirmationError so that onConfirmartionEvent can refuse a positive answer
        /// while errors are flagged.
        /// </summary>
        private Boolean hasErrors = false;
        /// <summary>
        /// Copies the new value into hasErrors and, if a box is open, enables or disables its valid
        /// button to match. A true value disables the button.
        /// </summary>
        static void UpdateConfirmationValidationError(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ButtonConfirmation)
            {
                ButtonConfirmation buttonCnf = d as ButtonConfirmation;
                buttonCnf.hasErrors = (Boolean)e.NewValue;
                if (buttonCnf.confirmation != null)
                {
                    buttonCnf.confirmation.EnableValidButton(!buttonCnf.hasErrors);
                }
            }
        }

        /// <summary>
        /// When true, the search for the Grid starts from the content of the window that holds this
        /// button instead of from the application root visual.
        /// </summary>
        public static readonly DependencyProperty OpenInWindowProperty = 
            DependencyProperty.Register("OpenInWindow", typeof(Boolean), typeof(ButtonConfirmation), new PropertyMetadata(false, null));
        public Boolean OpenInWindow { 
            
            get { return (Boolean)GetValue(OpenInWindowProperty); }
            set { SetValue(OpenInWindowProperty, value); }
     
        }
        #endregion

        /// <summary>
        /// The box currently open for this button, or null. It is set in OnClick and cleared only
        /// by CloseConfirmation. Its null state after an answer is what triggers
        /// ConfirmationClosing.
        /// </summary>
        ConfirmationCaller confirmation;

        protected override void OnClick()
        {
            // Every exception is logged and not rethrown, including the one thrown when no Grid is
            // found. A failed open therefore leaves the click with no box and no error shown to
            // the caller.
            try
            {
                // The base call raises the normal Click event and runs Command before the
                // confirmation box is built.
                base.OnClick();

                Double posY = double.NaN;
                DependencyObject dependencyObject = Application.Current.RootVisual;
                object parent = new object();

                if (this.OpenInWindow) {
                    dependencyObject = Window.GetWindow(this).Content;
                }

                // getGrid follows only the first child at each level, so the host is the first
                // Grid on that chain and not necessarily the nearest one.
                parent = getGrid(dependencyObject);

                if (parent is Grid)
                {
                    if (this.ConfirmationPosition == EPosition.COMPONENT)
                    {
                        // Worked example: if the button's top-left corner is 120 units below the
                        // Grid's top and the button is 30 high, posY is 150, so the box opens just
                        // under the button.
                        posY = this.TransformToVisual(((parent as Grid) as System.Windows.UIElement)).Transform(new Point(0, 0)).Y + this.ActualHeight;
                    }

                    // The content takes the button's DataContext so its bindings resolve against
                    // the same model. The Loaded handler removes itself the first time it runs.
                    if (this.ConfirmationContent is FrameworkElement)
                    {
                        (this.ConfirmationContent as FrameworkElement).DataContext = this.DataContext;
                        (this.ConfirmationContent as FrameworkElement).Loaded += onConfirmationLoaded;
                    }

                    // Any earlier instance in this field is closed before being replaced. A second
                    // click while a box is open removes the first box from the screen.
                    if (confirmation != null)
                    {
                        CloseConfirmation();
                    }
                    // onConfirmartionEvent is passed in as the callback that receives the user's
                    // answer.
                    confirmation = new ConfirmationCaller((parent as Grid), this.ConfirmationContent, this.ConfirmationAction, posY, this.ConfirmationTitle, onConfirmartionEvent);
                    // Automatic closing is turned off. In this class the box is closed only
                    // through CloseConfirmation, called from onConfirmartionEvent or from the next
                    // click.
                    confirmation.AutomaticClosure = false;
                    confirmation.Width = this.ConfirmationWidth;
                    // Example: a width of 600 in a 500-wide Grid becomes 500, and a width of 25
                    // becomes 40. The lower limit is applied last, so a Grid narrower than 40
                    // still gets a box 40 wide.
                    if ((parent as Grid).ActualWidth < confirmation.Width)
                    {
                        confirmation.Width = (parent as Grid).ActualWidth;
                    }
                    if (confirmation.Width < 40)
                    {
                        confirmation.Width = 40;
                    }
                    confirmation.Show();
                }
                else
                {
                    // Reached when getGrid finds no Grid. The catch below only logs it.
                    throw new Exception("Le parent doit être obligatoirement de type Grid");
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Recurses through child index 0 at each level until it finds a Grid. It returns null when
        /// GetChild returns null and never looks at siblings.
        /// </summary>
        private Grid getGrid(DependencyObject root) {
            DependencyObject temp = System.Windows.Media.VisualTreeHelper.GetChild(root, 0);
            if (temp == null) {
                return null;
            }
            if (temp is Grid) {
                return (Grid)temp;
            }
            
            return getGrid(temp);

        }


        /// <summary>
        /// Evenement appelé lors de l'affichage de la confirmation
        /// </summary>
        /// <param name="sender">Contenu de la confirmation: Usercontrol</param>
        /// <param name="e"></param>
        void onConfirmationLoaded(object sender, RoutedEventArgs e)
        {
            (sender as FrameworkElement).Loaded -= onConfirmationLoaded;
            // This command runs with a null parameter, whereas the validation and cancel commands
            // receive CommandParameter.
            if (this.CommandConfirmationLoaded != null)
            {
                this.CommandConfirmationLoaded.Execute(null);
            }
        }

        /// <summary>
        /// Evenement interceptant la validation ou l'annulation de la boite de confirmation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void onConfirmartionEvent(object sender, ConfirmationEventArgs e)
        {
            Boolean isOk = e.IsOk;
            Object modelObject = e.Response;
            // When no validation command is bound, any answer, positive or negative, simply closes
            // the box and CommandCancel is not run.
            if (this.CommandWithConfirmation == null) // il n'y a pas de commande en cas de validation, on ferme la boite
            {
                CloseConfirmation();
            }
            else if (this.CommandWithConfirmation != null && isOk == true && hasErrors == false)
            {
                // A positive answer while hasErrors is true, or one whose CanExecute returns
                // false, closes nothing. The box stays open so the user can correct the input and
                // try again.
                if (this.CommandWithConfirmation.CanExecute(this.CommandParameter))
                {
                    this.CommandWithConfirmation.Execute(this.CommandParameter);
                    CloseConfirmation();
                }
            }
            else if (!isOk)
            {
                // CommandCancel is optional. The box closes on a negative answer whether or not
                // the command exists.
                if (this.CommandCancel != null)
                {
                    this.CommandCancel.Execute(this.CommandParameter);
                }
                CloseConfirmation();
            }


            // Checking the field after the branches means listeners hear only about answers that
            // actually closed the box.
            if (confirmation == null)
            {
                if (this.ConfirmationClosing != null)
                {
                    var closingArgs = new ConfirmationEventArgs();
                    closingArgs.IsOk = isOk;
                    ConfirmationClosing(this, closingArgs);
                }
            }
        }

        /// <summary>
        /// Requires an open box: it calls Close on the field and then clears it. The next click and
        /// the ConfirmationClosing check both depend on that cleared field.
        /// </summary>
        private void CloseConfirmation()
        {
            confirmation.Close();
            confirmation = null;
        }
    
    }
}
