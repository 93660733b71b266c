/*
 * Wraps a single ring-tone value as a serializable event object.
 */
using System;

using TWS_Constants;

namespace Telvirex.TWS.GenericClass
{
   [Serializable]
    public class CGenericSoundEvent
    {
        /// <summary>
        /// The parameterless constructor leaves this at the enum's zero value.
        /// </summary>
        public ERingTone waveTone;

        //------------------------------------------------------------
        public CGenericSoundEvent() 
        { }
        
        //------------------------------------------------------------
        public CGenericSoundEvent(ERingTone _waveTone)
        {
            waveTone = _waveTone;
        }
    }
}
