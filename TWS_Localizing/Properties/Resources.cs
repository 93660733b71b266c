namespace TWS_Localizing.Properties
{
    public static class Resources
    {
        /// <summary>
        /// A rule label written as a bracketed key ("[Key]") is replaced by the key's text in the
        /// default language; any other label is returned unchanged. The domain guid is accepted
        /// for the callers' signature; texts are not set per domain.
        /// </summary>
        public static string ChangeFacultativeRuleLabelFromDomain(string domainGuid, string label)
        {
            if (string.IsNullOrEmpty(label) || label.Length < 3 || label[0] != '[' || label[label.Length - 1] != ']')
                return label;
            string key = label.Substring(1, label.Length - 2);
            return LangHelper.GetString(LangHelper.DefaultCulture, key, label, string.Empty);
        }
    }
}
