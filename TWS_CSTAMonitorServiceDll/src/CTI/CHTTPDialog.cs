namespace Telvirex.TWS.Server.CTI
{
    /// <summary>
    /// One HTTP phone (Yealink, Android) known to its provider: its number, address, model,
    /// firmware and the version of its action URLs.
    /// </summary>
    public class CHTTPDialog
    {
        public string device;
        public string ip;
        public string model;
        public string firmware;
        public int version;
    }

    /// <summary>
    /// One call of an HTTP phone, kept by device and call id; created and updated are ticks.
    /// </summary>
    public class CHTTPConnection
    {
        public string key;
        public string device;
        public string callid;
        public string remote;
        public EHttpState state;
        public long created;
        public long updated;
    }

    /// <summary>
    /// State of a call reported by an HTTP phone's action URLs.
    /// </summary>
    public enum EHttpState
    {
        idle,
        incomming,
        outgoing,
        established,
        hold,
        cleared
    }
}
