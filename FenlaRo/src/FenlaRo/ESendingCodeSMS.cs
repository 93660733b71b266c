/*
 * Ways of sending a code by SMS, using default numbering.
 */
namespace FenlaRo
{
    public enum ESendingCodeSMS
    {
        SendInSMS,
        SendNewSMS,
        SendInSMSOnce,
        SendNewSMSOnce
    }
}
