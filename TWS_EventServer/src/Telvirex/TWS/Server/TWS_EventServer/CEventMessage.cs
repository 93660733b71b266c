/*
 * Builds a CEventMessage from a raw payload and can overwrite that payload with its serialized
 * generic event.
 */
using System.Runtime.CompilerServices;
using System;

using TWS_Constants;
using Telvirex.TWS.GenericClass;
using TWS_Logger;

namespace Telvirex.TWS.Server.TWS_EventServer
{
    public partial class CEventMessage
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
		public CEventMessage(object eventMessage, ESocketServerType serverType, ESocketEventActionType eventActionType)
		{
            // Empty text marks the string form as not yet derived, so EventMessageString decodes
            // the object on its first read.
            this._eventMessageString = string.Empty;

			// generate a guid message
			this._guidMessage = Guid.NewGuid().ToString();

			// message for server type dedicated
			this._serverTypeDedicated = serverType;

			// event connection action type
			this._eventConnectionActionType = eventActionType;

			this._eventMessageObject = eventMessage;
		}

        /// <summary>
        /// Unlike the EventMessageObject getter, this replaces any existing object; on failure the
        /// old object stays and the error is logged. The cached text is not cleared, so
        /// EventMessageString can still return the earlier text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SerializeGenericEventToEventObject()
        {
            try
            {
                this._eventMessageObject = this.GenericEventSerializer.serializeGenericEventFromObject(this._eventMessageGeneric);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
    }
}
