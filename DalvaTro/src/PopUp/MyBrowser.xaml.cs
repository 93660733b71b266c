/*
 * Opens a URL in a web browser control inside a CGenericWindow, keeping at most one window per
 * person GUID in a static cache. Open reopens a cached window, or builds a new resizable 800x600
 * window, hooks its close event and caches it. With a connection id, the control listens for
 * event-manager XML and closes itself once that connection's real agent disconnects, if the
 * auto-close box is still checked. The close event disposes the control and removes the cache
 * entry.
 */
using System.Windows;
using System.Windows.Controls;

using TWS_Logger;

using System;
using System.Text;
using System.Xml.Linq;
using System.Runtime.Serialization;
using System.IO;
using System.Linq;
using Telvirex.TWS.GenericClass;
using ZenvoTec.Managers;
using ZenvoTec;
using ZenvoTec.EventManager;
using ZenvoTec.Utils.CustomEventArgs;
using TWS_Constants;
using System.Collections.Generic;
using DalvaTro.GenericWindow;


namespace DalvaTro.PopUp
{
    public partial class MyBrowser : UserControl, IDisposable
    {
        private string _connectionId;
        private string _personGuid;

        private static Encoding encoding = Encoding.GetEncoding(Encoding.UTF8.WebName);
        private static DataContractSerializer serializer = new DataContractSerializer(typeof(CGenericEvent));
        /// <summary>
        /// Shared by all instances and keyed by person GUID; entries are removed only when a
        /// window's close event fires.
        /// </summary>
        private static Dictionary<string, CGenericWindow> _cache = new Dictionary<string,CGenericWindow>();

        public static void Open(string url, string personGuid, string connectionId, string title = null)
        {
            CLogger.Info("open : " + url);

            CGenericWindow w = null;

            // An existing window is reopened as it is, so the url and title of this call are
            // ignored.
            if (_cache.ContainsKey(personGuid))
            {
                w = _cache[personGuid];
                CGenericWindow.Open(w, true);
                return;
            }
                
            w = new CGenericWindow(new MyBrowser(url, personGuid, connectionId), title, new string[0])
            {
                PictureTemplateName = "AlerterWindow", 
                DefaultWidth = 800, 
                DefaultHeight = 600, 
                MinWidth = 640, 
                MinHeight = 480,
                CanMaximize = true
            };
            w.OnCloseEvent += Browser_OnCloseEvent;
                
            _cache.Add(personGuid, w);

            CGenericWindow.Open(w, false);
        }

        private static void Browser_OnCloseEvent(object sender, ClosingEventArgs e)
        {
            if (sender is CGenericWindow)
            {
                // The cast assumes every cached window hosts a MyBrowser, which Open guarantees
                // for windows it creates.
                var cc = (MyBrowser)((CGenericWindow)sender).Element;

                if (_cache.ContainsKey(cc._personGuid))
                {
                    cc.Dispose();
                    _cache.Remove(cc._personGuid);
                }
            }
        }

        public static void Close(string personGuid)
        {
            if (_cache.ContainsKey(personGuid))
            {
                _cache[personGuid].Close();
            }
        }

        private MyBrowser(string url, string personGuid, string connectionId)
        {
            InitializeComponent();

            _personGuid = personGuid;

            // Without a connection id there is no subscription, so auto-close never triggers and
            // the checkbox is not made visible.
            if (!String.IsNullOrWhiteSpace(connectionId))
            {
                _connectionId = connectionId;
                CEventManager.Instance.OnGetMessageEvent += Instance_OnGetMessageEvent;

                checkBoxAutoClose.Visibility = System.Windows.Visibility.Visible;
                checkBoxAutoClose.IsChecked = true;
            }

            //evitar caching..
            if (url.Contains("?"))
            {
                url += string.Format("&{0}", DateTime.Now.Ticks);
            }
            else
            {
                url += string.Format("?{0}", DateTime.Now.Ticks);
            }

            // Only spaces are escaped; other characters go to the Uri as they are.
            url = url.Replace(" ", "%20");
            webBrowser.Navigate(new Uri(url, UriKind.RelativeOrAbsolute));            
        }

        private void Instance_OnGetMessageEvent(object sender, GetMessageEventArgs e)
        {
            close(e.Message);
        }
        /// <summary>
        /// Deserializes the message XML as CGenericEvent and takes the first call event that has a
        /// connection with this control's id; only a disconnected state with the real-agent type
        /// triggers closing.
        /// </summary>
        private void close(string xml)
        {
            using (MemoryStream stream1 = new MemoryStream(encoding.GetBytes(xml)))
            {
                var evt = (CGenericEvent)serializer.ReadObject(stream1);

                if (evt.genericCallEvent != null)
                {
                    var cCo = evt.genericCallEvent.FirstOrDefault(u => u.m_Connections.Any(v => v.m_connectionId == _connectionId));

                    if(cCo != null)
                       
                        if (cCo.m_ccoState == ECCoState.eCCoStateDisconnected && cCo.m_ccoType == ECCoType.eCCoTypeRealAgent)
                        {
                            close();
                        }
                }
            }
        }
        /// <summary>
        /// Messages can arrive off the UI thread, so the work is re-queued to the dispatcher when
        /// needed. Once a disconnect is seen, the checkbox is hidden whether or not the window
        /// closes.
        /// </summary>
        private void close()
        {
            if(Deployment.Current.Dispatcher.CheckAccess())
            {
                checkBoxAutoClose.Visibility = System.Windows.Visibility.Collapsed;
                if (checkBoxAutoClose.IsChecked == true)
                {
                    Close(_personGuid);
                }
            }
            else
            {
                Deployment.Current.Dispatcher.BeginInvoke(close);
            }
        }

        /// <summary>
        /// Unsubscribes from the singleton event manager so it no longer holds or calls this
        /// instance.
        /// </summary>
        public void Dispose()
        {
            CEventManager.Instance.OnGetMessageEvent -= Instance_OnGetMessageEvent;
        }
    }
}
