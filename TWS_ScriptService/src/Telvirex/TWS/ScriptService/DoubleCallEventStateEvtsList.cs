/*
 * Suppresses repeated handling of the same call event for a device number within a short window.
 * Each device number maps to a list of call identity strings, built from the call object's id and
 * state plus fields of its first one or two connections. Authorized records a new identity and
 * returns true, and returns false for a repeat. A background thread then removes that identity
 * after two seconds, so the same event is accepted again later. The dictionary is locked for key
 * access and each list is locked separately for its contents.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Telvirex.TWS.GenericClass;
namespace Telvirex.TWS.ScriptService
{
	public class DoubleCallEventStateEvtsList : Dictionary<string,List<string>>
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DoubleCallEventStateEvtsList()
		{
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		string BuildCallId(CGenericCCo c)
		{
			// Stays empty when the call has no connections or the needed connection entries are
			// null; callers treat an empty or whitespace result as having no identity.
			string callId = string.Empty;
			if ((c != null) && (c.m_Connections != null) && (c.m_Connections.Length != 0))
			{
				if ((c.m_Connections.Length == 1) && (c.m_Connections[0] != null))
				{
					callId = (c.m_ccoId + LocalizedStrings.StringLookup.DsHyLvDxOg(0x79C) + c.m_ccoState + LocalizedStrings.StringLookup.DsHyLvDxOg(0x79C) + c.m_Connections[0].m_deviceNumber + LocalizedStrings.StringLookup.DsHyLvDxOg(0x79C) + c.m_Connections[0].m_callLogId + LocalizedStrings.StringLookup.DsHyLvDxOg(0x79C) + c.m_Connections[0].m_currentState);
				}
				else if ((c.m_Connections[0] != null) && (c.m_Connections[1] != null))
				{
					// With two or more connections only the first two contribute, so calls that
					// differ only in later connections share an identity.
					callId = (c.m_ccoId + LocalizedStrings.StringLookup.DsHyLvDxOg(0x79C) + c.m_ccoState + LocalizedStrings.StringLookup.DsHyLvDxOg(0x79C) + c.m_Connections[0].m_deviceNumber + LocalizedStrings.StringLookup.DsHyLvDxOg(0x79C) + c.m_Connections[0].m_callLogId + LocalizedStrings.StringLookup.DsHyLvDxOg(0x79C) + c.m_Connections[0].m_currentState + LocalizedStrings.StringLookup.DsHyLvDxOg(0x79C) + c.m_Connections[1].m_deviceNumber + LocalizedStrings.StringLookup.DsHyLvDxOg(0x79C) + c.m_Connections[1].m_callLogId + LocalizedStrings.StringLookup.DsHyLvDxOg(0x79C) + c.m_Connections[1].m_currentState);
				}
			}
			return callId;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		bool IsRegistered(string deviceNumber, CGenericCCo cco)
		{
			var registered = false;
			string id = BuildCallId(cco);
			if (!string.IsNullOrWhiteSpace(id))
			{
				lock (this)
				{
					// Only reads, unlike Authorized, and never adds a key.
					registered = ContainsKey(deviceNumber);
					if (registered)
					{
						registered = this[deviceNumber].Contains(id);
					}
				}
			}
			return registered;
		}
		/// <summary>
		/// return false - if DN and cco present in dictionary
		/// return true  - other way
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool Authorized(string deviceNumber, CGenericCCo cco)
		{
			if ((cco != null) && (cco.m_Connections != null) && (cco.m_Connections.Length != 0))
			{
				string id = BuildCallId(cco);
				Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(0x8E2), new object[] {
					deviceNumber,
					id
				});
				if (!string.IsNullOrWhiteSpace(id))
				{
					List<string> list;
					lock (this)
					{
						if (!ContainsKey(deviceNumber))
						{
							// Keys are never removed, so the dictionary keeps one entry per
							// distinct device number seen.
							Add(deviceNumber, new List<string>());
						}
						list = this[deviceNumber];
					}
					// The per-extension list is fetched under the dictionary lock and then locked
					// on its own, so this relies on entries never being removed from the dictionary.
					lock (list)
					{
						if (list.Contains(id))
						{
							// A repeat within the window is refused without starting another
							// removal thread.
							return false;
						}
						list.Add(id);
					}
					// One thread per accepted event; each one sleeps two seconds before removing
					// its identity.
					Thread t = new Thread(RemoveOldId);
					t.IsBackground = true;
					t.Start(deviceNumber + LocalizedStrings.StringLookup.DsHyLvDxOg(0x31C) + id);
					return true;
				}
			}
			// A call with no usable identity is refused as well, the same result as a duplicate.
			return false;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void RemoveOldId(object id)
		{
			string s = (string)id;
			if (!string.IsNullOrWhiteSpace(s))
			{
				Thread.Sleep(2000);
				// arr[0] is taken as the device number and arr[1] as the identity.
				string[] arr = s.Split(LocalizedStrings.StringLookup.DsHyLvDxOg(0x31C).ToCharArray());
				List<string> list;
				lock (this)
				{
					// The key exists here because Authorized added it before starting this thread.
					list = this[arr[0]];
				}
				lock (list)
				{
					// List.Remove drops only the first matching entry.
					list.Remove(arr[1]);
				}
			}
		}
	}
}
