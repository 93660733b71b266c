using System;

namespace TWS_Constants
{
    /// <summary>
    /// Keys of the contact infos (phones, e-mails...).
    /// </summary>
    public static class TWSContactInfoKeys
    {
        /// <summary>Prefix of the keys of the fax numbers.</summary>
        public const String cFax = "fax";
    }
}
