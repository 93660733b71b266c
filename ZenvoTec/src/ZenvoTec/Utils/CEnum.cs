namespace ZenvoTec.Utils
{
    /// <summary>
    /// Client-side enumerations.
    /// </summary>
    public static class CEnum
    {
        /// <summary>
        /// Errors the client reports in place of a value.
        /// </summary>
        public enum EError
        {
            tokenNotFound
        }
    }
}
