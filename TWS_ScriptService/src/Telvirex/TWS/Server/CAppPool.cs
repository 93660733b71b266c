using System;

namespace Telvirex.TWS.Server
{
    /// <summary>
    /// The remote object of a recording server, reached over .NET Remoting. The recording server
    /// is not in the repository; this type gives the script service the proxy's shape, and its
    /// members only run in the recording server.
    /// </summary>
    public class CAppPool : MarshalByRefObject
    {
        public int RemotingTest()
        {
            throw new NotSupportedException("Runs in the recording server.");
        }

        /// <summary>Starts recording a device into a file; returns the record's id.</summary>
        public string StartRecord(string deviceNumber, string deviceIp, string recordFile)
        {
            throw new NotSupportedException("Runs in the recording server.");
        }

        /// <summary>Stops recording a device; returns the record's length in ms, negative on failure.</summary>
        public long StopRecord(string deviceNumber)
        {
            throw new NotSupportedException("Runs in the recording server.");
        }

        /// <summary>Returns 0 on success.</summary>
        public int PauseCurrentRecordByDevice(string deviceNumber)
        {
            throw new NotSupportedException("Runs in the recording server.");
        }

        /// <summary>Returns 0 on success.</summary>
        public int ResumeCurrentRecordByDevice(string deviceNumber)
        {
            throw new NotSupportedException("Runs in the recording server.");
        }
    }
}
