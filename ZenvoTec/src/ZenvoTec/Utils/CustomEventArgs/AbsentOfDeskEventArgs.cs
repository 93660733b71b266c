/*
 * Event data that carries a single flag saying whether the user is away from the desk.
 */
using System;

namespace ZenvoTec.Utils.CustomEventArgs
{
    public class AbsentOfDeskEventArgs : EventArgs
    {
        public bool IsAbsent { get; set; }
    }
}
