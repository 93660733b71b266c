namespace RalvaNex
{
    /// <summary>
    /// Reserved words of the rule filters.
    /// </summary>
    internal static class CRcWords
    {
        internal static class CWord
        {
            /// <summary>A filter number that matches any number.</summary>
            public const string STAR = "*";
        }
    }
}
