using System;

namespace TWS_Constants
{
    /// <summary>
    /// Names of the contact search parameters, as stored in the parameter records and read
    /// through the parameters controller.
    /// </summary>
    public static class EParameterID
    {
        public const String eMaxContactsBySearch = "MaxContactsBySearch";
        public const String eSearchIndirectSearchEnabled = "SearchIndirectSearchEnabled";
        public const String eSearchOnContactsWithoutPhonesApplicationEnabled = "SearchOnContactsWithoutPhonesApplicationEnabled";
        public const String eSearchOnlyReturnWithOurParticularContacts = "SearchOnlyReturnWithOurParticularContacts";
    }
}
