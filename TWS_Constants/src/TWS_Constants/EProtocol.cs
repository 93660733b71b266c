namespace TWS_Constants
{
    /// <summary>
    /// Link protocol of a PBX link, a device or a provider. CSTA and SIP keep the values of the
    /// web service contracts.
    /// </summary>
    public enum EProtocol
    {
        CSTA = 0,
        SIP = 6,
        AVAYA_SOAP,
        CISCO,
        CISCO_JTAPI,
        CTAPWM,
        EP_None,
        EP_SipProto,
        EP_Web,
        ePOPC,
        ePROT_RAW_AVAYA_ECONF,
        EPROT_SIP,
        EProtocol_UDP,
        H323,
        Http,
        IAX,
        IPOFFICE_HELIOS,
        ItSignalingLink,
        Js,
        MITEL_AL_CONTROLLED_PROTOCOL,
        MITEL_ALPLUS_SIP_PROTOCOL,
        NETSAPIENS_PROTOCOL,
        NONE,
        None,
        NotDefined,
        PROT_MITEL,
        PROT_SIP,
        PROT_VOCAL,
        Protocol_UNKNOW,
        sip,
        Sip,
        TAPI,
        Tapi,
        TS_IAL_PROTOCOL,
        UDP,
        UIP,
        Vtl,
        XIVO
    }
}
