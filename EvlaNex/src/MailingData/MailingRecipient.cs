using TWS_Database;

namespace MailingData
{
	/// <summary>
	/// Rundbrief-Klasse
	/// </summary>
	internal class MailingRecipient
	{
		private lotus.domino.Database mailDatabase;

		private TWS_Database.CContact contact;

#if framework4
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
#endif
		public TWS_Database.CContact GetContact() { return contact; }

#if framework4
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
#endif
		public void SetContact(TWS_Database.CContact value) { contact = value; }

		public lotus.domino.Database Mail
		{

#if framework4
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
#endif
			get {return mailDatabase;}
#if framework4
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
#endif
			set {mailDatabase = value;}
		}
	}
}
