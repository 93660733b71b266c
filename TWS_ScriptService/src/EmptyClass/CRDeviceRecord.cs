using System;
using TWS_Database;

namespace EmptyClass
{
    /// <summary>
    /// The record in progress on a recorder device.
    /// </summary>
    public class CRDeviceRecord
    {
        public string Guid { get; set; }
        /// <summary>The id the recording server gave the record; empty when none runs.</summary>
        public string RecordingID { get; set; }
        public CMediaFile MediaFile { get; set; }
        public DateTime Start { get; set; }
        public string RemoteUser { get; set; }
        public long DurationMilliseconds { get; set; }
    }
}
