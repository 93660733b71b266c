using System;
using System.IO;
using Prironor.Trace;
using Xunit;

namespace TWS.Tests
{
    public class TraceTests
    {
        static string TraceFileOfToday()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tws_trace_" + DateTime.Now.ToString("yyyy_MM_dd") + ".log");
        }

        [Fact]
        public void WriteLine_WritesToTheDatedFileOfItsSettings()
        {
            string marker = Guid.NewGuid().ToString("N");
            ClTrace.WriteLine("trace line {0}", marker);
            ClTrace.DisConnect();

            string file = TraceFileOfToday();
            Assert.True(File.Exists(file), file);
            Assert.Contains(" - trace line " + marker, File.ReadAllText(file));
        }

        [Fact]
        public void WriteLine_AfterDisConnectAndReConnect_WritesToTheDatedFileAgain()
        {
            ClTrace.DisConnect();
            ClTrace.ReConnect();
            string marker = Guid.NewGuid().ToString("N");
            ClTrace.WriteLine("trace line {0}", marker);

            string file = TraceFileOfToday();
            using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                Assert.Contains(" - trace line " + marker, reader.ReadToEnd());
        }
    }
}
