/*
 * Wraps a single forward-information object so it can be sent as a serializable event, with no
 * logic of its own.
 */
using System;
using TWS_Logger;
using System.Runtime.Serialization;
using TWS_Database;

namespace Telvirex.TWS.GenericClass
{
    [Serializable]
     [DataContract]
    public class CGenericForwardEvent
    {
          private CForwardInfo _forwardInfo;
        [DataMember]
        public CForwardInfo ForwardInfo
        {
            get { return _forwardInfo; }
            set { _forwardInfo = value; }
        }
    }
}
