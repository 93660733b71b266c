/*
 * Non-selectable entry that splits a contact display into sections, using the same name and
 * identifier fields as real contacts.
 */
using GalaSoft.MvvmLight;
using Telvirex.TWS.GenericClass;

namespace ZenvoTec.ViewModels.CallerModels.Contacts
{
    public class CDisplaySeparator : IDisplayContacts
    {
        /// <summary>
        /// Always false and the setter ignores assignments, so a separator can never become
        /// selected.
        /// </summary>
        public bool IsSelectable { get { return false; } set { } }

        public string DisplayNameExt { get; set; }

        public string Company { get; set; }

        public string Firstname { get; set; }

        public string Lastname { get; set; }

        public string PersonGuid { get; set; }

        public void Dispose()
        {

        }
    }
}
