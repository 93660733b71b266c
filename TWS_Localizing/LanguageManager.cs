namespace TWS_Localizing
{
    /// <summary>
    /// Labels compared against upper-cased state names.
    /// </summary>
    public static class LanguageManager
    {
        /// <summary>
        /// The label of the undefined state, upper-cased.
        /// </summary>
        public static string LabelUndefined
        {
            get { return LangHelper.GetString("LabelUndefined").ToUpperInvariant(); }
        }
    }
}
