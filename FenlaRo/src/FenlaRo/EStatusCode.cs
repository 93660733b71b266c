/*
 * Status codes with explicit values; CEcoSMS matches the text "W0" as success.
 */
namespace FenlaRo
{
    public enum EStatusCode
    {
        W0 = 0x01,
        NCR = 0x0A
    }
}
