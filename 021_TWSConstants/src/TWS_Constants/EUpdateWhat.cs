namespace TWS_Constants
{
    /// <summary>
    /// Members take implicit values from their order, so new kinds go at the end; inserting or
    /// reordering shifts every later number and breaks any stored or exchanged numeric value.
    /// </summary>
    public enum EUpdateWhat
    {
        LicenceLimitOverflow,
        UsersCache,
        SomethingsCache,
        Group_UPDATE,
        Group_DELETE,
        User_UPDATE,
        User_DELETE,
        Domain_UPDATE,
        Domain_DELETE,
        PhoneQueue_UPDATE,
        PhoneQueue_DELETE,
        BotsGroup_UPDATE,
        BotsGroup_DELETE,
        IntercomGroup_UPDATE,
        IntercomGroup_DELETE,
        Directory_UPDATE,
        Directory_DELETE,
        PbxLinksCsta_UPDATE,
        PbxLinksCsta_DELETE,
        PbxLinksVtixml_UPDATE,
        PbxLinksVtixml_DELETE,
        PbxLinksAtcp3_UPDATE,
        PbxLinksAtcp3_DELETE,
        PbxLinksSip_UPDATE,
        PbxLinksSip_DELETE,
        PbxLinksTelenor_UPDATE,
        PbxLinksTelenor_DELETE,
        DirectoryServerIntelligate_UPDATE,
        DirectoryServerIntelligate_DELETE,
        Directory_SYNC,
        DirectoryServerA5000_UPDATE,
        DirectoryServerA5000_DELETE,
        RccConnection_UPDATE,
        RccConnection_DELETE,
        DialingPlan_UPDATE,
        DialingPlan_DELETE,
        GlobalPhoneAlias_UPDATE,
        BlackList_UPDATE,
        Favorite_Sync,
        Parameter,
        Company_UPDATE,
        Company_DELETE,
        /// <summary>
        /// CREATE kinds sit after the older UPDATE and DELETE kinds instead of beside them, which
        /// keeps the earlier numbers unchanged.
        /// </summary>
        PbxLinksCsta_CREATE,
        PbxLinksAtcp3_CREATE,
        PbxLinksVtixml_CREATE,
        PbxLinksSip_CREATE,
        User_CREATE,
        PhoneQueue_CREATE,
        User_SUPERVISION_UPDATE,
        CloudCompany_CREATE,
        CloudCompany_UPDATE,
        CloudCompany_DELETE,
        ContactsList_UPDATE
    }
}
