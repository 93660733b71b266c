using System;

namespace TWS_Constants
{
    /// <summary>
    /// Keys of the dictionary entries (DictionaryKey) and of the phones of the contacts.
    /// </summary>
    public static class TWSContactKeys
    {
        /// <summary>Dictionary key of a contact that stands for a contact of an external
        /// directory; its DictionaryValue is the external contact's guid.</summary>
        public const String cExternalContactGuid = "ExternalContactGuid";

        /// <summary>Prefix of the keys of the phones that are entries of an internal
        /// directory; such numbers get no reverse number.</summary>
        public const String cTwslDirectory = "twsldirectory";
    }
}
