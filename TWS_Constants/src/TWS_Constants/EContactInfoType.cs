namespace TWS_Constants
{
    public enum EContactInfoType
    {
        INFO = 0,
        PHONE = 1,
        Phone = PHONE,
        Mobile = 2,
        EMAIL = 4,
        Email = EMAIL,
        URL = 5,
        Url = URL,
        ADDRESS = 6,
        Address = ADDRESS,
        NONE = 7,
        BUSSINESS = 8,
        CUSTOM = 9,
        FAX = 10,
        Fax = FAX,
        fax = FAX,
        HOME = 11,
        OTHER = 12,
        pager = 13,
        PHONE_HOME = 14,
        PHONE_WORK = 15,
        PhoneFixedLine = 16,
        PhoneMobile = 17,
        Private = 18,
        Social = 19,
        TELEPHONE = 20,
        Telephone = TELEPHONE,
        TYPE = 21,
        UID = 22,
        unknow = 23
    }
}
