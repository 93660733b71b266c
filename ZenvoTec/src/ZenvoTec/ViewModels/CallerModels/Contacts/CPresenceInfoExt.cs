/*
 * Adds display strings and visibility flags to a presence record, reading its Type, StatusBusy,
 * Start and End values. Presence records and calendar records map status codes to different
 * localized labels. CalendarMessage builds a sentence such as "Busy Until 17:30" from the current
 * date and the entry's end, so it can go stale. Update re-announces only that property.
 */
using System;
using GalaSoft.MvvmLight;
using TWS_Constants;
using TWS_Localizing.Languages;

namespace ZenvoTec.ViewModels.CallerModels.Contacts
{
    public class CPresenceInfoExt : TWS_Database.CPresenceInfo
    {
        public string StatusBusyMessage
        {
            get
            {
                return getStatusBusyText();
            }
        }

        /// <summary>
        /// Shown as the long local date and then the short local time, for example the long date
        /// followed by "09:00".
        /// </summary>
        public string DisplayStart
        {
            get
            {
                string datetime = Start.ToLocalTime().ToShortTimeString();
                return Start.ToLocalTime().ToLongDateString() + " " + datetime;
            }
        }

        public string DisplayEnd
        {
            get
            {
                string datetime = End.ToLocalTime().ToShortTimeString();
                return End.ToLocalTime().ToLongDateString() + " " + datetime;
            }
        }

        /// <summary>
        /// FREE and TENTATIVE return null. Any other status without a label leaves the message
        /// empty, so it begins with a space.
        /// </summary>
        public string CalendarMessage
        {
            get
            {
                string message = string.Empty;

                if (this.StatusBusy == "FREE" || this.StatusBusy == "TENTATIVE")
                    return null;

                string endDateMessage = string.Empty;
                string endTimeMessage = string.Empty;
                // Turning the date into text and parsing it back gives local midnight today and
                // tomorrow, for the all-day check below.
                DateTime today = DateTime.Parse(DateTime.Now.ToShortDateString());
                DateTime tomorrow = DateTime.Parse(DateTime.Now.AddDays(1).ToShortDateString());
                endTimeMessage = End.ToLocalTime().ToShortTimeString();

                // The end date is shown only when End's date text differs from today's, so
                // same-day entries show just the time.
                if (DateTime.Now.ToShortDateString() != End.ToShortDateString())
                    endDateMessage = End.ToLocalTime().ToLongDateString();

                if (this.StatusBusy == "BUSY")
                    message = Language.Calendar_Busy;
                else if (this.StatusBusy == "OOF")
                    message = Language.Calendar_OutOfOffice;
                else if (this.StatusBusy == "WORKING_ELSEWHERE")
                    message = Language.Calendar_WorkingElsewhere;

                // All-day only when Start is exactly local midnight today and End is exactly local
                // midnight tomorrow; any other span gets an "Until" text.
                if (today == Start.ToLocalTime() && tomorrow == End.ToLocalTime())
                    message += " " + Language.AllDay;
                else
                {
                    if (string.IsNullOrEmpty(endDateMessage))
                        message += " " + Language.Until + " " + endTimeMessage;
                    else
                    {
                        message += " " + Language.Until + " " + endDateMessage;
                        // An end exactly at 00:00 shows only its date, while 15 March 17:30 shows
                        // the date and then "17:30".
                        if (this.End.Hour != 0 || this.End.Minute != 0)
                            message += " " + endTimeMessage;
                    }
                }

                return message;
            }
        }

        /// <summary>
        /// True only for BUSY, OOF and WORKING_ELSEWHERE; FREE, TENTATIVE and null give false.
        /// </summary>
        public bool DisplayCalendarInContact
        {
            get
            {
                if (!string.IsNullOrEmpty(this.StatusBusy))
                {
                    if (this.StatusBusy == "BUSY" || this.StatusBusy == "OOF" || this.StatusBusy == "WORKING_ELSEWHERE")
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Any non-empty status shows the calendar block in details, including FREE and TENTATIVE.
        /// </summary>
        public bool DisplayCalendarInDetails
        {
            get
            {
                if (!string.IsNullOrEmpty(this.StatusBusy))
                    return true;

                return false;
            }
        }

        public bool IsCalendar
        {
            get
            {
                if (this.Type == EPresenceType.CALENDAR)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Only CalendarMessage changes with time, because it compares End with today, so it is the
        /// only property raised.
        /// </summary>
        public void Update()
        {
            RaisePropertyChanged("CalendarMessage");
        }

        /// <summary>
        /// Picks a label by Type first, so "BUSY" gives the presence label for presence records and
        /// the calendar label for calendar records; unknown statuses or types give an empty string.
        /// </summary>
        private string getStatusBusyText()
        {
            if (this.Type == EPresenceType.PRESENCE)
            {
                switch (this.StatusBusy)
                {
                    case "ONLINE":
                        return Language.Presence_Online;

                    case "OFFLINE":
                        return Language.Presence_Offline;

                    case "BUSY":
                        return Language.Presence_Busy;

                    case "ABSENT":
                        return Language.Presence_Absent;
                }
            }
            else if (this.Type == EPresenceType.CALENDAR)
            {
                switch (this.StatusBusy)
                {
                    case "FREE":
                        return Language.Calendar_Free;

                    case "TENTATIVE":
                        return Language.Calendar_Tentative;

                    case "OOF":
                        return Language.Calendar_OutOfOffice;

                    case "WORKING_ELSEWHERE":
                        return Language.Calendar_WorkingElsewhere;

                    case "BUSY":
                        return Language.Calendar_Busy;
                }
            }

            return string.Empty;
        }
    }
}
