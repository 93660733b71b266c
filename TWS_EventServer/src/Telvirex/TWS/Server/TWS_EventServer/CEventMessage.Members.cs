/*
 * Keeps one event in up to four linked forms: the raw object given at construction, its text, a
 * deserialized CGenericEvent, and JSON bytes built from that event. Each form is derived on first
 * read from another form and cached in its field. Byte payloads are decoded as UTF-8 and, when
 * they carry the javaClass event marker, parsed into a generic event. A generic event set from
 * outside is serialized into the object or to JSON. Conversion failures are logged and leave the
 * form null, so the next read tries again.
 */
using System.Runtime.CompilerServices;
using System;
using System.Text;

using TWS_Constants;
using Telvirex.TWS.GenericClass;
using TWS_Logger;

namespace Telvirex.TWS.Server.TWS_EventServer
{
    public partial class CEventMessage
    {
		/// <summary>
		/// One serializer is shared by every message and created on first use through the
		/// GenericEventSerializer property.
		/// </summary>
		private static CGenericEventSerializer _genericEventSerializer;

		private string _guidMessage;
		private ESocketServerType _serverTypeDedicated;
		private ESocketEventActionType _eventConnectionActionType;

		public string GuidMessage
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this._guidMessage; }
		}

		public ESocketServerType ServerTypeDedicated
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this._serverTypeDedicated; }
		}

		public ESocketEventActionType EventConnectionActionType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this._eventConnectionActionType; }
		}

		private object _eventMessageObject;
		public object EventMessageObject
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				// Reads the generic field directly and fills the object only while it is null, so
				// an existing object is never replaced here.
				if (this._eventMessageObject == null && this._eventMessageGeneric != null)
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

				return this._eventMessageObject; 
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				this._eventMessageObject = value; 
			}
		}

		private string _eventMessageString;
		public string EventMessageString
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				// The constructor stores string.Empty, so the first read always derives the text,
				// and a whitespace-only result is derived again on each read.
				if (string.IsNullOrWhiteSpace(this._eventMessageString))
				{
					try
					{
						// An object that is neither byte[] nor string leaves the text empty.
						if (this.EventMessageObject is byte[])
						{
							// Encoding.UTF8.BodyName is "utf-8", so the bytes are decoded as
							// UTF-8.
							this._eventMessageString = Encoding.GetEncoding(Encoding.UTF8.BodyName)
										   .GetString((byte[])this.EventMessageObject);
						}
						else if (this.EventMessageObject is string)
						{
							this._eventMessageString = (string)this.EventMessageObject;
						}
					}
					catch (Exception ex)
					{
						CLogger.Error(ex);
					}
				}

				return this._eventMessageString; 
			}
		}

		private byte[] _eventMessageJSONBytes;
		public byte[] EventMessageJSONBytes
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				// Reading EventMessageGeneric here may first parse the raw bytes, so JSON bytes
				// can be produced for a message that arrived as bytes.
				if (this._eventMessageJSONBytes == null && this.EventMessageGeneric != null)
				{
					try
					{
						this._eventMessageJSONBytes = this.GenericEventSerializer.serializeGenericEventToJSONBytesFromObject(this.EventMessageGeneric);
					}
					catch (Exception ex)
					{
						CLogger.Error(ex);
					}
				}

				return this._eventMessageJSONBytes; 
			}
		}

		private CGenericEvent _eventMessageGeneric;
		public CGenericEvent EventMessageGeneric
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				try
				{
					// All four tests must pass: no cached event, a byte[] payload, non-empty text,
					// and the javaClass marker. A string payload, such as the ASCII text from
					// EventSocketService.OnReceived, never yields a generic event here.
					if (this._eventMessageGeneric == null && 
						this._eventMessageObject is byte[] && 
						!string.IsNullOrEmpty(this.EventMessageString) && 
						this.EventMessageString.IndexOf("\"javaClass\":\"com.csc.event.Event\"") >= 0)
					{
						this._eventMessageGeneric = this.GenericEventSerializer.deserializeByteToGenericEvent(
							(byte[])this._eventMessageObject, Encoding.UTF8.BodyName);
					}
				}
				catch (Exception ex)
				{
					CLogger.Error(ex);
				}

				return this._eventMessageGeneric; 
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				this._eventMessageGeneric = value; 
			}
		}

		public string UserGuid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// UserGuid, ObjectGuid and EventType return string.Empty when no generic event can
				// be obtained, and otherwise return the event's own field, which may itself be
				// null.
				string retVal = string.Empty;
				if (this.EventMessageGeneric != null)
				{
					retVal = this.EventMessageGeneric.userGuid;
				}

				return retVal;
			}
		}

		public string ObjectGuid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				string retVal = string.Empty;
				if (this.EventMessageGeneric != null)
				{
					retVal = this.EventMessageGeneric.objectGuid;
				}

				return retVal;
			}
		}

		public string EventType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				string retVal = string.Empty;
				if (this.EventMessageGeneric != null)
				{
					retVal = this.EventMessageGeneric.eventType;
				}

				return retVal;
			}
		}	

		private CGenericEventSerializer GenericEventSerializer
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Created by the first message that needs a conversion and reused by every later
				// one.
				if (CEventMessage._genericEventSerializer == null)
				{
					CEventMessage._genericEventSerializer = new CGenericEventSerializer();
				}

				return CEventMessage._genericEventSerializer;
			}
		}

		private bool _isIdentityEvent;
		public bool IsIdentityEvent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this._isIdentityEvent; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this._isIdentityEvent = value; }
		}
    }
}
