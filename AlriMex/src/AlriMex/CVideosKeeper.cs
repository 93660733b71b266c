/*
 * Keeps one video surface per line id and drives the plugin commands that start, stop and clear
 * it. A static dictionary maps each id to a CVideo whose WebBrowser is created lazily on first
 * use. InitVideo or AddVideo record the call data, StartVideo places the browser in a Grid and
 * opens video there, and StopVideo or RemoveVideo tear it down. StartVideo first stops every other
 * started entry. The setters ignore unknown ids, while InitVideo, AddVideo and StartVideo create
 * the entry when it is missing.
 */
using System.Collections.Generic;

using System.Windows.Controls;
using System.Windows;
using TWS_Constants;
using TWS_Logger;

namespace AlriMex
{
    public static class CVideosKeeper
    {
        /// <summary>
        /// Keyed by the caller's line id; an entry stays until RemoveVideo removes it.
        /// </summary>
        private static Dictionary<string, CVideo> videosKeeper;


        static CVideosKeeper()
        {
            videosKeeper = new Dictionary<string, CVideo>();
        }

        /// <summary>
        /// Creates the entry if needed, then stores the call data; an empty connectionId closes a
        /// running video without sending ClearCall.
        /// </summary>
        public static void InitVideo(string id, string connectionId, string associateVideoCallId = null, EDeviceType deviceType = EDeviceType.Normal)
        {
            getVideo(id);
            SetConnectionId(id, connectionId);
            SetVideoCallId(id, associateVideoCallId);
            SetDeviceType(id, deviceType);
        }

        /// <summary>
        /// Example: if "A" is started and "B" is requested, A gets CloseVideoCall, plus ClearCall
        /// when it has a connection id, before B is placed. If B is already started, nothing more
        /// happens. If addToGrid fails, B stays marked as stopped and no command is sent.
        /// </summary>
        public static void StartVideo(string id, Grid layout, bool enableMyVideoPreview)
        {
            CVideo video;

            // Arrete tous les autres videos
            StopAllVideo(id);

            video = getVideo(id);
            if (!video.VideoStarted)
            {
                // Ajoute le Plugin dans la Grid
                if (addToGrid(video, layout))
                {
                    SetVisibility(id, Visibility.Visible);

                    // Activation du Video via le Plugin
                    CPluginCommands.OpenVideoCall(video.WindowTitle);

                    // Affiche la prévisualisation de sa propre video
                    CPluginCommands.ShowPreview(enableMyVideoPreview);

                    // Indique que le Video est démarré
                    video.VideoStarted = true;

                    // Affiche un message debug
                    CLogger.Info("Plugin video activated");
                }

            }


        }

        /// <summary>
        /// Records the call on the entry and asks the plugin to add video to it; it does not place
        /// or show the browser, which is StartVideo's job.
        /// </summary>
        public static void AddVideo(string id, string connectionId)
        {
            getVideo(id);
            SetConnectionId(id, connectionId);
            CPluginCommands.AddVideoOnCall(connectionId);
        }

        public static void SetConnectionId(string id, string connectionId)
        {
            if (videosKeeper.ContainsKey(id))
            {
                CVideo video = videosKeeper[id];

                // An empty id means the call is gone, so the running video is closed without
                // ClearCall, which needs the id.
                if (string.IsNullOrEmpty(connectionId))
                {
                    StopVideo(id, false);
                }

                video.ConnectionId = connectionId;
            }
        }

        public static void SetVideoCallId(string id, string associateVideoCallId) 
        {
            if (videosKeeper.ContainsKey(id))
            {
                videosKeeper[id].AssociateVideoCallId = associateVideoCallId;
            }
        }

        public static void SetDeviceType(string id, EDeviceType deviceType)
        {
            if (videosKeeper.ContainsKey(id))
            {
                videosKeeper[id].DeviceType = deviceType;
            }
        }

        /// <summary>
        /// The entry with exceptId keeps running; with null, every started entry is stopped.
        /// StopVideo changes only the CVideo and never the dictionary, so stopping inside the
        /// foreach is allowed.
        /// </summary>
        public static void StopAllVideo(string exceptId = null)
        {
            foreach (KeyValuePair<string, CVideo> cVideo in videosKeeper)
            {
                if ((cVideo.Key != exceptId) &&  (cVideo.Value.VideoStarted))
                {
                    StopVideo(cVideo.Key);
                }
            }
        }

        /// <summary>
        /// Does nothing for unknown ids or for videos that are not started. With clear true and a
        /// connection id, the plugin gets CloseVideoCall and then ClearCall; with clear false, only
        /// CloseVideoCall is sent.
        /// </summary>
        public static void StopVideo(string id, bool clear = true)
        {
            if (videosKeeper.ContainsKey(id))
            {
                CVideo cVideo = videosKeeper[id];

                // Non-short-circuit &, both sides are evaluated; with clear set and no connection
                // id the video is still stopped, but ClearCall is skipped as there is no call id.
                if (string.IsNullOrEmpty(cVideo.ConnectionId) & clear)
                {
                    clear = false;
                }

                if (cVideo.VideoStarted)
                {
                    // Supprime la vidéo du plugin
                    CPluginCommands.CloseVideoCall(cVideo.WindowTitle);

                    if (clear)
                    {
                        CPluginCommands.ClearCall(cVideo.ConnectionId);
                    }

                    // Affiche un message debug
                    CLogger.Info("Plugin video desactivated");

                    SetVisibility(id, Visibility.Collapsed);

                    // Indique que le video est arreté
                    cVideo.VideoStarted = false;
                }

            }
        }

        /// <summary>
        /// Unknown ids are ignored; the sizes go straight to the WebBrowser in WPF
        /// device-independent units.
        /// </summary>
        public static void SetDimension(string id, double width, double height)
        {
            if (videosKeeper.ContainsKey(id))
            {
                CVideo cVideo = videosKeeper[id];
                cVideo.WebBrowser.Width = width;
                cVideo.WebBrowser.Height = height;
            }

        }

        public static void SetVisibility(string id, Visibility visibility)
        {
            if (videosKeeper.ContainsKey(id))
            {
                CVideo cVideo = videosKeeper[id];
                cVideo.WebBrowser.Visibility = visibility;
            }

        }

        /// <summary>
        /// Stops the video and clears its call first, then detaches the browser. Clearing the
        /// parent Grid removes all of that Grid's children, not only this browser. The next
        /// getVideo for this id creates a new browser.
        /// </summary>
        public static void RemoveVideo(string id)
        {
            if (videosKeeper.ContainsKey(id))
            {
                CVideo cVideo;
                StopVideo(id);

                cVideo = videosKeeper[id];

                DependencyObject parent = System.Windows.Media.VisualTreeHelper.GetParent(cVideo.WebBrowser);
                if (parent != null && parent is Grid)
                {
                    (parent as Grid).Children.Clear();
                }

                videosKeeper.Remove(id);
            }

        }


        /// <summary>
        /// Creates a missing entry with a WebBrowser that shows an empty black page whose script
        /// turns off the context menu; an existing entry is returned unchanged.
        /// </summary>
        private static CVideo getVideo(string id)
        {
            CVideo video;

            if (!videosKeeper.ContainsKey(id))
            {
                WebBrowser webBrowser = new WebBrowser();
                webBrowser.NavigateToString("<script language='JavaScript1.2'>function ejs_nodroit(){return(false);}document.oncontextmenu = ejs_nodroit;</script><html><body style='overflow:hidden' bgcolor='black'></body></html>");

                // Ajoute un webbrowser pour chaque ligne occupée
                video = new CVideo { WebBrowser = webBrowser };

                videosKeeper.Add(id, video);

            }
            else
            {
                // Recupere le webbrowser associee
                video = videosKeeper[id];

            }

            return video;
        }

        /// <summary>
        /// Logs and returns false if anything throws, for example when the browser is not yet
        /// inside a Window, so GetWindow returns null and reading Title fails. The browser is first
        /// removed from its old Grid because a WPF element can have only one parent, and
        /// Children.Add would otherwise throw.
        /// </summary>
        private static bool addToGrid(CVideo video, Grid layout)
        {
            try
            {
                DependencyObject parent = System.Windows.Media.VisualTreeHelper.GetParent(video.WebBrowser);
                if (parent != null && parent is Grid)
                {
                    (parent as Grid).Children.Clear();
                }


                // Ajoute la webbrowser contenant le Plugin a la collection de la page
                layout.Children.Add(video.WebBrowser);

                // Recupere le titre de la fenetre où est le WebBrowser
                // C'est necessaire pour retrouver le plugin
                Window window = Window.GetWindow(video.WebBrowser);
                video.WindowTitle = window.Title;

                return true;

            }
            catch (System.Exception e)
            {
                CLogger.Error(e);
                return false;
            }
        }

    }
}
