/*
 * Shows a message box at most once, guarded by a static flag, with text fetched from the resource
 * string store.
 */
using System.Windows.Forms;

namespace EventServerInterface.Runtime {
    internal class NoticeDisplay {
        private static bool noticeShown;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ShowNotice() {
            if (!noticeShown) {
                // Set before showing, so later calls do nothing even if display fails.
                noticeShown = true;
                try {
                    // Exceptions from the lookup or the message box are swallowed, and the flag
                    // stays set.
                    MessageBox.Show(EventServerInterface.Resources.StringStore.GetString(16536));
                } catch { }
            }
        }
    }
}
