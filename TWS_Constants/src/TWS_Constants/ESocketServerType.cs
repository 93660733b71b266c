namespace TWS_Constants
{
    /// <summary>
    /// Kind of socket server or client a connection belongs to: the event server's listeners
    /// (030) and the kinds of CGenericSocketClient (035) the servers use to reach it.
    /// </summary>
    public enum ESocketServerType
    {
        NO_SERVER_TYPE,
        Events,
        Event = Events,
        EventsGZip,
        AllEvents,
        AllEventsTMP,
        EventsRmt,
        Supervision,
        ModelFeedServer,
        ModelStreamServer,
        ModelWebFeedServer,
        ModelActionServer,
        SipServer,
        RECV_EVENT_SERVER,
        RECORDER,
        FACADE,
        SCRIPTS_MANAGER,
        esstTCPMultiClientTimoutFirstReceive
    }
}
