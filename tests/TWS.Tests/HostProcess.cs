/*
 * Starts a server executable under mono with redirected streams and blocks until a ready line
 * appears on standard output. It stops the server on dispose, either with Enter or by killing it.
 * Output lines are collected under a lock so that WaitForLine can search them from the test's
 * thread.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace TWS.Tests
{
    /// <summary>
    /// Runs one of the suite's hosts under Mono from its build folder, as the README starts it, and
    /// stops it with Enter.
    /// </summary>
    public sealed class HostProcess : IDisposable
    {
        private readonly Process process;
        private readonly bool stopsOnEnter;
        /// <summary>
        /// The output callback adds to this list on a pool thread while WaitForLine reads it, hence
        /// the locks around both.
        /// </summary>
        private readonly System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>();

        public HostProcess(string relativeExe, string readyLine = "Waiting...", string arguments = "", bool stopsOnEnter = true)
        {
            this.stopsOnEnter = stopsOnEnter;
            string exe = Path.Combine(ServerFixture.RepositoryRoot, relativeExe);
            // The exe path is quoted so paths with spaces work, and the working directory is the
            // exe's folder so relative files resolve there.
            process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments)
            {
                WorkingDirectory = Path.GetDirectoryName(exe),
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            });
            var ready = new ManualResetEventSlim();
            process.OutputDataReceived += (s, e) =>
            {
                if (e.Data == null) return;
                lock (lines) lines.Add(e.Data);
                // Only standard output is scanned for the ready line. Standard error is read too
                // but its lines are discarded, which keeps that pipe drained.
                if (e.Data.Contains(readyLine)) ready.Set();
            };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            if (!ready.Wait(TimeSpan.FromSeconds(180)))
                throw new InvalidOperationException(relativeExe + " did not start");
        }

        /// <summary>Whether the host writes a line holding the text within ten seconds.</summary>
        public bool WaitForLine(string text)
        {
            // 100 tries at 100 ms give the ten seconds.
            for (int i = 0; i < 100; i++)
            {
                lock (lines)
                    if (lines.Exists(l => l.Contains(text)))
                        return true;
                Thread.Sleep(100);
            }
            return false;
        }

        public void Dispose()
        {
            try
            {
                // Hosts that stop on Enter get 15 s to exit before being killed, while the others
                // are killed at once.
                if (stopsOnEnter)
                    process.StandardInput.WriteLine();
                // The catch covers a process that has already exited, on which these calls throw
                // InvalidOperationException.
                if (!stopsOnEnter || !process.WaitForExit(15000))
                    process.Kill();
            }
            catch (InvalidOperationException)
            {
            }
            process.Dispose();
        }
    }
}
