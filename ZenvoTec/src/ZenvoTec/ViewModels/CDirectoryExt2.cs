/*
 * Adds a checkable flag to a directory, with a change notification on each assignment, and a
 * display name read straight from Name.
 */
using TWS_Database;

namespace ZenvoTec.ViewModels
{
    public class CDirectoryExt2 : CDirectory
    {
        private bool _isChecked;
        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                _isChecked = value;
                // Notifies on every assignment, even when the value is unchanged.
                RaisePropertyChanged("IsChecked");
            }
        }


        public string DisplayName
        {
            get
            {

                return Name;
            }
        }
    }
}
