using GalaSoft.MvvmLight;
using System;
using TWS_Constants;
using Languages = TWS_Localizing.Languages;

namespace DalvaTro
{
    /// <summary>
    /// A details on calendar entry like start date, end date, status busy
    /// </summary>
    public class CCalendarDetails : ViewModelBase
    {
        private string _statusBusy;
        
        private String _summary;

        private bool _isPrivate;

        /// <summary>
        /// Indicate if this calendar event is a private event
        /// </summary>
        public bool IsPrivate
        {
            get { return _isPrivate; }
            set
            {
                _isPrivate = value;
                RaisePropertyChanged("IsPrivate");
            }
        }

        /// <summary>
        /// The status busy of this calendar entry
        /// </summary>
        public string StatusBusy
        {
            get { return _statusBusy; }
            // StatusBusyMessage is derived from this value, so both names are raised.
            set {
                _statusBusy = value;
                RaisePropertyChanged("StatusBusy");
                RaisePropertyChanged("StatusBusyMessage");
            }
        }

        /// <summary>
        /// The full description to diplay in the infocard detail component
        /// </summary>
        public string StatusBusyMessage
        {
            get
            {
                // Matching is exact and case sensitive; null or any other code gives an empty
                // message rather than an error.
                switch (StatusBusy)
                {
                    case "FREE":   return Languages.Language.Calendar_Free;
                    case "TENTATIVE": return Languages.Language.Calendar_Tentative;
                    case "BUSY": return Languages.Language.Calendar_Busy;
                    case "OOF": return Languages.Language.Calendar_OutOfOffice;
                    case "WORKING_ELSEWHERE": return Languages.Language.Calendar_WorkingElsewhere;
                    default:    return string.Empty;
                }
            }
        }

        /// <summary>
        /// The summary of this calendar entry
        /// </summary>
        public String Summary
        {
            get { return _summary; }
            set { _summary = value;
            RaisePropertyChanged("Summary");
            }
        }

        private DateTime _start;
        /// <summary>
        /// The date of the begining of the calendar entry
        /// </summary>
        public DateTime Start
        {
            get { return _start; }
            // Only DisplayStart is raised, not Start, so bindings to Start itself are not
            // refreshed.
            set { _start = value; RaisePropertyChanged("DisplayStart"); }
        }

        /// <summary>
        /// The formatted display date to display in the detail infocard component
        /// </summary>
        public string DisplayStart
        {
            get
            {
                // Start is converted to local time before formatting, so a Kind of Local or
                // Unspecified is treated as already local, and only UTC values shift.
                string hoursDisplay = Start.ToLocalTime().ToShortTimeString();
                return Start.ToLocalTime().ToLongDateString() + " " + hoursDisplay;
            }
        }

        private DateTime _end;
        /// <summary>
        /// The date of the ending of the calendar entry
        /// </summary>
        public DateTime End
        {
            get { return _end; }
            // Only DisplayEnd is raised, not End.
            set { _end = value; RaisePropertyChanged("DisplayEnd"); }
        }

        /// <summary>
        /// The formatted display end date to display in the detail infocard component
        /// </summary>
        public string DisplayEnd
        {
            get
            {
                // Same rule as DisplayStart: long date, a space, then short time, both in local
                // time.
                string hoursDisplay = End.ToLocalTime().ToShortTimeString();
                return End.ToLocalTime().ToLongDateString() + " " + hoursDisplay;
            }
        }
    }
}
