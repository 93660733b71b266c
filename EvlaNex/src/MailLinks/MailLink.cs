/*
 * Pairs an open Lotus Domino mail database with the stored contact who owns it. The private Lotus
 * reader creates one per matched user, then reads contacts from Mail and stamps each with
 * GetContact's Guid.
 */
using lotus.domino;
using TWS_Database;

namespace MailLinks
{
    internal class MailLink
    {
        /// <summary>
        /// Holds whatever database was assigned, without checking that it is open.
        /// </summary>
        private Database mail;

        private CContact contact;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CContact GetContact()
        {
            return contact;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetContact(CContact value)
        {
            contact = value;
        }

        public Database Mail
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return mail; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { mail = value; }
        }
    }
}
