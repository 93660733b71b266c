namespace ObdeTix.TWSP
{
    /// <summary>
    /// Names of the parameters the IP gateway settings are kept under.
    /// </summary>
    public static class TWSParCode
    {
        /// <summary>Registration line of a domain's IP gateway ("... protocol=X ...").</summary>
        public const string IPGATEWAYREGISTERSRV_LINK = "IPGATEWAYREGISTERSRV_LINK";
    }
}
