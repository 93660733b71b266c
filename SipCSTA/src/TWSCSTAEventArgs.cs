/*
 * Wraps an APDU string in the event args passed to SendTWSCSTAPDU, and the field is read-only.
 */
using System;

namespace SipCSTA
{
public class TWSCSTAEventArgs : EventArgs
{
    private readonly string apduStr;

    public TWSCSTAEventArgs(string apduStr)
    {
        this.apduStr = apduStr;
    }

    public string getApduStr() {
        return apduStr;
    }
}
}
