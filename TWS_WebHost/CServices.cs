using TWS_Interfaces;

namespace TWS_WebHost
{
    /// <summary>
    /// The web services of the suite, under http://127.0.0.1:&lt;WebPort&gt;. A new WCF service is one
    /// line in Wcf; a new asmx is one line in Asmx and its markup in TWS_WebHost.csproj (copied
    /// into this program's folder, which is the root of the web application /tws).
    /// </summary>
    internal static class CServices
    {
        public static readonly CWcfService[] Wcf =
        {
            new CWcfService(typeof(SelraLin.SelraLin), typeof(IAdminService), "/tws/SelraLin/SelraLin.svc"),
            new CWcfService(typeof(BelmeRa.BelmeRa), typeof(IUserService), "/tws/BelmeRa/BelmeRa.svc"),
            new CWcfService(typeof(BelmeRa.BelmeRa_Auth), typeof(IUserService), "/tws_auth/BelmeRa/BelmeRa.svc"),
            new CWcfService(typeof(Telvirex.TWS.MediaService.MediaWebSvc), typeof(IMediaService), "/tws/BelmeVo/BelmeVo.svc"),
            new CWcfService(typeof(Telvirex.TWS.MediaService.AudioWebSvc), typeof(IAudioService), "/tws/BelmeVo/TWS_AudioWebSvc.svc"),
            new CWcfService(typeof(SytaTec.SytaTec), typeof(SytaTec.IToolkitWebSvc), "/tws/SytaTec/SytaTec.svc"),
        };

        public static readonly string[] Asmx =
        {
            "/tws/SelraLin/SelraLin.asmx",
            "/tws/TWS_RulesWebSvc/TWS_RulesWebSvc.asmx",
            "/tws/LorbeLix/PBX_Directories.asmx",
        };
    }
}
