/*
 * Acts as a Windows tel: and callto: link handler that asks a server to place a call. Main first
 * runs getParameters, which fills the static flags, CDatasUtils.Host and Token, and _number from
 * the command line. An install or uninstall flag then rewrites the registry and ends the process.
 * Either one needs elevation, and without it the process relaunches itself through restart and
 * quits. Otherwise, when a host is known, run sends one HTTP GET carrying the token and the
 * number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Diagnostics;
using System.Windows.Forms;
using System.Security.Principal;
using Microsoft.Win32;
using System.Net;
using System.IO;
using Mono.Options;

namespace TWS_MakeCall
{
    class Program
    {
        static bool _isInstall = false;
        static bool _isUninstall = false;
        static bool _useDataFile = false;
        static bool _isSilentInstall = false;
        static OptionSet _optionSet;
        static string _number;

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        static void Main(string[] args)
        {
            //检查参数
            getParameters(args);

            //如果是安装
            if (_isInstall)
            {
                // Install wins when both install and uninstall are given. A false result means an
                // elevated copy was launched, so this unelevated copy shows no message.
                bool isSuccess = install(args);
                if (isSuccess && !_isSilentInstall)
                {
                    MessageBox.Show(Language.Loc_Config(), "TWS MakeCall By Telvirex", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                return;
            }

            //如果是卸载
            if (_isUninstall)
            {
                bool isSuccess = uninstall(args);
                if (isSuccess && !_isSilentInstall)
                {
                    MessageBox.Show(Language.Loc_Unint(), "TWS MakeCall By Telvirex", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                return;
            }

            // The host can come from -s or from CDatasUtils.ReadFile when /d is set; with no host,
            // nothing is dialed.
            if (!string.IsNullOrWhiteSpace(CDatasUtils.Host))
            {
                run();
            }
        }

        /// <summary>
        /// 确定进程是否为管理员验证
        /// </summary>
        static bool isAdministrator()
        {
            // Under UAC an administrator's unelevated token fails this role check, which is what
            // sends install and uninstall into restart.
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        static void run()
        {
            // The number is percent-encoded into the query string after the "tel:" prefix is
            // removed.
            string url = "http://{0}:8000/tws/SytaTec/SytaTec.svc/Json/TWS_MakeCallByDefaultDevice?tokenGuid={1}&szTo={2}";
            // Unescaping first keeps an already encoded link from being encoded twice: "+1%20555"
            // becomes "+1 555" and then "%2B1%20555". A null number gives an empty szTo.
            string requestUrl = string.Format(url, CDatasUtils.Host, CDatasUtils.Token, Uri.EscapeDataString(Uri.UnescapeDataString(_number ?? "")));
            WebRequest request = WebRequest.Create(requestUrl);
            request.Timeout = 600000;
            
            try
            {
                // The response is disposed unread, so any successful status counts as success;
                // only WebException is caught and shown.
                using (request.GetResponse())
                {
                    Console.WriteLine("OK");
                }
            }
            catch (WebException ex)
            {
                MessageBox.Show(ex.Message, "TWS MakeCall By Telvirex", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        static bool uninstall(string[] args)
        {
            if (isAdministrator())
            {
                // GetSubKey creates any missing key on the way, so removing values never fails on
                // an absent key; the tel and callto keys themselves are kept, and only their
                // handler and icon values go.
                RegistryKey phoneKey = Registry.ClassesRoot.GetSubKey("callto", "shell", "open", "command");
                phoneKey.DeleteDefaultValue();
                phoneKey = Registry.ClassesRoot.GetSubKey("callto", "DefaultIcon");
                phoneKey.DeleteDefaultValue();

                phoneKey = Registry.ClassesRoot.GetSubKey("tel", "shell", "open", "command");
                phoneKey.DeleteDefaultValue();
                phoneKey = Registry.ClassesRoot.GetSubKey("tel", "DefaultIcon");
                phoneKey.DeleteDefaultValue();

                Registry.ClassesRoot.DeleteSubKeyTree("TWS_MakeCall", false);

                var subKey = Registry.LocalMachine.GetSubKey("SOFTWARE");
                subKey.DeleteSubKeyTree("TWS_MakeCall", false);
                
                var appsKey = Registry.LocalMachine.GetSubKey("SOFTWARE", "RegisteredApplications");
                appsKey.DeleteValue("TWS_MakeCall", false);

                var subUserKey = Registry.CurrentUser.GetSubKey("SOFTWARE");
                subUserKey.DeleteSubKeyTree("TWS_MakeCall", false);

                var appsUserKey = Registry.CurrentUser.GetSubKey("SOFTWARE", "RegisteredApplications");
                appsUserKey.DeleteValue("TWS_MakeCall", false);

                return true;
            }
            else
            {
                restart(args);
                return false;
            }
        }

        /// <summary>
        /// 创建注册表, 接管系统拨号程序
        /// </summary>
        static bool install(string[] args)
        {
            if (isAdministrator())
            {
                //是管理员进程, 继续安装
                String filePath = new FileInfo(Assembly.GetEntryAssembly().Location).FullName;
                // %1 receives the clicked link, and Mono.Options parses the trailing /d as the
                // usedatafile flag, so every link launch calls CDatasUtils.ReadFile.
                String command = "\"" + filePath + "\" \"%1\" \"/d\"";
                String iconPath = filePath + ",0";

                //接管拨号处理程序
                RegistryKey phoneKey = Registry.ClassesRoot.GetSubKey("callto", "shell", "open", "command");
                phoneKey.SetDefaultValue(command);
                phoneKey = Registry.ClassesRoot.GetSubKey("callto", "DefaultIcon");
                phoneKey.SetDefaultValue(iconPath);

                phoneKey = Registry.ClassesRoot.GetSubKey("tel", "shell", "open", "command");
                phoneKey.SetDefaultValue(command);
                phoneKey = Registry.ClassesRoot.GetSubKey("tel", "DefaultIcon");
                phoneKey.SetDefaultValue(iconPath);

                //注册拨号处理程序
                RegistryKey appKey = Registry.ClassesRoot.GetSubKey("TWS_MakeCall", "shell", "open", "command");
                appKey.SetDefaultValue(command);

                // The Capabilities\URLAssociations entries plus the RegisteredApplications value
                // pointing at them let Windows list this program as a possible tel and callto
                // handler; the same pair is written under both HKLM and HKCU.
                var subKey = Registry.LocalMachine.GetSubKey("SOFTWARE", "TWS_MakeCall", "Capabilities", "URLAssociations");
                subKey.SetValue("tel", "TWS_MakeCall");
                subKey.SetValue("callto", "TWS_MakeCall");

                var appsKey = Registry.LocalMachine.GetSubKey("SOFTWARE", "RegisteredApplications");
                appsKey.SetValue("TWS_MakeCall", @"Software\TWS_MakeCall\Capabilities");

                var subUserKey = Registry.CurrentUser.GetSubKey("SOFTWARE", "TWS_MakeCall", "Capabilities", "URLAssociations");
                subUserKey.SetValue("tel", "TWS_MakeCall");
                subUserKey.SetValue("callto", "TWS_MakeCall");

                var appsUserKey = Registry.CurrentUser.GetSubKey("SOFTWARE", "RegisteredApplications");
                appsUserKey.SetValue("TWS_MakeCall", @"Software\TWS_MakeCall\Capabilities");

                return true;
            }
            else
            {
                restart(args);
                return false;
            }
        }

        /// <summary>
        /// 以管理员权限重启
        /// </summary>
        static void restart(string[] args)
        {
            string filePath = Process.GetCurrentProcess().MainModule.FileName;

            // 为进程设置参数
            ProcessStartInfo startInfo = new ProcessStartInfo(filePath)
            {
                Arguments = String.Join(" ", args),
                Verb = "runas" //以管理员权限启动进程
            };
            // The runas verb asks for elevation through a UAC prompt. The elevated copy gets the
            // same arguments and repeats the install or uninstall, while the caller returns false
            // right after starting it and does not wait.
            Process.Start(startInfo);
        }

        static void getParameters(string[] args)
        {
            // Options ending in = need a value. For the plain flags, v is null only when the flag
            // is written with a trailing minus, such as -i-, which leaves it unset.
            _optionSet = new OptionSet(){
                {"i|install",   "", v=> { if(v!=null) _isInstall = true; } },
                {"u|uninstall",   "", v=> { if(v!=null) _isUninstall = true; } },
                {"d|usedatafile",   "", v=> { if(v!=null) _useDataFile = true; } },
                {"s|servername=",   "", v=> CDatasUtils.Host = v  },
                {"t|tokenguid=",   "", v=> CDatasUtils.Token = v  },
                {"silent",   "", v=> { if(v!=null) _isSilentInstall = true; } }
            };
            // Parse returns the arguments that match no option, in order; the link passed as %1
            // ends up here.
            List<string> extraArgs = _optionSet.Parse(args);

            //是否使用本地文件
            if (_useDataFile)
                CDatasUtils.ReadFile();

            if (extraArgs.Count > 0)
            {
                // Only the first unmatched argument is used, and the match on "tel:" is
                // case-sensitive, so "TEL:123" keeps its prefix.
                _number = extraArgs[0];
                if (_number.StartsWith("tel:"))
                {
                    _number = _number.Substring(4);
                }
            }

        }
    }
}
