/*
 * Sends play and stop requests for media through the MVVM Light default messenger, so that a view
 * can act on them without holding a reference to the sender. Play builds a media message from a
 * URL, a loop flag and a kind, refuses to loop the SOUND kind, and sends the message on one token.
 * Stop sends a plain notification on a separate token.
 */
using System;
using GalaSoft.MvvmLight.Messaging;

namespace ZenvoTec.Utils.Messengers
{
    public enum EPlayMediaType
    {
        SOUND,
        ALERT
    }

    public class NotificationMessageMedia : NotificationMessage
    {
        /// <summary>
        /// The constructor is private, so every media message is built by Play.
        /// </summary>
        private NotificationMessageMedia()
            : base("")
        {
        }

        public Uri URI { get; set; }
        public bool PlayLoop { get; set; }
        public EPlayMediaType Type { get; set; }

        public static void Play(string url, EPlayMediaType type)
        {
            Play(url, false, type);
        }
        /// <summary>
        /// new Uri throws when url is null or is not a well-formed absolute URI, so nothing is sent
        /// in that case.
        /// </summary>
        public static  void Play(string url, bool playLoop, EPlayMediaType type)
        {
            if (playLoop && type == EPlayMediaType.SOUND)
            {
                throw new Exception("a media type SOUND can not loop");
            }

            // The type argument is checked and copied into the message.
            var msg = new NotificationMessageMedia
                          {
                              URI = new Uri(url),
                              PlayLoop = playLoop,
                              Type = type
                          };
            Messenger.Default.Send(msg, "Media_PlayMediaElement");
        }
        public static void Stop()
        {
            Messenger.Default.Send(new NotificationMessage(""), "Media_StopMediaElement");
        }
    }
}
