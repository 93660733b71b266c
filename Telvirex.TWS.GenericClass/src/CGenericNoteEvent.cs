/*
 * Carries a single note number as a serializable event.
 */
using System;
using System.Runtime.Serialization;
using TWS_Constants;

namespace Telvirex.TWS.GenericClass
{
    [Serializable]
    [DataContract]
    public class CGenericNoteEvent
    {
        private int noteNumber;

        [DataMember]
        public int NoteNumber
        {
            get { return noteNumber; }
            set { noteNumber = value; }
        }

        public CGenericNoteEvent(int _noteNumber)
        {
            noteNumber = _noteNumber;
        }

        /// <summary>
        /// Leaves the note number at 0, which a deserializer can then overwrite.
        /// </summary>
        public CGenericNoteEvent()
        {
        }
    }
}
