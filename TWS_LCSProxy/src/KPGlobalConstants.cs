namespace TWS_LCSProxy
{
    /// <summary>
    /// Texts of the CSTA-XML messages the gateway writes itself (KPSystemStatus): the XML
    /// declaration that starts each message and the ECMA-323 edition 3 namespace.
    /// </summary>
    public static class KPGlobalConstants
    {
        public const string CSTAp3XMLns_XSI = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";
        public const string CSTAp3XMLns = "http://www.ecma-international.org/standards/ecma-323/csta/ed3";
    }
}
