/*
 * Keeps per-PBX state: a map from cross-reference ID to device context, a map from invoke ID to
 * SIP URI, and a counter that issues invoke IDs. GetNextInvokeID records which URI owns each new
 * ID. GetSipURI later resolves and consumes that ID. Both maps are synchronized Hashtables, but
 * scans and other multi-step updates also lock on the instance so they stay consistent.
 */
using System;
using System.Collections;

namespace SipCSTA;

public class PBXContext
{
	private IDictionary deviceContextsByCrossRefId;

	private IDictionary sipUrisByInvokeId;

	private long nextInvokeId;

	private string pbxDomain;

	private int cstaPhase;

	public PBXContext(string pbxDomain, int cstaPhase)
	{
		this.pbxDomain = pbxDomain;
		this.cstaPhase = cstaPhase;
		deviceContextsByCrossRefId = Hashtable.Synchronized(new Hashtable());
		sipUrisByInvokeId = Hashtable.Synchronized(new Hashtable());
		nextInvokeId = 0L;
	}

	public string PbxDomain => pbxDomain;

	/// <summary>
	/// Does nothing unless both arguments are non-null; otherwise drops the device context and only
	/// the first invoke ID found for the URI.
	/// </summary>
	public void RemoveSipURI(string sipURI, string crossRefID)
	{
		if (sipURI != null && crossRefID != null)
		{
			deviceContextsByCrossRefId.Remove(crossRefID);
			lock (this)
			{
				object key = null;
				foreach (DictionaryEntry entry in sipUrisByInvokeId)
				{
					if (sipURI.Equals(entry.Value))
					{
						key = entry.Key;
						break;
					}
				}
				if (key != null)
				{
					sipUrisByInvokeId.Remove(key);
				}
			}
		}
	}

	public void RemoveCrossRefID(string crossRefID)
	{
		if (crossRefID != null)
		{
			deviceContextsByCrossRefId.Remove(crossRefID);
		}
	}

	/// <summary>
	/// sipURI must not be null. An older ID held by the same URI is dropped first, so asking twice
	/// (IDs 0 then 1) leaves only key 1 mapped to it.
	/// </summary>
	public long GetNextInvokeID(string sipURI)
	{
		lock (this)
		{
			bool found = false;
			long oldInvokeId = 0L;
			IDictionaryEnumerator enumerator = sipUrisByInvokeId.GetEnumerator();
			while (enumerator.MoveNext() && !found)
			{
				if (sipURI.Equals(enumerator.Value))
				{
					oldInvokeId = (long)enumerator.Key;
					found = true;
				}
			}
			if (found)
			{
				sipUrisByInvokeId.Remove(oldInvokeId);
			}
			sipUrisByInvokeId.Add(nextInvokeId, sipURI);
			return nextInvokeId++;
		}
	}

	/// <summary>
	/// Returns null for an unknown ID; a found entry is removed, so a second lookup also yields
	/// null.
	/// </summary>
	public string GetSipURI(long invokeID)
	{
		lock (this)
		{
			string result = (string)sipUrisByInvokeId[invokeID];
			sipUrisByInvokeId.Remove(invokeID);
			return result;
		}
	}

	public DeviceContext GetDeviceContext(string crossRefID)
	{
		if (crossRefID != null)
		{
			return (DeviceContext)deviceContextsByCrossRefId[crossRefID];
		}
		return null;
	}

	/// <summary>
	/// Returns the live map itself, so caller changes affect this context.
	/// </summary>
	public IDictionary GetDeviceContextsByCrossRefID()
	{
		return deviceContextsByCrossRefId;
	}

	public IDictionary GetInvokeIDs()
	{
		return sipUrisByInvokeId;
	}
}
