/*
 * Pauses a media player reached over local HTTP when a call becomes active, and resumes it once
 * the call returns to idle, but only if this class paused it. Init subscribes to call events. Each
 * event is handled under a lock and only while the "PlayerControl" preference is true: it first
 * reads the player status, then sends play or pause. rider sends a GET and blocks for up to three
 * seconds on an auto-reset event that readCallback sets after parsing the player state into run.
 */
using System;
using System.Threading.Tasks;
using TWS_Constants;
using ZenvoTec.EventManager;
using ZenvoTec.Utils.CustomEventArgs;
using ZenvoTec.ViewModels.Preferences;

namespace ZenvoTec.ViewModels
{
    public class juke
    {
        /// <summary>
        /// Serialises call events so that the status read and the play or pause decision are not
        /// interleaved.
        /// </summary>
        static readonly object _locker = new object();
        static string _url = "http://127.0.0.1:8080/requests/status.xml";
        static string _urlPause = "http://127.0.0.1:8080/requests/status.xml?command=pl_pause";
        static string _urlPlay = "http://127.0.0.1:8080/requests/status.xml?command=pl_play";
        /// <summary>
        /// Set only when this class pauses the player, so a player paused by the user is never
        /// resumed.
        /// </summary>
        static bool last;
        /// <summary>
        /// The player's last known state, written by readCallback: true when the state is
        /// "playing".
        /// </summary>
        static bool run;
        /// <summary>
        /// Lets rider wait for the asynchronous response. Auto-reset means each Set releases
        /// exactly one wait.
        /// </summary>
        static System.Threading.AutoResetEvent _resetEvent = new System.Threading.AutoResetEvent(false);

        public static void Init()
        {
            try
            {
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                       // The subscription is made on a background task, and any failure there is
                       // swallowed.
                       CEventParser.OnCallEvent += new EventHandler<CallEventArgs>(CEventParser_OnCallEvent);
                    });
            }
            catch
            {
            }
        }

        private static void CEventParser_OnCallEvent(object sender, CallEventArgs e)
        {
            try
            {
                lock (juke._locker)
                {
                    if (CPreferencesManager.GetParameter<bool>("PlayerControl"))
                    {
                        // Refreshes run before deciding, because rider waits until the callback
                        // has parsed the state or three seconds have passed.
                        rider(juke._url);

                        if (e.GenericCCo.m_ccoState == ECCoState.CCS_IDLE)
                        {
                            // The player is resumed only when idle, stopped, and previously paused
                            // here. Clearing last first means a second idle event does nothing.
                            if (run == false && last == true)
                            {
                                last = false;
                                rider(juke._urlPlay);
                            }
                        }
                        else
                        {
                            if (run == true)
                            {
                                last = true;
                                rider(juke._urlPause);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        static private void rider(string url)
        {
            try
            {
                System.Net.HttpWebRequest Request = (System.Net.HttpWebRequest)System.Net.Browser.WebRequestCreator.ClientHttp.Create(new Uri(url));
                Request.UseDefaultCredentials = false;
                Request.AllowReadStreamBuffering = false;
                Request.Headers[System.Net.HttpRequestHeader.Authorization] = "Basic <BASE64_CREDENTIALS>\r\n Credentials :<PASSWORD>";
                Request.Method = "GET";

                Request.BeginGetResponse(readCallback, Request);
                // Times out after 3000 ms, so a player that does not respond delays each event by
                // at most that long per request.
                _resetEvent.WaitOne(3000);
            }
            catch
            {
            }
        }

        #region Callback

        static private void readCallback(IAsyncResult asynchronousResult)
        {
            try
            {
                System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)asynchronousResult.AsyncState;
                System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.EndGetResponse(asynchronousResult);

                using (System.IO.StreamReader s = new System.IO.StreamReader(response.GetResponseStream()))
                {
                    string str = s.ReadToEnd();

                    //  on recupere le state
                    int idx = str.IndexOf("<state>");
                    // Skips past the seven-character "<state>" tag. For "<state>playing</state>"
                    // the text left after both cuts is "playing".
                    str = str.Substring(idx + 7, str.Length - (idx + 7));

                    idx = str.IndexOf("</state>");
                    str = str.Substring(0, idx);

                    if (str == "playing")
                    {
                        run = true;
                    }
                    else
                    {
                        run = false;
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // Set in finally so that rider's wait is released even when the request or the
                // parsing fails.
                _resetEvent.Set();
            }
        }

        #endregion
    }
}
