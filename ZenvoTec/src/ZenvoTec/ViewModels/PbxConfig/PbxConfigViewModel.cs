/*
 * Provides an asynchronous HTTP helper and the startup logic that configures a phone device from
 * the domain's PBX link. CHttpWebRequest is built with a URI and optional credentials; Start then
 * runs the request on a new thread through the client HTTP stack and reports the body, status and
 * error flag through OnWebRequestEvent from the response callback. CPbxConfig is a lazily created
 * singleton. Its static CheckPbxLink fetches the PBX link and, when device configuration is
 * enabled and the current contact has a device, initializes and starts the Snom or Yealink
 * configurator with the first device and sets the matching flag. CSnomDeviceInfo supplies a fixed
 * table of Snom models and their key counts.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.ObjectModel;
using System.Net;
using System.Net.Browser;
using System.Windows.Threading;
using ZenvoTec.WebManager;
using TWS_Constants;
using System.Windows;
using TWS_Database;
using TWS_Logger;
using System.Threading;
using System.Windows.Browser;
using System.IO;
using Newtonsoft.Json;
using System.Linq;

namespace ZenvoTec.ViewModels.PbxConfig
{
    /// <summary>
    /// Arguments du webrequest event
    /// </summary>
    public class HttpWebRequestEventArgs : EventArgs
    {
        /// <summary>
        /// To know if the event has an error
        /// </summary>
        public bool HasError { get; set; }

        /// <summary>
        /// Resulting request response
        /// </summary>
        public string Result { get; set; }

        /// <summary>
        /// State of the object
        /// </summary>
        public object State { get; set; }

        /// <summary>
        /// Result of webrequest web status.
        /// </summary>
        public HttpStatusCode Status { get; set; }
    }

    /// <summary>
    /// CHttpWebRequest to having an HttpWebRequest instance.
    /// </summary>
    public class CHttpWebRequest
    {
        /// <summary>
        /// Event when we receive a request reponse
        /// </summary>
        public event EventHandler<HttpWebRequestEventArgs> OnWebRequestEvent;

        /// <summary>
        /// To use default user credentials to do the request
        /// </summary>
        private bool _useDefaultCredentials;

        /// <summary>
        /// Username to use to do the request
        /// </summary>
        private string _username;

        /// <summary>
        /// Password associated to the username
        /// </summary>
        private string _password;

        /// <summary>
        /// URL of the request
        /// </summary>
        private Uri _targetUri;

        /// <summary>
        /// Resulting response of the request
        /// </summary>
        private string _result;

        /// <summary>
        /// To store the state of the request
        /// </summary>
        private object _state;

        /// <summary>
        /// HTTP method of the request.
        /// </summary>
        private string _method = "GET";

        /// <summary>
        /// Method accessor
        /// </summary>
        public string Method
        {
            get { return _method; }

            set { _method = value; }
        }

        /// <summary>
        /// If the request uses defaultidentirfied credentials.
        /// </summary>
        public bool UseDefaultCredentials
        {
            set { _useDefaultCredentials = value; }
        }

        /// <summary>
        /// An invalid URI is logged and leaves _targetUri null instead of throwing to the caller.
        /// </summary>
        public CHttpWebRequest(string uri)
        {
            try
            {
                _targetUri = new Uri(uri);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Behaves like the constructor above; when the URI is invalid, username and password are
        /// not stored either, because execution leaves the try block at the failing line.
        /// </summary>
        public CHttpWebRequest(string uri, string username, string password)
        {
            try
            {
                _targetUri = new Uri(uri);
                _username = username;
                _password = password;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Execute the request asynchronously
        /// </summary>
        public void Start(object userState = null)
        {
            // State is kept on the instance rather than per call, so calling Start again before
            // the first response arrives changes the State reported for both responses.
            _state = userState;
            // A new thread per call keeps request setup off the caller's thread; the event is
            // later raised from the response callback, not necessarily on the UI thread, so
            // subscribers touching UI objects must dispatch.
            Thread t = new Thread(onStart);
            t.Start();
        }

        private void onStart()
        {
            try
            {
                // Created through the client HTTP stack rather than the browser stack, with the
                // method and default-credentials flag copied from this instance.
                HttpWebRequest webRequest = (HttpWebRequest)WebRequestCreator.ClientHttp.Create(_targetUri);
                webRequest.UseDefaultCredentials = _useDefaultCredentials;
                webRequest.Method = Method;

                // credentials check
                if (!String.IsNullOrWhiteSpace(_username) && !String.IsNullOrWhiteSpace(_password))
                {
                    // Explicit credentials are attached only when both username and password are
                    // non-blank; otherwise only the default-credentials flag applies.
                    webRequest.Credentials = new NetworkCredential(_username, _password);
                }

                // The request object is passed as async state so ReadWebRequestCallback can call
                // EndGetResponse on it. Any exception up to this point is only logged, and no
                // event is raised.
                webRequest.BeginGetResponse(ReadWebRequestCallback, webRequest);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Completes the request, reads the whole body as text and raises OnWebRequestEvent once
        /// whether the request succeeded or not; subscribers tell the cases apart with HasError and
        /// Status.
        /// </summary>
        private void ReadWebRequestCallback(IAsyncResult callbackResult)
        {
            bool error = false;
            HttpStatusCode status = HttpStatusCode.OK;
            try
            {
                HttpWebRequest webRequest = (HttpWebRequest)callbackResult.AsyncState;

                // EndGetResponse throws WebException for non-success statuses, and the handler
                // below turns that into an error result.
                HttpWebResponse response = (HttpWebResponse)webRequest.EndGetResponse(callbackResult);
                using (StreamReader httpWebStreamReader = new StreamReader(response.GetResponseStream()))
                {
                    _result = httpWebStreamReader.ReadToEnd();
                    status = response.StatusCode;
                }

                response.Close();
            }
            catch (WebException ex)
            {
                _result = ex.Message;
                HttpWebResponse errorResponse = ex.Response as HttpWebResponse;
                // When the server sent a response, its real status code is reported, for example
                // 404 for a missing page; when no response exists, such as on a connection
                // failure, BadRequest is reported.
                status = errorResponse != null ? errorResponse.StatusCode : HttpStatusCode.BadRequest;
                error = true;
            }
            catch (Exception ex)
            {
                // Any other failure reports the exception message as Result with BadRequest
                // status.
                _result = ex.Message;
                status = HttpStatusCode.BadRequest;
                error = true;
            }

            // With no subscriber, the result is only kept in _result and nothing else happens.
            if (OnWebRequestEvent != null)
            {
                HttpWebRequestEventArgs e = new HttpWebRequestEventArgs();
                e.Result = _result;
                e.HasError = error;
                e.State = _state;
                e.Status = status;
                OnWebRequestEvent(this, e);
            }
        }
    }



    public class CPbxConfig : ViewModelBase
    {
        #region Singleton

        private static CPbxConfig _instance;

        private static object _locker = new object();

        /// <summary>
        /// Instance du singleton
        /// </summary>
        public static CPbxConfig Instance
        {
            get
            {
                // The lock makes the null check and creation atomic, so concurrent first accesses
                // all get the same instance.
                lock (_locker)
                {
                    if (_instance == null)
                    {
                        _instance = new CPbxConfig();
                    }
                    return _instance;
                }
            }

            private set
            {
                lock (_locker)
                {
                    _instance = value;
                }
            }
        }

        /// <summary>
        /// Binding sur l'instance du CPbxConfig
        /// </summary>
        public CPbxConfig BindingInstance { get { return CPbxConfig.Instance; } }

        #endregion

        #region Members

        private bool _isInitSnom = false;
        private bool _isInitYealink = false;
        #endregion

        #region Properties

        /// <summary>
        /// Set to true by CheckPbxLink once the Snom configurator has been started; it raises
        /// PropertyChanged for bindings.
        /// </summary>
        public bool IsInitSnom
        {
            get { return _isInitSnom; }
            set 
            { 
                _isInitSnom = value;
                RaisePropertyChanged("IsInitSnom");
            }
        }

        /// <summary>
        /// Set to true by CheckPbxLink once the Yealink configurator has been started; it raises
        /// PropertyChanged for bindings.
        /// </summary>
        public bool IsInitYealink
        {
            get { return _isInitYealink; }
            set
            {
                _isInitYealink = value;
                RaisePropertyChanged("IsInitYealink");
            }
        }
        #endregion

        #region Events - RaisePropertyChanged

        /// <summary>
        /// Permet de vérifier si un PBX existe pour le doamaine
        /// </summary>
        /// <param name="pbxGuid"></param>
        public async static void CheckPbxLink(string pbxGuid)
        {
            // Being async void, callers cannot await this method or catch its exceptions; the code
            // below runs after the service call completes.
            TWS_Database.CResult<TWS_Database.CPbxLink> result = await CWebServicesManager.Instance.User.TWS_GetPbxLinkByGuid(pbxGuid);
            TWS_Database.CPbxLink pbx = result.Result;
            // Nothing happens unless the link exists, asks for device configuration and the
            // current contact has at least one device; only Devices[0] is used below.
            if(pbx != null && pbx.InitDeviceConfiguration && ViewModelLocator.MyContact.Devices.Any())
            {
                // PBX types other than snom and yealink fall through with no configuration and no
                // flag change.
                if (pbx.PbxType == EPbxType.snom)
                {
                    // Init is called before Start, so the configurator already holds the link and
                    // device when it starts.
                    CSnomDeviceConfig.Instance.Init(pbx, ViewModelLocator.MyContact.Devices[0]);
                    CSnomDeviceConfig.Instance.Start();
                    CPbxConfig.Instance.IsInitSnom = true;
                }
                else if (pbx.PbxType == EPbxType.yealink)
                {
                    CYealinkDeviceConfig.Instance.Init(pbx, ViewModelLocator.MyContact.Devices[0]);
                    CYealinkDeviceConfig.Instance.Start();
                    CPbxConfig.Instance.IsInitYealink = true;
                }
            }
        }
        #endregion
    }

    public class CSnomDeviceInfo
    {
        /// <summary>
        /// Nom de l'appareil
        /// </summary>
        public string Device { get; set; }

        /// <summary>
        /// Nombre de touches
        /// </summary>
        public int FreelyKeys { get; set; }

        /// <summary>
        /// Retourne la liste des info sur les appareils Snom
        /// </summary>
        /// <returns></returns>
        public static ObservableCollection<CSnomDeviceInfo> GetSnomDevices()
        {
            // Builds a new collection on every call, so callers can modify their copy without
            // affecting other callers; the entries are fixed in code, for example a Snom 720
            // reports 18 keys.
            ObservableCollection<CSnomDeviceInfo> result = new ObservableCollection<CSnomDeviceInfo>();

            result.Add(new CSnomDeviceInfo() { Device = "Snom 300", FreelyKeys= 6 });
            result.Add(new CSnomDeviceInfo() { Device = "Snom 320", FreelyKeys = 12 });
            result.Add(new CSnomDeviceInfo() { Device = "Snom 360", FreelyKeys = 12 });
            result.Add(new CSnomDeviceInfo() { Device = "Snom 370", FreelyKeys = 12 });
            result.Add(new CSnomDeviceInfo() { Device = "Snom 710", FreelyKeys = 5 });
            result.Add(new CSnomDeviceInfo() { Device = "Snom 715", FreelyKeys = 5 });
            result.Add(new CSnomDeviceInfo() { Device = "Snom 720", FreelyKeys = 18 });
            result.Add(new CSnomDeviceInfo() { Device = "Snom 760", FreelyKeys = 16 });
            result.Add(new CSnomDeviceInfo() { Device = "Snom 820", FreelyKeys = 4 });
            result.Add(new CSnomDeviceInfo() { Device = "Snom 821", FreelyKeys = 12 });
            result.Add(new CSnomDeviceInfo() { Device = "Snom 870", FreelyKeys = 15 });


            return result;
        }
    }
}
