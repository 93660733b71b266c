namespace TWS_Constants
{
    /// <summary>
    /// Products that can be bought for a cloud company.
    /// </summary>
    public enum EProducts
    {
        TWS_API,
        TWS_LYNC,
        TWS_PRO,
        TWS_PRO_PLUS,
        TWS_SAT,
        TWS_SOFTPHONE,
        TWS_USER_MONITORING
    }
}
