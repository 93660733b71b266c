/*
 * Starts a Node script that stands in for MongoDB on port 27017 before the tests of the Servers
 * collection run, and kills it after they have all finished. The constructor blocks until the
 * script prints a line starting with listening, or throws after 30 seconds. Test classes pass
 * ConnectionString to CFactory.Init to use it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace TWS.Tests
{
    /// <summary>
    /// Starts the MongoDB stand-in of stubs/mongodb for the test run, on the port of the test
    /// configuration, and stops it at the end.
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        public const int MongoPort = 27017;
        public static readonly string ConnectionString = "mongodb://127.0.0.1:" + MongoPort;

        private readonly Process mongo;

        public ServerFixture()
        {
            string script = Path.Combine(RepositoryRoot, "stubs", "mongodb", "server.js");
            var start = new ProcessStartInfo("node", "\"" + script + "\" " + MongoPort)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            mongo = Process.Start(start);
            var ready = new ManualResetEventSlim();
            mongo.OutputDataReceived += (s, e) => { if (e.Data != null && e.Data.StartsWith("listening")) ready.Set(); };
            // Both streams are read asynchronously. Draining stderr as well keeps a full pipe from
            // stalling the child.
            mongo.BeginOutputReadLine();
            mongo.BeginErrorReadLine();
            if (!ready.Wait(TimeSpan.FromSeconds(30)))
                throw new InvalidOperationException("The MongoDB stand-in did not start: " + script);
        }

        /// <summary>
        /// Walks up from the test binaries' folder to the first directory that holds TWS.sln. If no
        /// directory does, dir ends as null and FullName throws.
        /// </summary>
        public static string RepositoryRoot
        {
            get
            {
                var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (dir != null && !File.Exists(Path.Combine(dir.FullName, "TWS.sln")))
                    dir = dir.Parent;
                return dir.FullName;
            }
        }

        public void Dispose()
        {
            // Kill throws InvalidOperationException when the process has already exited; that case
            // is ignored.
            try { mongo.Kill(); } catch (InvalidOperationException) { }
            mongo.Dispose();
        }
    }

    /// <summary>
    /// Binds the Servers collection name to ServerFixture, so xUnit creates one fixture for all
    /// classes marked with that collection and does not run them in parallel.
    /// </summary>
    [CollectionDefinition("Servers")]
    public class ServersCollection : ICollectionFixture<ServerFixture>
    {
    }
}
