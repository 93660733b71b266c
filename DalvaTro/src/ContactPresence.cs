/*
 * Shows a contact's presence as a visual state plus a tooltip. The control takes its template from
 * the application resource "PresenceTemplate". Whenever a CPresenceInfo is assigned, and again on
 * Loaded, switchPresenceSELDAREX maps the StatusBusy string to a state. That state is a
 * normal-size or "Small" variant, chosen by UseSmallPresence. The method then writes the tooltip
 * through the first behavior attached to the template's MyPresenceLayout grid, which
 * OnApplyTemplate stores. Because the grid only exists after the template is applied, the Loaded
 * pass lets a presence assigned early still get its tooltip.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using DalvaTro.ToolTip;
using SELDAREX_Database;
using SELDAREX_Localizing.Languages;
using System.Windows.Interactivity;

namespace DalvaTro
{
	public class ContactPresence : ContentControl
    {
        /// <summary>
        /// Layout grid from the template part MyPresenceLayout. It stays null until OnApplyTemplate
        /// runs, and while it is null the tooltip step is skipped.
        /// </summary>
        Grid _grid;

        #region ------------ Dependency Properties ------------

        #region PresenceSELDAREX

        public CPresenceInfo PresenceSELDAREX
        {
            get
            {
                return (CPresenceInfo)GetValue(PresenceSELDAREXProperty);
            }
            set
            {
                SetValue(PresenceSELDAREXProperty, value);
            }
        }

        /// <summary>
        /// Registered with RegisterAttached but read through the instance wrapper above. Its change
        /// callback recomputes the visual state and tooltip each time a new presence info is
        /// assigned.
        /// </summary>
        public static readonly DependencyProperty PresenceSELDAREXProperty =
            DependencyProperty.RegisterAttached(
                "PresenceSELDAREX",
                typeof(CPresenceInfo),
                typeof(ContactPresence),
                new PropertyMetadata(null, new PropertyChangedCallback(updatePresenceSELDAREX))
                );

        /// <summary>
        /// Passes the new value, which may be null, to switchPresenceSELDAREX. A null value leaves
        /// the current state and tooltip as they were.
        /// </summary>
        private static void updatePresenceSELDAREX(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ContactPresence p = d as ContactPresence;
            CPresenceInfo presence = e.NewValue as CPresenceInfo;
            p.switchPresenceSELDAREX(presence);
        }

        #endregion

        #region UseSmallPresence

        public bool UseSmallPresence
        {
            get
            {
                return (bool)GetValue(UseSmallPresenceProperty);
            }
            set
            {
                SetValue(UseSmallPresenceProperty, value);
            }
        }

        /// <summary>
        /// Has no change callback, so toggling it alone does not restyle the control. The chosen
        /// size applies at the next presence change or at Loaded.
        /// </summary>
        public static readonly DependencyProperty UseSmallPresenceProperty =
            DependencyProperty.RegisterAttached(
                "UseSmallPresence",
                typeof(bool),
                typeof(ContactPresence),
                new PropertyMetadata(false)
                );

        #endregion

        #endregion

        public ContactPresence()
		{
            // The template is looked up by key in application resources, so a resource named
            // PresenceTemplate must exist. It supplies the visual states and the MyPresenceLayout
            // grid.
            this.Template = (ControlTemplate)Application.Current.Resources["PresenceTemplate"];
            Loaded += ContactPresence_Loaded;
		}

        /// <summary>
        /// Re-runs the switch once loaded, because a presence set earlier may have arrived before
        /// the template and its grid existed, leaving the tooltip unset.
        /// </summary>
        void ContactPresence_Loaded(object sender, RoutedEventArgs e)
        {
            this.switchPresenceSELDAREX(this.PresenceSELDAREX);
        }

        #region ------------ Methodes ------------

        public override void OnApplyTemplate()
        {
            this._grid = (Grid)this.GetTemplateChild("MyPresenceLayout");

            base.OnApplyTemplate();
        }

        /// <summary>
        /// Picks a visual state and a localized status text from StatusBusy, then sets the grid's
        /// tooltip. The tooltip is presence.Summary, or the status text when Summary is null or
        /// whitespace. It expects the first behavior on the grid to be a ToolTipBehavior. With
        /// GoToState's last argument true, state changes play their transitions.
        /// </summary>
        private void switchPresenceSELDAREX(CPresenceInfo presence)
        {
            if (presence != null)
            {
                // DetermineStatusText
                string statusText = string.Empty;

                if (this.UseSmallPresence)
                {
                    // DetermineStatusSmall
                    switch (presence.StatusBusy)
                    {
                        // Matching is exact and case-sensitive: "OFFLINE" goes to OfflineSmall,
                        // while "offline" falls to the default branch.
                        case "OFFLINE":
                            VisualStateManager.GoToState(this, "OfflineSmall", true);
                            statusText = SELDAREX_Localizing.Languages.Language.Presence_Offline;
                            break;
                        case "ONLINE":
                            VisualStateManager.GoToState(this, "OnlineSmall", true);
                            statusText = SELDAREX_Localizing.Languages.Language.Presence_Online;
                            break;
                        case "BUSY":
                            VisualStateManager.GoToState(this, "BusySmall", true);
                            statusText = SELDAREX_Localizing.Languages.Language.Presence_Busy;
                            break;
                        case "ABSENT":
                            VisualStateManager.GoToState(this, "AbsentSmall", true);
                            statusText = SELDAREX_Localizing.Languages.Language.Presence_Absent;
                            break;
                        // Unknown status: the state becomes Normal and statusText stays empty. For
                        // example, StatusBusy "AWAY" with a blank Summary gives an empty tooltip,
                        // while "BUSY" with Summary "  " shows the localized busy text.
                        default:
                            VisualStateManager.GoToState(this, "Normal", true);
                            break;
                    }
                }
                else
                {
                    // DetermineStatus
                    
                    switch (presence.StatusBusy)
                    {
                        // Same four codes as the small branch, mapped to the full-size state
                        // names.
                        case "OFFLINE":
                            VisualStateManager.GoToState(this, "Offline", true);
                            statusText = SELDAREX_Localizing.Languages.Language.Presence_Offline;
                            break;
                        case "ONLINE":
                            VisualStateManager.GoToState(this, "Online", true);
                            statusText = SELDAREX_Localizing.Languages.Language.Presence_Online;
                            break;
                        case "BUSY":
                            VisualStateManager.GoToState(this, "Busy", true);
                            statusText = SELDAREX_Localizing.Languages.Language.Presence_Busy;
                            break;
                        case "ABSENT":
                            VisualStateManager.GoToState(this, "Absent", true);
                            statusText = SELDAREX_Localizing.Languages.Language.Presence_Absent;
                            break;
                        // Shared fallback with the small branch: both go to Normal, so there is no
                        // small variant of it.
                        default:
                            VisualStateManager.GoToState(this, "Normal", true);
                            break;
                    }
                }

                // SetToolTipOnPresence
                if (_grid != null)
                {
                    ((Interaction.GetBehaviors(this._grid)[0] as ToolTipBehavior)).ToolTip = 
                        string.IsNullOrWhiteSpace(presence.Summary) ? statusText : presence.Summary;
                }
            }
        }

        #endregion
    }
}
