/*
 * Carries the data passed with CSTA events. The event argument pairs a decoded ASN.1 ROS PDU with
 * the phone context it belongs to. That context holds the dialed number, the PBX domain and the
 * CSTA phase. Both classes are plain holders whose properties read and write their fields without
 * checks.
 */
using System;
using System.Runtime.CompilerServices;

namespace SipCSTA
{
	public class TWSCSTAEventArgs : EventArgs
	{
		private Unigone.Asn1RT.Type.Asn1Type _rosPDU;
		private TWSCSTAPhoneContext _objPhoneContext;

		[MethodImpl(MethodImplOptions.NoInlining)]public TWSCSTAEventArgs( Unigone.Asn1RT.Type.Asn1Type rosPDU, TWSCSTAPhoneContext phoneContext )
		{
			this._rosPDU = rosPDU;
			this._objPhoneContext = phoneContext;
}

		public Unigone.Asn1RT.Type.Asn1Type ROSPDU
		{
			[MethodImpl(MethodImplOptions.NoInlining)]get
			{
				return _rosPDU;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]set
			{
				_rosPDU = value;
			}
		}

		public TWSCSTAPhoneContext PhoneContext
		{
			[MethodImpl(MethodImplOptions.NoInlining)]get
			{
				return _objPhoneContext;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]set
			{
				_objPhoneContext = value;
			}
		}
	}


	
	public class TWSCSTAPhoneContext
	{
		private string _dialingNumber;
		private string _pbxDomain;		
        private int m_cstaPhase;		

		[MethodImpl(MethodImplOptions.NoInlining)]public TWSCSTAPhoneContext( string dialingNumber, string pbxDomain, int cstaPhase )
		{
			this._dialingNumber = dialingNumber;		
			this._pbxDomain = pbxDomain;			
			// Any phase other than 1 is stored as 2, so 0 or 3 both become 2. The CSTAPhase setter
			// does not apply this rule.
			if (cstaPhase == 1)
				this.m_cstaPhase = 1;
			else
				this.m_cstaPhase = 2;
		}

		/// <summary>
		/// Leaves the dialing number null until it is set through DialingNumber.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]public TWSCSTAPhoneContext(string pbxDomain ,int cstaPhase): this(null,pbxDomain,cstaPhase)
		{}

		public string DialingNumber
		{
			[MethodImpl(MethodImplOptions.NoInlining)]get
			{
				return _dialingNumber;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]set
			{
				_dialingNumber = value;
			}
		}

		

        public int CSTAPhase
        { 
            [MethodImpl(MethodImplOptions.NoInlining)]get 
            { 
                return m_cstaPhase;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]set
            {
                m_cstaPhase = value;
            }
        }
		
		public string PBXDomain
		{
			[MethodImpl(MethodImplOptions.NoInlining)]get
			{
				return _pbxDomain;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]set
			{
				_pbxDomain = value;
			}
		}

	}

}
