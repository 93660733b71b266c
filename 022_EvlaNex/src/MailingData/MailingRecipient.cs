using SELDAREX_Database;

namespace MailingData
{
	/// <summary>
	/// Rundbrief-Klasse
	/// </summary>
	internal class MailingRecipient
	{
		private lotus.domino.Database mailDatabase;

		private SELDAREX_Database.CContact contact;

#if framework4
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
#endif
		public SELDAREX_Database.CContact GetContact() { return contact; }

#if framework4
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
#endif
		public void SetContact(SELDAREX_Database.CContact value) { contact = value; }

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
