using System;
using System.Linq;
using System.ServiceModel;
using TWS_Database;
using TWS_Logger;
using ZenvoTec.Utils;
using ZenvoTec.WebManager.WebServices;

namespace ZenvoTec.WebManager
{
    /// <summary>
    /// Process-wide holder of one proxy wrapper per remote service. It hands out cached wrappers
    /// and rebuilds any whose channel can no longer be used.
    /// </summary>
    public class CWebServicesManager
    {
        /// <summary>
        /// A single lock guards creation of the instance and every proxy, so two threads never
        /// build the same wrapper twice.
        /// </summary>
        private static readonly object _locker = new object();

        private static CWebServicesManager _instance;

        private WEBSERVICES_CONNECTION_TYPE _connectionType;
        private string _servername;
        private int _port;

        /// <summary>
        /// A WCF channel in any of these states cannot carry further calls, so a getter that finds
        /// one builds a replacement instead of returning it.
        /// </summary>
        private static CommunicationState[] _errorState = { CommunicationState.Faulted, CommunicationState.Closed, CommunicationState.Closing };

        /// <summary>
        /// Lazily created on first access, under the lock.
        /// </summary>
        public static CWebServicesManager Instance
        {
            get
            {
                lock (_locker)
                {
                    if (_instance == null)
                    {
                        _instance = new CWebServicesManager();
                    }

                    return _instance;
                }
            }
        }

        /// <summary>
        /// Each getter below follows the same pattern. It returns the cached wrapper unless that
        /// wrapper is null or in an error state, and then builds a new one from the current
        /// connection type, server and port. Wrappers that are still healthy keep the address they
        /// were built with, even after ChangeServerName.
        /// </summary>
        public CToolkitWebSvc ToolKit
        {
            get
            {
                lock (_locker)
                {
                    if (_toolKit == null || _errorState.Contains(_toolKit.Client.State))
                    {
                        _toolKit = new CToolkitWebSvc(_connectionType, _servername, _port);
                    }

                    return _toolKit;
                }
            }
        }

        public CUserAuthWebSvc UserAuth
        {
            get
            {
                lock (_locker)
                {
                    if (_userAuth == null || _errorState.Contains(_userAuth.Client.State))
                    {
                        _userAuth = new CUserAuthWebSvc(_connectionType, _servername, _port);
                    }

                    return _userAuth;
                }
            }
        }

        public CUserWebSvc User
        {
            get
            {
                lock (_locker)
                {
                    if (_user == null || _errorState.Contains(_user.Client.State))
                    {
                        _user = new CUserWebSvc(_connectionType, _servername, _port);
                    }

                    return _user;
                }
            }
        }

        public CDirectoryWebSvc Directory
        {
            get
            {
                lock (_locker)
                {
                    if (_directory == null || _errorState.Contains(_directory.Client.State))
                    {
                        _directory = new CDirectoryWebSvc(_connectionType, _servername, _port);
                    }

                    return _directory;
                }
            }
        }

        public CRulesWebSvc Rules
        {
            get
            {
                lock (_locker)
                {
                    if (_rules == null || _errorState.Contains(_rules.Client.State))
                    {
                        _rules = new CRulesWebSvc(_connectionType, _servername, _port);
                    }

                    return _rules;
                }
            }
        }

#if OUTSIDE_SERVICES // social collaboration (ValnoVia), media (BelmeVo), licensing: no server here, proxies are fragments
        public CSocialCollaborationWebSvc SocialCollaboration
        {
            get
            {
                lock (_locker)
                {
                    if (_socialCollaboration == null || _errorState.Contains(_socialCollaboration.Client.State))
                    {
                        _socialCollaboration = new CSocialCollaborationWebSvc(_connectionType, _servername, _port);
                    }

                    return _socialCollaboration;
                }
            }
        }
        
        public CMediaWebSvc Media
        {
            get
            {
                lock (_locker)
                {
                    if (_media == null || _errorState.Contains(_media.Client.State))
                    {
                        _media = new CMediaWebSvc(_connectionType, _servername, _port);
                    }

                    return _media;
                }
            }
        }
#endif
        
        public CAudioWebSvc Audio
        {
            get
            {
                lock (_locker)
                {
                    if (_audio == null || _errorState.Contains(_audio.Client.State))
                    {
                        _audio = new CAudioWebSvc(_connectionType, _servername, _port);
                    }

                    return _audio;
                }
            }
        }
#if OUTSIDE_SERVICES

        /// <summary>
        /// The licensing wrapper receives the same arguments as the others, but its constructor
        /// builds its client without using them.
        /// </summary>
        public CLicensingWebSvc License
        {
            get
            {
                lock (_locker)
                {
                    if (_license == null || _errorState.Contains(_license.Client.State))
                    {
                        _license = new CLicensingWebSvc(_connectionType, _servername, _port);
                    }

                    return _license;
                }
            }
        }
#endif

        private CToolkitWebSvc _toolKit;
        private CUserAuthWebSvc _userAuth;
        private CUserWebSvc _user;
        private CDirectoryWebSvc _directory;
        private CRulesWebSvc _rules;
#if OUTSIDE_SERVICES
        private CSocialCollaborationWebSvc _socialCollaboration;
        private CMediaWebSvc _media;
        private CLicensingWebSvc _license;
#endif
        private CAudioWebSvc _audio;
        private CAdminWebSvc _admin;
        
        public CAdminWebSvc Admin
        {
            get
            {
                lock (_locker)
                {
                    if (_admin == null || _errorState.Contains(_admin.Client.State))
                    {
                        _admin = new CAdminWebSvc(_connectionType, _servername, _port);
                    }

                    return _admin;
                }
            }
        }

        /// <summary>
        /// If reading the settings throws, the error is only logged. Connection type, server and
        /// port then keep their default values until ChangeServerName succeeds.
        /// </summary>
        public CWebServicesManager()
        {
            try
            {
                this.ChangeServerName( CSettings.Instance.Servername);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// In the stand-alone version the argument is ignored and localhost is always used.
        /// Connection type and port always come from the settings. Only the stored values change
        /// here; proxies are rebuilt on their next failed-state check.
        /// </summary>
        public void ChangeServerName(string servername)
        {
            if (COptions.Instance.IsStandAloneVersion)
            {
                CLogger.Info("serverName : localhost");
                this.setWebService(CSettings.Instance.ConnectionType, "localhost", CSettings.Instance.Port);
            }
            else
            {
                CLogger.Info("serverName : " + servername);
                this.setWebService(CSettings.Instance.ConnectionType, servername, CSettings.Instance.Port);
            }
        }

        private void setWebService(WEBSERVICES_CONNECTION_TYPE connectionType, string servername, int port)
        {
            _connectionType = connectionType;
            _servername = servername;
            _port = port;
        }

        /// <summary>
        /// The returned binding has security mode None, so it has no transport or message security.
        /// </summary>
        public static BasicHttpBinding CreateBasicHttpBinding()
        {
            return new BasicHttpBinding()
            {
                Security = { Mode = BasicHttpSecurityMode.None }
            };
        }
    }
}
