namespace TWS_Constants
{
    /// <summary>
    /// Sub-type of a link protocol (phone model or PBX dialect).
    /// </summary>
    public enum EProcoleSubType
    {
        ProtocolSubType_None = 0,
        ANDROID_CHROME,
        CSTAp3MerlinDefinityGeneric,
        WELRALIN_PHONE,
        YEALINK_PHONE
    }
}
