using System;

namespace TWS_Constants
{
    /// <summary>
    /// Short names of the applications whose licences are counted by media channels rather than by
    /// users.
    /// </summary>
    public static class CTwsApplicationsShortNames
    {
        /// <summary>Audio sources: the recording server's channels.</summary>
        public const String sAudioSourceShortName = CTwsApplicationsBotsNames.AudioReceiver;
        /// <summary>Video sources: the Vis channels.</summary>
        public const String sVideoSourceShortName = CTwsApplicationsBotsNames.VIS;
    }
}
