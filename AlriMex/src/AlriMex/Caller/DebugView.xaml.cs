/*
 * A view with one button whose handler forces an immediate garbage collection on demand.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace AlriMex.Caller
{
    public partial class DebugView : UserControl
    {
        #region Constructor

        public DebugView()
        {
            InitializeComponent();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// GC.Collect with no arguments forces a blocking collection of every generation.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            GC.Collect();

        }
        #endregion
    }
}
