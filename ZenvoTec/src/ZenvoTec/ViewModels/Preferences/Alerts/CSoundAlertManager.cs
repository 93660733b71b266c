/*
 * Tracks the calls that are active directly and those waiting in a call queue, updating both from
 * CEventParser events keyed by m_ccoId. When the alert preferences ask for a looping call-queue
 * sound, it sends a messenger notification to start the sound while a queued call waits and no
 * direct call is active, and to stop it otherwise. The event subscription is made in the
 * constructor and toggled by Update.
 */
using System;
using System.Linq;
using Telvirex.TWS.GenericClass;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using TWS_Constants;
using TWS_Logger;
using ZenvoTec.EventManager;
using ZenvoTec.Utils.CustomEventArgs;
using System.Collections.Generic;

namespace ZenvoTec.ViewModels.Preferences.Alerts
{
    /// <summary>
    /// Sound Alert Manager
    /// </summary>
    public class CSoundAlertManager
    {
        /// <summary>
        /// Each list holds at most one entry per m_ccoId. The first object seen for an id is kept.
        /// </summary>
        private List<CGenericCCo> ActiveCalls = new List<CGenericCCo>();
        private List<CGenericQueuedCCo> ActiveCallsQueues = new List<CGenericQueuedCCo>();
        /// <summary>
        /// Guards against attaching the handlers twice to the static CEventParser events, which
        /// would run each handler twice per event.
        /// </summary>
        private Boolean isSubscribeEvent = false;

        public CSoundAlertManager()
        {
            subscribeEvents();
        }

        private void subscribeEvents()
        {
            if (isSubscribeEvent == false)
            {
                CEventParser.OnCallEvent += onCallEvent;
                CEventParser.OnCallQueueEvent += CEventParser_OnCallQueueEvent;
            }

            isSubscribeEvent = true;

        }

        private void unSubscribeEvents()
        {
            // Detaching always runs. Removing a handler that is not attached has no effect on a
            // standard event.
            CEventParser.OnCallEvent -= onCallEvent;
            CEventParser.OnCallQueueEvent -= CEventParser_OnCallQueueEvent;
            isSubscribeEvent = false;

        }

        /// <summary>
        /// An ENDED state removes the queued call. Any other state adds it if its id is not already
        /// tracked.
        /// </summary>
        private void CEventParser_OnCallQueueEvent(object sender, CallQueueEventArgs e)
        {
            if (e.GenericQueuedCCo != null)
            {
                if (e.GenericQueuedCCo.m_ccoState == ECCoState.ENDED)
                {
                    removeCallsQueue(e.GenericQueuedCCo);
                }
                else
                {
                    addCallsQueue(e.GenericQueuedCCo);
                }
            }

            // The condition is re-evaluated even when the event carries no queued call.
            testConditionToPlaySoundAlert();
        }

        private void addCallsQueue(CGenericQueuedCCo genericQueuedCCo)
        {
            // Later events for an id already tracked do not replace the stored object.
            if (!ActiveCallsQueues.Any(u => u.m_ccoId == genericQueuedCCo.m_ccoId))
            {
                ActiveCallsQueues.Add(genericQueuedCCo);
            }
        }

        private void removeCallsQueue(CGenericQueuedCCo genericQueuedCCo)
        {
            if (ActiveCallsQueues.Any(u => u.m_ccoId == genericQueuedCCo.m_ccoId))
            {
                var call = ActiveCallsQueues.FirstOrDefault(u => u.m_ccoId == genericQueuedCCo.m_ccoId);
                ActiveCallsQueues.Remove(call);
            }
        }

        private void addCalls(CGenericCCo genericCCo)
        {
            if (!ActiveCalls.Any(u => u.m_ccoId == genericCCo.m_ccoId))
            {
                ActiveCalls.Add(genericCCo);
            }
        }

        private void removeCalls(CGenericCCo genericCCo)
        {
            if (ActiveCalls.Any(u => u.m_ccoId == genericCCo.m_ccoId))
            {
                var call = ActiveCalls.FirstOrDefault(u => u.m_ccoId == genericCCo.m_ccoId);
                ActiveCalls.Remove(call);
            }
        }

        /// <summary>
        /// True re-subscribes (the flag prevents doubles). False detaches, so the lists stop
        /// changing until Update(true) is called.
        /// </summary>
        public void Update(Boolean _loopCallQueueSound)
        {
            try
            {
                if (_loopCallQueueSound)
                {
                    subscribeEvents();
                }
                else
                {
                    unSubscribeEvents();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// On Call event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">event args</param>
        private void onCallEvent(object sender, CallEventArgs e)
        {
            if (e.GenericCCo != null)
            {
                if (e.GenericCCo.m_ccoState == ECCoState.ENDED)
                {
                    removeCalls(e.GenericCCo);
                }
                else
                {
                    addCalls(e.GenericCCo);
                }
            }

            testConditionToPlaySoundAlert();
        }

        /// <summary>
        /// Play or stop sound alert depend of ActiceCalls or ActiveCallsQueues
        /// </summary>
        private void testConditionToPlaySoundAlert()
        {
            // When either preference is off, this method sends neither message.
            if (ViewModelLocator.Preferences.Alerts.IsIncomingCallInCallQueueSoundAlert && ViewModelLocator.Preferences.Alerts.IsLoopCallQueueSound)
            {
                // Example: one queued call and no direct call sends start. When a call becomes
                // active, ActiveCalls.Count becomes 1 and stop is sent. Every event sends one of
                // the two messages again.
                if (ActiveCallsQueues.Count > 0 && ActiveCalls.Count < 1)
                {
                    //Play sound
                    playSoundAlert();
                }
                else                    
                {
                    //Stop sound
                    stopSoundAlert();
                }
            }
        }

        private void stopSoundAlert()
        {
            // MvvmLight delivers this message only to recipients registered for this token string.
            Messenger.Default.Send<NotificationMessage>(new NotificationMessage(null), "StopPlayCallQueueSoundAlert");          
        }        

        private void playSoundAlert()
        {
            Messenger.Default.Send<NotificationMessage>(new NotificationMessage(null), "StartPlayCallQueueSoundAlert");
        }
    }
}
