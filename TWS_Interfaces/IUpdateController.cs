using System;
using System.Collections.Generic;
using TWS_Constants;
using TWS_Database;

namespace TWS_Interfaces
{
    /// <summary>
    /// Signals changes of the configuration to the processes that subscribed to them.
    /// </summary>
    public interface IUpdateController
    {
        void Subscribe(EUpdateWhat what, Action<string> action);
        void SignalUpdate(EUpdateWhat what);
        void SignalUpdate(EUpdateWhat what, string[] parameters);
        void SignalUpdate(EUpdateWhat what, string parameter, bool trigger = true);
    }
}
