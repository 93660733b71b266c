/*
 * Exposes a list of phone queues to the UI whose own CollectionChanged event carries both the base
 * list's add and remove notifications and manual Reset notifications. IsQueueList is true only
 * when the authorisation has TWS_ALERTER and the list is not empty. The "CloseCallQueuesWindow"
 * message clears IsExternal on every queue in the shared Datas.PhoneQueues list.
 */
using System;
using System.Linq;
using System.Runtime.Versioning;
using ZenvoTec.Utils;

using System.Collections.ObjectModel;
using System.Collections.Specialized;
using TWS_Logger;
using GalaSoft.MvvmLight.Messaging;

namespace ZenvoTec.ViewModels
{
    public class CPhoneQueues : ObservableCollection<CPhoneQueueExt>, INotifyCollectionChanged
    {

        /*
        * Return true if there is pannal to show in side caller 
        */
        public bool IsQueueList
        {
            get
            {
                CLogger.Warn(Count.ToString());
                // Either a missing TWS_ALERTER right or an empty list hides the panel, and Count
                // is logged on every read.
                if (!ViewModelLocator.Authorisation.TWS_ALERTER || Count < 1)
                    return false;
                return true;
            }
        }

        public CPhoneQueues()
        {
            Messenger.Default.Register<GalaSoft.MvvmLight.Messaging.NotificationMessage>(this, "CloseCallQueuesWindow", onAllInternal);
            // Pass the base add and remove notifications on to the interface event.
            base.CollectionChanged += (s, e) => { if (CollectionChanged != null) CollectionChanged(this, e); };
        }

        private void onAllInternal(GalaSoft.MvvmLight.Messaging.NotificationMessage message)
        {
            ViewModelLocator.Instance.Datas.PhoneQueues.ForEach(u => { u.IsExternal = false; });
            CLogger.Info("Internal all call queues");
        }

        /*
        * Force UI to update
        * CPhoneQueuesWindow.xaml :
        *   <userControl:QueueArrivalListUserControl hidden:Visibility.IfFalse="{Binding IsQueueList}" />
        */
        public new event NotifyCollectionChangedEventHandler CollectionChanged;
        /// <summary>
        /// A Reset carries no item details, so listeners such as the IsQueueList binding re-read
        /// everything; nothing is raised when there are no subscribers.
        /// </summary>
        public void RaiseCollectionChanged()
        {
            if (CollectionChanged != null)
                CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void OpenExternalCallQueues()
        {
            // The window message is sent only when at least one queue in the shared list is
            // flagged IsExternal.
            if (ViewModelLocator.Instance.Datas.PhoneQueues.Count(u => u.IsExternal) > 0)
                Messenger.Default.Send(new NotificationMessage("DorreNoQueuesWindow"), "DorreNoQueuesWindow");
        }
    }
}
