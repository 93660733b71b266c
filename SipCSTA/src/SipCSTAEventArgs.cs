/*
 * Carries one SIP/CSTA event: the SIP URI, SIP call ID, the CSTA ASN.1 PDU and an optional phone
 * context, each replaceable through its setter after construction.
 */
using System;
using CSTAp3XMLEd3.PDUS;
using Unigone.Asn1RT.Type;

namespace SipCSTA;

public class SipCSTAEventArgs : EventArgs
{
	private Asn1Type cstap3Pdu;

	private string sipUri;

	private string sipCallId;

	private TWSCSTAPhoneContext phoneContext;

	/// <summary>
	/// Leaves PhoneContext null; use the four-argument overload to supply it.
	/// </summary>
	public SipCSTAEventArgs(string sipURI, string sipCallId, Asn1Type cstap3PDU)
	{
		cstap3Pdu = cstap3PDU;
		sipUri = sipURI;
		this.sipCallId = sipCallId;
	}

	public SipCSTAEventArgs(string sipURI, string sipCallId, Asn1Type cstap3PDU, TWSCSTAPhoneContext phoneContext)
	{
		cstap3Pdu = cstap3PDU;
		sipUri = sipURI;
		this.sipCallId = sipCallId;
		this.phoneContext = phoneContext;
	}

	public string SipURI
	{
		get
		{
			return sipUri;
		}
		set
		{
			sipUri = value;
		}
	}

	public string SipCallID
	{
		get
		{
			return sipCallId;
		}
		set
		{
			sipCallId = value;
		}
	}

	/// <summary>
	/// Gives the PDU typed as a TelServicePDU, or null when no PDU is set or it is another ASN.1
	/// type.
	/// </summary>
	protected internal TelServicePDU RequestPDU
	{
		get
		{
			if (cstap3Pdu == null || !(cstap3Pdu is TelServicePDU))
			{
				return null;
			}
			return (TelServicePDU)cstap3Pdu;
		}
	}

	public Asn1Type CSTAp3PDU
	{
		get
		{
			return cstap3Pdu;
		}
		set
		{
			cstap3Pdu = value;
		}
	}

	public TWSCSTAPhoneContext PhoneContext
	{
		get
		{
			return phoneContext;
		}
		set
		{
			phoneContext = value;
		}
	}
}
