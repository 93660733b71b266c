using System;
using System.Linq;
using TWS_Constants;
using TWS_Database;
using Telvirex.TWS.GenericClass;
using SelleNia;

namespace EmptyClass
{
    /// <summary>
    /// A device of the call recorder: the user's device, its recording settings and the state of
    /// the call and of the record in progress.
    /// </summary>
    public class CRDevice
    {
        public string Number { get; set; }
        public string DomainGuid { get; set; }
        public string TokenGuid { get; set; }
        public CContact User { get; set; }
        public CDevice Device { get; set; }
        public bool Enabled { get; set; }

        public ERecordingMode RecordMode { get; set; }
        public ERecordingType RecordType { get; set; }
        public bool RulesForManualRecords { get; set; }
        public CRecordingRules RecordingRules { get; set; }

        public CRDeviceRecord Record { get; set; }
        public bool IsRecording { get; set; }
        public bool IsTryingToRecord { get; set; }
        public bool IsRecordPaused { get; set; }
        public bool IsServerDisconnected { get; set; }

        public CGenericCCo ActiveCCo { get; set; }
        public CGenericCCo CurrentReceivedCCo { get; set; }
        public EConnectionState ActiveState { get; set; }
        public EConnectionState RecordedCCoState { get; set; }
        public EConnectionState ReceivedCCoActiveState { get; set; }
        public ECCoState CCoState { get; set; }
        public EConnectionDirection CallDirection { get; set; }
        public string CCoRecordedId { get; set; }
        public string CallRecordedId { get; set; }
        public string LinkedCCoId { get; set; }
        public string LastLinkedCCoId { get; set; }

        public string ActiveUser { get; set; }
        public string ActiveUser2 { get; set; }
        public string INTUser2 { get; set; }
        public string MSRUser { get; set; }

        public CRDevice()
        {
            Record = new CRDeviceRecord();
            ActiveState = EConnectionState.Unknown;
            CCoRecordedId = string.Empty;
            CallRecordedId = string.Empty;
        }

        /// <summary>
        /// A new record for the next recording of this device.
        /// </summary>
        public void InitDevice()
        {
            Record = new CRDeviceRecord();
            Record.Guid = System.Guid.NewGuid().ToString();
            Record.MediaFile = new CMediaFile();
            Record.MediaFile.Guid = Record.Guid;
            Record.MediaFile.DirectoryTemp = System.IO.Path.GetTempPath();
            IsRecordPaused = false;
        }

        /// <summary>
        /// The file the record of this device is written to.
        /// </summary>
        public string GetNewRecordFile()
        {
            return System.IO.Path.Combine(Record.MediaFile.DirectoryTemp, Record.Guid + ".wav");
        }

        /// <summary>
        /// The users of the active connection of this device's call.
        /// </summary>
        public CGenericUser[] GetUsersFromActiveConnection()
        {
            if (ActiveCCo == null || ActiveCCo.m_Connections == null)
                return new CGenericUser[0];

            CGenericConnection connection = ActiveCCo.m_Connections.FirstOrDefault(c => c != null && c.m_deviceNumber == Number) ?? ActiveCCo.m_Connections.FirstOrDefault(c => c != null);
            return connection != null && connection.m_Users != null ? connection.m_Users : new CGenericUser[0];
        }

        /// <summary>
        /// Marks the record as started: the call it belongs to and the start time.
        /// </summary>
        public void SetStartValues()
        {
            Record.Start = DateTime.Now;
            if (CurrentReceivedCCo != null)
                CCoRecordedId = CurrentReceivedCCo.m_ccoId;
        }

        public void SetRecordValues()
        {
            IsRecording = true;
            RecordedCCoState = ActiveState;
        }

        /// <summary>
        /// The other party of the recorded call.
        /// </summary>
        public void SetRemoteUserValues()
        {
            Record.RemoteUser = string.IsNullOrEmpty(MSRUser) ? ActiveUser : MSRUser;
        }

        public void SetDurationValues(long recordTimeMilliseconds)
        {
            Record.DurationMilliseconds = recordTimeMilliseconds;
        }

        /// <summary>
        /// The guid of the last record of a user, null when there is none.
        /// </summary>
        public static string GetLastRecordId(string userGuid)
        {
            return CContext.Database.Queryable<CMediaFile>().Where(m => m.OwnerGuid == userGuid && m.ApplicationGuid == CTwsApplicationsGuids.REC).ToList().OrderByDescending(m => m.DateStart).Select(m => m.Guid).FirstOrDefault();
        }
    }
}
