namespace ZenvoTec.Utils
{
    /// <summary>
    /// The screens the client's windows are placed on.
    /// </summary>
    public class CDisplayInfo
    {
        /// <summary>
        /// Reads the screens again. The library has no windows, so there is nothing to read.
        /// </summary>
        public static void Refresh()
        {
        }
    }
}
