/*
 * Wraps an APDU string for events, and getApduStr returns it exactly as passed, null included.
 */
using System;

namespace SipCSTA
{
public class SipCSTAEventArgs : EventArgs
{
    private string apduStr;

    public SipCSTAEventArgs(string apduStr)
    {
        this.apduStr = apduStr;
    }

    public string getApduStr() {
        return apduStr;
    }
}
}
