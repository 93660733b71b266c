namespace Telvirex.TWS.Server.VTI
{
    /// <summary>POPC protocol versions the exchange announces (m_PbxVersion).</summary>
    public static class PopcPbxVersion
    {
        /// <summary>First version with the extended connection request (supervision mode, RTP
        /// payload handling, new media parameters).</summary>
        public const int pbID1280 = 1280;
    }

    public enum PopcCodingType
    {
        typePCM = 0
    }

    public enum PopcCodingMode
    {
        modeNormal = 0
    }

    public enum PopcDistantEncodingLaw
    {
        aLaw = 0,
        g711 = 1
    }

    public enum PopcSupervisionParamsMode
    {
        supervisionModeNonDefault = 1
    }

    public enum PopcRtpPayloadHandling
    {
        payloadHandlingTransmission = 1
    }

    /// <summary>Status sent with a service release.</summary>
    public enum PopcSlibStatus
    {
        slibIdleGranted = 0
    }
}
