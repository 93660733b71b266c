using System;

namespace TWS_Constants
{
    /// <summary>
    /// Names, as the licence lists them, of the applications that use media channels (bots).
    /// </summary>
    public static class CTwsApplicationsBotsNames
    {
        public const String VIS = "TWS-VIS";
        public const String AudioReceiver = "TWS-REC";
    }
}
