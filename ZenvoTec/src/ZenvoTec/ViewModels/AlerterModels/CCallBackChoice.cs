/*
 * Builds the callback delay options that are shown to the user. The list always holds fixed delays
 * of 5, 10, 15, 30, 60 and 120 minutes. An "available soon" entry goes in front of them only when
 * the caller allows a presence-based callback.
 */
using System.Collections.Generic;
using TWS_Localizing.Languages;

namespace ZenvoTec.ViewModels.AlerterModels
{
    public class CCallBackChoice
    {
        public string ChoiceName { get; set; }
        /// <summary>
        /// The delay is in minutes: CCallBackManager turns it into TimeSpan(0, Time, 0).
        /// </summary>
        public int Time { get; set; }
        /// <summary>
        /// Marks the one entry that waits for presence instead of a timer. Its Time stays 0.
        /// </summary>
        public bool isAvailable { get; set; }

        public static List<CCallBackChoice> GetChoices(bool canCallBackByPresence)
        {
            var c1 = new CCallBackChoice { ChoiceName = Language.AvailableSoon, isAvailable = true };
            var c2 = new CCallBackChoice { ChoiceName = "5 " + Language.Minutes, Time = 5};
            var c3 = new CCallBackChoice { ChoiceName = "10 " + Language.Minutes, Time = 10 };
            var c4 = new CCallBackChoice { ChoiceName = "15 " + Language.Minutes, Time = 15 };
            var c5 = new CCallBackChoice { ChoiceName = "30 " + Language.Minutes, Time = 30 };
            var c6 = new CCallBackChoice { ChoiceName = "1 " + Language.Hours, Time = 60 };
            var c7 = new CCallBackChoice { ChoiceName = "2 " + Language.Hours, Time = 120 };

            var choices = new List<CCallBackChoice>
                          {
                              c2,
                              c3,
                              c4,
                              c5,
                              c6,
                              c7,
                          };
            // With false the list has six entries and index 0 is "5 minutes". With true it has
            // seven and index 0 is "available soon", which is the entry CCallBackNotification
            // preselects.
            if (canCallBackByPresence)
            {
                choices.Insert(0, c1);
            }
            return choices;
        }
    }
}
