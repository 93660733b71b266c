/*
 * Computes audio and video channel licence counts by pairing licensed totals from
 * CSecurityManagerSvc with device counts summed over CBotsGroup records in the database. Groups
 * whose ApplicationGuid is VIS count as video, and every other group counts as audio. When audio
 * usage goes over its licences and the overflow fits in the unused video licences, that overflow
 * is moved from the audio used count to the video used count. Every method logs any exception and
 * returns -100, and callers return -100 whenever any input is -100. Each public query recomputes
 * from scratch, calling the service and database again.
 */
#region << Using >>

using System;
using System.Linq;

using TWS_Constants;
using SelleNia;
using TWS_Database;
using TWS_Interfaces;
using TWS_Logger;
using System.Windows.Forms;
using SelleNia;
using System.Runtime.CompilerServices;

#endregion

namespace TWS_SecurityController
{
    public class CChannelLicencesManager
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetAudioChannelAvailableCount()
        {
            try
            {
                // The audio total is read at the position AudioReceiver holds in
                // LicencedApplications, so the licence sequence and the application list must be
                // in the same order.
                return new CSecurityManagerSvc().GetAvailableLicences()[CLicencesManager.Instance.LicencedApplications.IndexOf(CTwsApplicationsBotsNames.AudioReceiver)];
            }
            catch (Exception Ex)
            {
                CLogger.Error(Ex);
                return -100;
            }
        }

        private static int GetAudioChannelCountUsed()
        {
            try
            {
                // Holds one device count per non-VIS group. An empty table gives an empty array,
                // which sums to 0.
                var audioDeviceGuids = CContext.Database.Queryable<CBotsGroup>().Where(t => t.ApplicationGuid != CTwsApplicationsGuids.VIS).Select(t => t.Devices.Count).ToArray();

                return audioDeviceGuids.Sum();
            }
            catch (Exception Ex)
            {
                CLogger.Error(Ex);
                return -100;
            }
        }
        /// <summary>
        /// Gives the audio overflow, used minus licensed. A positive value means more audio devices
        /// than audio licences. For example, 12 used and 10 licensed gives 2, while 8 used and 10
        /// licensed gives -2.
        /// </summary>
        private static int CalcIndexAfterMasterToSlaveConvertation()
        {
            try
            {
                var usedCount = GetAudioChannelCountUsed();
                var availableCount = GetAudioChannelAvailableCount();

                if (usedCount == -100 || availableCount == -100)
                    return -100;

                return usedCount - availableCount;
            }
            catch (Exception Ex)
            {
                CLogger.Error(Ex);
                return -100;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetAudioChannelUsedCount()
        {
            try
            {
                var usedCount = GetAudioChannelCountUsed();
                var indexAfterMasterToSlaveConvertation = CalcIndexAfterMasterToSlaveConvertation();
                var videoFreeChannelsCount = CalcVideoChannelIndexNotInUseOnAudioChannelConvertation();

                if (usedCount == -100 || indexAfterMasterToSlaveConvertation == -100 || videoFreeChannelsCount == -100)
                    return -100;

                // The overflow is shifted only if all of it fits in free video licences. With
                // audio 12 used and 10 licensed, and video 3 used and 5 licensed, the overflow is
                // 2 and the video headroom is 2, so 12 becomes 10. With 13 audio used, the
                // overflow is 3, nothing shifts, and the result stays 13.
                if (indexAfterMasterToSlaveConvertation > 0 && indexAfterMasterToSlaveConvertation <= videoFreeChannelsCount)
                    usedCount -= indexAfterMasterToSlaveConvertation;

                return usedCount;
            }
            catch (Exception Ex)
            {
                CLogger.Error(Ex);
                return -100;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetAudioChannelFreeCount()
        {
            try
            {
                var audioChannelAvailableCount = GetAudioChannelAvailableCount();
                var audioChannelUsedCount = GetAudioChannelUsedCount();
                var vISFreeCount = GetVideoChannelFreeCount();

                if (audioChannelAvailableCount == -100 || audioChannelUsedCount == -100 || vISFreeCount == -100)
                    return -100;

                // Unused video licences add to the audio free count. In the example above, this
                // gives 10 - 10 + 0 = 0, because the video free count already includes the 2
                // shifted channels.
                return audioChannelAvailableCount - audioChannelUsedCount + vISFreeCount;
            }
            catch (Exception Ex)
            {
                CLogger.Error(Ex);
                return -100;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetVideoChannelAvailableCount()
        {
            try
            {
                return new CSecurityManagerSvc().GetAvailableLicences()[CLicencesManager.Instance.LicencedApplications.IndexOf(CTwsApplicationsBotsNames.VIS)];
            }
            catch (Exception Ex)
            {
                CLogger.Error(Ex);
                return -100;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int GetVideoChannelCountUsed()
        {
            try
            {
                var vISDeviceGuids = CContext.Database.Queryable<CBotsGroup>().Where(t => t.ApplicationGuid == CTwsApplicationsGuids.VIS).Select(t => t.Devices.Count).ToArray();

                return vISDeviceGuids.Sum();
            }
            catch (Exception Ex)
            {
                CLogger.Error(Ex);
                return -100;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetVideoChannelUsedCount()
        {
            try
            {
                var usedCount = GetVideoChannelCountUsed();
                var indexAfterMasterToSlaveConvertation = CalcIndexAfterMasterToSlaveConvertation();
                var videoFreeChannelsCount = CalcVideoChannelIndexNotInUseOnAudioChannelConvertation();

                if (usedCount == -100 || indexAfterMasterToSlaveConvertation == -100 || videoFreeChannelsCount == -100)
                    return -100;

                // This mirrors the subtraction in GetAudioChannelUsedCount under the same
                // condition. The audio and video used counts therefore still add up to the raw
                // device totals.
                if (indexAfterMasterToSlaveConvertation > 0 && indexAfterMasterToSlaveConvertation <= videoFreeChannelsCount)
                    usedCount += indexAfterMasterToSlaveConvertation;
                return usedCount;
            }
            catch (Exception Ex)
            {
                CLogger.Error(Ex);
                return -100;
            }
        }
        /// <summary>
        /// Raw video headroom, ignoring any shifted audio overflow. It caps how much overflow may
        /// move.
        /// </summary>
        private static int CalcVideoChannelIndexNotInUseOnAudioChannelConvertation()
        {
            try
            {
                var videoChannelAvailableCount = GetVideoChannelAvailableCount();
                var usedVideoChannelCount = GetVideoChannelCountUsed();

                if (videoChannelAvailableCount == -100 || usedVideoChannelCount == -100)
                    return -100;

                return videoChannelAvailableCount - usedVideoChannelCount;
            }
            catch (Exception Ex)
            {
                CLogger.Error(Ex);
                return -100;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetVideoChannelFreeCount()
        {
            try
            {
                var videoChannelAvailableCount = GetVideoChannelAvailableCount();
                var videoChannelUsedCount = GetVideoChannelUsedCount();

                if (videoChannelAvailableCount == -100 || videoChannelUsedCount == -100)
                    return -100;

                // In the example, this gives 5 - (3 + 2) = 0.
                return videoChannelAvailableCount - videoChannelUsedCount;
            }
            catch (Exception Ex)
            {
                CLogger.Error(Ex);
                return -100;
            }
        }
    }
}
