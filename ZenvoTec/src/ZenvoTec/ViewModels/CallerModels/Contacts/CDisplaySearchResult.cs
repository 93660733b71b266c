/*
 * Plain, non-selectable contact entry for search results, carrying name, company and person
 * identifier fields; it holds no resources to release.
 */
using Telvirex.TWS.GenericClass;

namespace ZenvoTec.ViewModels.CallerModels.Contacts
{
    public class CDisplaySearchResult : IDisplayContacts
    {
        /// <summary>
        /// The getter is always false and the setter discards its value.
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
