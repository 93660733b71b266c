/*
 * A search-bar control whose constructor swallows any exception thrown while loading its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace AlriMex.Components
{
    public partial class DisplaySearchBar : UserControl
    {
        #region Constructor

        public DisplaySearchBar()
        {
            try
            {
                // If InitializeComponent throws, the error is discarded and construction still
                // completes.
                InitializeComponent();
            }
            catch
            {
                return;
            }
        }

        #endregion
    }
}
