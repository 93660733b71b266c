using System.Windows;
using System.Windows.Controls;
using ZenvoTec.ViewModels.CallerModels.Contacts;

namespace DalvaTro.Contacts
{
    /// <summary>
    ///     Contrôles permettant d'afficher le calendrier d'un contact.
    /// </summary>
    public class ContactCalendar : ContentControl
    {
        /// <summary>
        ///     Propriété de dépendance permettant de stocker les informations du calendrier du contact.
        /// </summary>
        public static readonly DependencyProperty CalendarProperty =
            DependencyProperty.RegisterAttached("Calendar", typeof (CPresenceInfoExt), typeof (ContactCalendar),
                                                new PropertyMetadata(null, updateCalendar));

        /// <summary>
        ///     La grille contenant les calendriers.
        /// </summary>
        private Grid _grid;

        /// <summary>
        ///     Calendrier actuellement utilisé par le contact.
        /// </summary>
        private ContentControl _currentCalendar;

        /// <summary>
        ///     Grille indiquant si le calendrier du contact est privé.
        /// </summary>
        private ContentControl _currentPrivate;

        public CPresenceInfoExt Calendar
        {
            get { return (CPresenceInfoExt)GetValue(CalendarProperty); }
            set { SetValue(CalendarProperty, value); }
        }

        /// <summary>
        ///     Méthode permettant de mettre à jour le calendrier du contact.
        /// </summary>
        /// <param name="d">Objet pour lequel on met à jour le calendrier.</param>
        /// <param name="e">Paramètres d'event permettant de récupérer la nouvelle valeur.</param>
        private static void updateCalendar(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var me = d as ContactCalendar;
            var newValue = e.NewValue as CPresenceInfoExt;
            me.switchCalendar(newValue);
        }

        /// <summary>
        ///     Constructeur public.
        /// </summary>
        public ContactCalendar()
        {
            // The template comes from application resources, so CalendarTemplate must be a
            // ControlTemplate registered before any instance is built.
            Template = (ControlTemplate)Application.Current.Resources["CalendarTemplate"];
        }

        /// <summary>
        ///     Méthode mettant à jour le template.
        /// </summary>
        public override void OnApplyTemplate()
        {
            _grid = (Grid)GetTemplateChild("MyCalendarLayout");
            _currentCalendar = (ContentControl)GetTemplateChild("MyCalendar");
            _currentPrivate = (ContentControl)GetTemplateChild("MyPrivate");
            // Calendar may have been set before the template parts existed. switchCalendar ignores
            // such calls, so the current value is applied here once the parts are found.
            switchCalendar(Calendar);
            base.OnApplyTemplate();
        }

        /// <summary>
        ///     Méthode permettant de changer le calendrier à afficher pour l'utilisateur.
        /// </summary>
        /// <param name="calendar"></param>
        private void switchCalendar(CPresenceInfoExt calendar)
        {
            // Until OnApplyTemplate has found both parts, every update is dropped. OnApplyTemplate
            // applies the current value afterwards.
            if (_grid != null && _currentCalendar != null)
            {
                _grid.DataContext = Calendar;

                // A null calendar or a blank status hides the whole block. The calendar template
                // and private marker keep their previous state until a valid status arrives.
                if (calendar == null || string.IsNullOrWhiteSpace(calendar.StatusBusy))
                {
                    _grid.Visibility = Visibility.Collapsed;
                    return;
                }

                _grid.Visibility = Visibility.Visible;

                // The status match is case-sensitive. Any other value clears the calendar template
                // while the block stays visible.
                switch (calendar.StatusBusy)
                {
                    case "FREE":
                        _currentCalendar.Template = (ControlTemplate)Application.Current.Resources["PresenceCalendarFree"];
                        break;
                    case "BUSY":
                        _currentCalendar.Template = (ControlTemplate)Application.Current.Resources["PresenceCalendarBusy"];
                        break;
                    case "TENTATIVE":
                        _currentCalendar.Template = (ControlTemplate)Application.Current.Resources["PresenceCalendarTentative"];
                        break;
                    case "OOF":
                        _currentCalendar.Template = (ControlTemplate)Application.Current.Resources["PresenceCalendarOutOfOffice"];
                        break;
                    case "WORKING_ELSEWHERE":
                        _currentCalendar.Template = (ControlTemplate)Application.Current.Resources["PresenceCalendarWorkingElsewhere"];
                        break;
                    default:
                        _currentCalendar.Template = null;
                        break;
                }

                // The private marker follows IsPrivate only when a status is present, because the
                // blank-status path returns above.
                if (calendar.IsPrivate)
                {
                    _currentPrivate.Visibility = Visibility.Visible;
                }
                else
                {
                    _currentPrivate.Visibility = Visibility.Collapsed;
                }
            }
        }
    }
}
