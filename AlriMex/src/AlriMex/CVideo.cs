/*
 * Holds the state of one video surface: the WebBrowser that hosts the plugin, the title of its
 * host window, whether video is running, the call it belongs to and the device type. CVideosKeeper
 * creates, fills and reads these objects; the class itself is plain properties with no logic.
 */
using System.Windows;
using System.Windows.Controls;
using TWS_Logger;
using ZenvoTec.Utils.CustomEventArgs;
using TWS_Constants;


namespace AlriMex 
{
    public class CVideo
    {
        private WebBrowser _webBrowser;                               // Contient le plugin video pour le rendu du video
        private string _windowTitle;                                    // Titre de la fenetre contenant le plugin video
        private bool _videoStarted;                                     // Contient si le video est activé    
        /// <summary>
        /// Null or empty means there is no call; StopVideo then skips ClearCall, and
        /// CVideosKeeper.SetConnectionId stops the video first when given an empty value.
        /// </summary>
        private string _connectionId;
        /// <summary>
        /// Set by InitVideo and only stored here; it stays null unless a value is passed.
        /// </summary>
        private string _associateVideoCallId;
        /// <summary>
        /// Takes the InitVideo default of EDeviceType.Normal when the caller gives none.
        /// </summary>
        private EDeviceType _deviceType;

        public WebBrowser WebBrowser
        {
            get
            {
                return _webBrowser;
            }
            set
            {
                _webBrowser = value;
            }
        }

        public string WindowTitle
        {
            get
            {
                return _windowTitle;
            }
            set
            {
                _windowTitle = value;
            }
        }

        /// <summary>
        /// StartVideo and StopVideo check this flag, so each Open or Close command is sent once per
        /// run.
        /// </summary>
        public bool VideoStarted
        {
            get
            {
                return _videoStarted;
            }
            set
            {
                _videoStarted = value;
            }
        }

        public string ConnectionId
        {
            get
            {
                return _connectionId;
            }
            set
            {
                _connectionId = value;
            }
        }

        public string AssociateVideoCallId
        {
            get
            {
                return _associateVideoCallId;
            }
            set
            {
                _associateVideoCallId = value;
            }
        }

        public EDeviceType DeviceType
        {
            get
            {
                return _deviceType;
            }
            set
            {
                _deviceType = value;
            }
        }

    }
}
