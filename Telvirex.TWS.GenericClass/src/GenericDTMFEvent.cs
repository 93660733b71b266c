/*
 * Defines two DTMF payloads with the same success flag and text: one exposing properties for data
 * contracts, one with public fields for binary serialization only.
 */
using System;
using System.Runtime.Serialization;

namespace Telvirex.TWS.GenericClass
{
    [Serializable]
    [DataContract]
    public class CGenericDTMFEvent
    {
        private bool _success;
        private string _dtmfEvent;

        //------------------------------------------------------------
        [DataMember]
        public bool success
        {
            get { return _success; }
            set { _success = value; }
        }
        //------------------------------------------------------------
        [DataMember]
        public string dtmfEvent
        {
            get { return _dtmfEvent; }
            set { _dtmfEvent = value; }
        }

        //------------------------------------------------------------
        public CGenericDTMFEvent()
        {
            // Starting from an empty string spares a null check for objects built here;
            // DataContractSerializer does not run this constructor, so a deserialized copy lacking
            // the member holds null.
            _dtmfEvent = string.Empty;
        }
    }

    [Serializable]
    public class CGenericDTMFToPlay
    {
        public bool success;
        public string dtmfEvent;

        //------------------------------------------------------------
        public CGenericDTMFToPlay()
        {
            dtmfEvent = string.Empty;
        }
    }
}
