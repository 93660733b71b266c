namespace TWS_Constants
{
    /// <summary>
    /// Identifies the desk agent component.
    /// </summary>
    public struct SDAIdentifier
    {
        /// <summary>
        /// ID of Desk Agent Component 
        /// </summary>
        public static string SDA = "SDA";
    }
}
