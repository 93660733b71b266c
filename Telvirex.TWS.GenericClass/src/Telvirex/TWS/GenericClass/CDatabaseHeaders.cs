namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// Suffixes of the monitor parameters: a monitor reads "&lt;monitor type&gt;" + suffix, e.g.
    /// "CTI:PduTrace". m_DATAFILE and m_SIPDATAFILE end the default names of the files the
    /// monitored devices are saved to.
    /// </summary>
    public static class CDatabaseHeaders
    {
        public const string m_PDUTRACE = ":PduTrace";
        public const string m_RAWPDUTRACE = ":RawPduTrace";
        public const string m_AUTOSTART = ":AutoStart";
        public const string m_SERFILENAME = ":SerFileName";
        public const string m_DATAFILE = "Devices.dat";
        public const string m_SERSIPFILENAME = ":SerSipFileName";
        public const string m_SIPDATAFILE = "SipDevices.dat";
        public const string m_ALERT_ENCODING = ":AlertEncoding";
        public const string m_DO_REVERV_ON_SUPERVISOR = ":DoReverveOnSupervisor";
        public const string m_DELAYED_INFO = ":DelayedInfo";
        public const string m_DELAYED_SUPERVISOR = ":DelayedSupervisor";
        public const string m_CALL_GUID_GENERATOR = ":CallGuidGenerator";
        public const string m_LOGINCOMINGCALL = ":LogIncomingCall";
        public const string m_LOGHISTORY = ":LogHistory";
        public const string m_LOG_EXTERNAL_DB = ":LogExternalDB";
        public const string m_REDLIST = ":RedList";
        public const string m_TOSVALUE = ":TosValue";
        public const string m_AUTOCONNECT_SERVER = ":AutoConnectServer";
        public const string m_AUTOANSWERPICKUPCALL = ":AutoAnswerPickupCall";
        public const string m_AUTOCLEAREDDISCONNECT = ":AutoClearedDisconnect";
        public const string m_WATCHDOGCALL = ":WatchDogCall";
        public const string m_WATCHDOGCALLFAKECONNECTION = ":WatchDogCallFakeConnection";
        public const string m_WATCHDOGCALLFAKEDEVICE = ":WatchDogCallFakeDevice";
        public const string m_WATCHDOGCALLFAKEMAXCALL = ":WatchDogCallFakeMaxCall";
        public const string m_WATCHDOGCALLNUMBERTOCALL = ":WatchDogCallNumberToCall";
    }
}
