/*
 * Message rejection and reply modes, numbered explicitly from zero to four.
 */
namespace FenlaRo
{
    public enum ERejectSMSType
    {
        Receive = 0,
        ReceiveButReplyIfNoCode = 1,
        RejectAndReplyIfNoCode = 2,
        RejectIfNoCode = 3,
        SendSMSOnly = 4

    }
}
