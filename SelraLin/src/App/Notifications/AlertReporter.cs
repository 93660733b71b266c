/*
 * Shows a one-time alert as a message box with text from Messages, and if that throws, writes
 * another Messages text to the current HTTP response when there is one.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Web;

namespace App.Notifications
{
    internal class AlertReporter
    {
        private static bool alertShown = false;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowAlert()
        {
            if (!alertShown)
            {
                // Set before either display attempt, so a failed display is never retried on a
                // later call.
                alertShown = true;
                try
                {
                    MessageBox.Show(Messages.GetString(342));
                }
                catch
                {
                    try
                    {
                        if (HttpContext.Current != null && HttpContext.Current.Response != null)
                        {
                            HttpContext.Current.Response.Write(Messages.GetString(508));
                        }
                    }
                    catch { }
                }
            }
        }
    }
}
