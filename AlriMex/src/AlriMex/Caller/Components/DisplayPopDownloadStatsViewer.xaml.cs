/*
 * Shows download progress in a progress bar, switching between an indeterminate animation and a
 * set value whenever ChangeValue is called.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
namespace AlriMex.Caller.Components
{
    public partial class DisplayPopDownloadStatsViewer : UserControl
    {
        #region Constructor

        public DisplayPopDownloadStatsViewer()
        {
            InitializeComponent();
        }

        #endregion
        #region Public
        /// <summary>
        /// A null value means the progress is unknown, so the bar animates indeterminately.
        /// Otherwise the bar is made determinate before its value is set.
        /// </summary>
        public void ChangeValue(double? value)
        {
            if (value == null)
            {
                progressBar.IsIndeterminate = true;
            }
            else
            {
                progressBar.IsIndeterminate = false;
                progressBar.Value = (double)value;
            }
        }
        #endregion
    }
}
