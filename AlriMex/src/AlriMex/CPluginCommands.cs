/*
 * Builds video-plugin commands and sends each one as XML over the shared event-plugin channel.
 * Every method fills one PlugIn command object with the fixed account id "1" and either a call id
 * or a window title. It then serializes the object with CTools.XmlSerialize and passes the string
 * to CEventPlugin.Instance.SendMessage. Nothing is returned, so no reply is awaited here. Commands
 * that act on a call take its connection id, and commands that act on the video surface take the
 * title of the window that hosts it.
 */
using TWS_Constants;


namespace AlriMex
{
    public static class CPluginCommands
    {

        /// <summary>
        /// Asks the plugin to add video to the existing call identified by connectionId; this is
        /// the only command here that sets isRequest.
        /// </summary>
        public static void AddVideoOnCall(string connectionId)
        {
            PlugIn.AddVideoOnCall command;
            string serializedCommand;

            command = new PlugIn.AddVideoOnCall();
            command.AccountId = "1";
            command.Cid = connectionId;
            command.isRequest = true;

            serializedCommand = CTools.XmlSerialize(command);
            ZenvoTec.EventManager.CEventPlugin.Instance.SendMessage(serializedCommand);

        }

        /// <summary>
        /// windowName is the title of the window that holds the plugin's WebBrowser; CVideosKeeper
        /// passes the title it captured when it placed the browser in a Grid.
        /// </summary>
        public static void OpenVideoCall(string windowName)
        {
            PlugIn.OpenVideoCall command;
            string serializedCommand;

            command = new PlugIn.OpenVideoCall();
            command.AccountId = "1";
            command.WindowsName = windowName;

            serializedCommand = CTools.XmlSerialize(command);
            ZenvoTec.EventManager.CEventPlugin.Instance.SendMessage(serializedCommand);
        }

        /// <summary>
        /// Turns the plugin's preview of the local camera image on or off.
        /// </summary>
        public static void ShowPreview(bool enablePreview)
        {
            PlugIn.ShowPreview command;
            string serializedCommand;

            command = new PlugIn.ShowPreview();
            command.AccountId = "1";
            command.Show = enablePreview;

            serializedCommand = CTools.XmlSerialize(command);
            ZenvoTec.EventManager.CEventPlugin.Instance.SendMessage(serializedCommand);
        }

        /// <summary>
        /// Addresses the call by connection id alone; unlike CloseVideoCall it names no window.
        /// </summary>
        public static void StopVideoOnCall(string connectionId)
        {
            PlugIn.StopVideoOnCall command;
            string serializedCommand;

            command = new PlugIn.StopVideoOnCall();
            command.AccountId = "1";
            command.Cid = connectionId;

            serializedCommand = CTools.XmlSerialize(command);
            ZenvoTec.EventManager.CEventPlugin.Instance.SendMessage(serializedCommand);

        }
        
        /// <summary>
        /// Counterpart of OpenVideoCall, sent with the same window title.
        /// </summary>
        public static void CloseVideoCall(string windowName)
        {
            PlugIn.CloseVideoCall command;
            string serializedCommand;

            command = new PlugIn.CloseVideoCall();
            command.AccountId = "1";
            command.WindowsName = windowName;

            serializedCommand = CTools.XmlSerialize(command);
            ZenvoTec.EventManager.CEventPlugin.Instance.SendMessage(serializedCommand);
        }

        /// <summary>
        /// CVideosKeeper sends this only after CloseVideoCall, and only when the video has a
        /// non-empty connection id.
        /// </summary>
        public static void ClearCall(string connectionId)
        {
            PlugIn.ClearCall command;
            string serializedCommand;

            command = new PlugIn.ClearCall();
            command.AccountId = "1";
            command.Cid = connectionId;

            serializedCommand = CTools.XmlSerialize(command);
            ZenvoTec.EventManager.CEventPlugin.Instance.SendMessage(serializedCommand);

        }



    }
}
