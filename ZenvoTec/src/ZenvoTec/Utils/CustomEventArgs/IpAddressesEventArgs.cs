/*
 * Event data that carries an array of strings in its Ips property, with no checks on them.
 */
using System;

namespace ZenvoTec.Utils.CustomEventArgs
{
    public class IpAddressesEventArgs : EventArgs
    {
        public string[]  Ips { get; set; }
    }
}
