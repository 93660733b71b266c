using System;
using System.Linq;
using TWS_Database;
using ZenvoTec;
using ZenvoTec.EventManager;
using ZenvoTec.Utils;
using ZenvoTec.ViewModels;
using ZenvoTec.WebManager;

namespace ClientExample
{
    /// <summary>
    /// The client library (042) used as a client application uses it: log in, load the profile,
    /// print the user's events as they arrive and call a number from the user's device.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 4)
            {
                Console.WriteLine("usage: mono ClientExample.exe <host> <username> <password> <number>");
                return 1;
            }
            CDataUtils.Host = args[0];
            CSettings.Instance.Servername = args[0];

            CToken token = new CUserManager().Tws_GetMyToken(args[1], args[2]);
            if (token == null)
            {
                Console.WriteLine("Login refused: wrong username or password.");
                return 1;
            }
            ViewModelLocator.Instance.Datas.Token = token;
            ViewModelLocator.Instance.Datas.UserProfile = new CUserManager().Tws_GetMyProfile(token.Guid);
            CContact user = ViewModelLocator.Instance.Datas.UserProfile.User;
            ViewModelLocator.MyContact.CurrentDevice = user.Devices.FirstOrDefault();
            Console.WriteLine("Logged in: {0} {1}, device {2}", user.Firstname, user.Lastname, ViewModelLocator.MyContact.CurrentDevice?.Number);

            CEventManager.Instance.OnGetMessageEvent += (s, e) => Console.WriteLine("event {0}: {1}", e.EventType, e.Message);
            CEventManager.Instance.Connect();

            int ret = CWebServicesManager.Instance.ToolKit.Client.TWS_MakeCallByDefaultDevice(token.Guid, args[3]);
            Console.WriteLine("Call to {0}: {1}", args[3], ret == 0 ? "placed" : "refused (" + ret + ")");

            Console.WriteLine("Press Enter to quit.");
            Console.ReadLine();
            CEventManager.Instance.Disconnect();
            return 0;
        }
    }
}
