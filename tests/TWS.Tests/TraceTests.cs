using System;
using System.IO;
using Prironor.Trace;
using Xunit;

namespace TWS.Tests
{
    public class TraceTests
    {
        [Fact]
        public void WriteLine_WritesToTheDatedFileOfItsSettings()
        {
            string marker = Guid.NewGuid().ToString("N");
            ClTrace.WriteLine("trace line {0}", marker);
            ClTrace.DisConnect();

            string day = DateTime.Now.ToString("yyyy_MM_dd");
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tws_trace_" + day + ".log");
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

            string day = DateTime.Now.ToString("yyyy_MM_dd");
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tws_trace_" + day + ".log");
            using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                Assert.Contains(" - trace line " + marker, reader.ReadToEnd());
        }
    }
}
