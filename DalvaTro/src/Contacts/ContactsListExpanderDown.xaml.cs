/*
 * A toggle-button header that runs one height-adjusting step both when its template grid loads and
 * whenever a "ScaleChanged" notification arrives through the default messenger. The loaded path
 * passes the event's sender grid, while the message path passes the grid kept from the template.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using GalaSoft.MvvmLight.Messaging;

namespace DalvaTro.Contacts
{
    public class MyExpanderDownHeader : ToggleButton
    {
        private Grid _grid;

        /// <summary>
        /// Constructeur public.
        /// </summary>
        public MyExpanderDownHeader()
        {
            // The messenger delivers only messages sent with the "ScaleChanged" token to this
            // instance.
            Messenger.Default.Register<NotificationMessage>(this, "ScaleChanged", onScaleChanged);
        }

        /// <summary>
        /// Méthode permettant de mettre à jour le template.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Kept in a field so onScaleChanged can reach it; it stays null until a template is
            // applied.
            _grid = (Grid)GetTemplateChild("layoutGrid");
            if(_grid != null)
            {
                _grid.Loaded += grid_Loaded;
            }
        }

        private void grid_Loaded(object sender, RoutedEventArgs e)
        {
            var grid = (Grid) sender;
            AdaptHeightGrid(grid);
        }

        private void onScaleChanged(NotificationMessage message)
        {
            AdaptHeightGrid(_grid);
        }

        private void AdaptHeightGrid(Grid grid)
        {
        }
    }
}
