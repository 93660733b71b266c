/*
 * Loads the response panel markup and records the instance in ViewModelLocator.Debug as
 * ResponseWindow. The finalizer removes that record. Any exception in either step is swallowed
 * without logging.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using ZenvoTec;

namespace AlriMex.Conversations.View
{
    public partial class ResponseWindow : UserControl
    {
        public ResponseWindow()
        {
            try
            {
                ViewModelLocator.Debug.Add("ResponseWindow");
                InitializeComponent();
            }
            catch { }
        }

        ~ResponseWindow()
        {
            try
            {
                ViewModelLocator.Debug.Destroy("ResponseWindow");
            }
            catch { }
        }
    }
}
