// Stand-in for the Windows service manager, which Mono lacks off Windows, as the generic services
// host's service check (020 CCheck_Services) sees it: System.ServiceProcess.ServiceController with
// only the members that file calls. The services are the suite's programs listed in Services.txt
// of the host's Config folder; a service runs while a process of its program runs on the machine,
// and Start starts the program from its folder as the README does, its standard input kept open;
// what it started stops with the generic services host.
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using SelleNia;

namespace System.ServiceProcess
{
    public class ServiceController
    {
        /// <summary>Programs started here, by command: their standard input stays open while this host runs.</summary>
        private static readonly Dictionary<string, Process> started = new Dictionary<string, Process>();

        /// <summary>
        /// What was started here runs on this host's standard input, so it stops with this host: at
        /// once, as some programs read their input only once they have started.
        /// </summary>
        static ServiceController()
        {
            AppDomain.CurrentDomain.ProcessExit += (sender, e) =>
            {
                foreach (Process process in started.Values.Where(p => !p.HasExited))
                    process.Kill();
            };
        }

        private readonly string folder;
        private readonly string command;

        private ServiceController(string name, string folder, string command)
        {
            ServiceName = name;
            this.folder = folder;
            this.command = command;
            Refresh();
        }

        public string ServiceName { get; private set; }

        public string DisplayName { get { return ServiceName; } }

        /// <summary>Read at creation and at Refresh.</summary>
        public ServiceControllerStatus Status { get; private set; }

        /// <summary>The services of Services.txt, one a line: name | folder (from the program's folder) | command.</summary>
        public static ServiceController[] GetServices()
        {
            return File.ReadAllLines(Path.Combine(CContext.ConfigPath, "Services.txt"))
                .Where(line => line.Trim().Length > 0 && !line.StartsWith("#"))
                .Select(line => line.Split('|').Select(field => field.Trim()).ToArray())
                .Select(fields => new ServiceController(fields[0], Path.Combine(CPathManager.GetProgramPath(), fields[1]), fields[2]))
                .ToArray();
        }

        /// <summary>
        /// Running while the process started here runs (its arguments show only once it has loaded),
        /// or a process has the program (the command's second word) among its arguments.
        /// </summary>
        public void Refresh()
        {
            string program = command.Split(' ')[1];
            Process own;
            Status = (started.TryGetValue(command, out own) && !own.HasExited)
                || Directory.GetDirectories("/proc").Any(process => Arguments(process).Any(a => a == program || a.EndsWith("/" + program)))
                ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;
        }

        public void Start()
        {
            int space = command.IndexOf(' ');
            started[command] = Process.Start(new ProcessStartInfo(command.Substring(0, space), command.Substring(space + 1))
            {
                WorkingDirectory = folder,
                UseShellExecute = false,
                RedirectStandardInput = true,
            });
        }

        private static string[] Arguments(string process)
        {
            try
            {
                return File.ReadAllText(Path.Combine(process, "cmdline")).Split('\0');
            }
            catch (IOException)
            {
                return new string[0];
            }
        }
    }
}
