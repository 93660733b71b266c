/*
 * Remembers, for each person GUID, the name of the infocard tab last selected, so a reopened card
 * can show the same tab. A stored name is cleared 45 seconds after Activate, unless Add runs first
 * and stops the countdown.
 */
using System;
using System.Windows.Threading;
using System.Collections.Generic;
using System.Linq;

namespace DalvaTro.Contacts.Infocard
{
    public class InfocardCache
    {
        /// <summary>
        /// Each entry has its own 45-second countdown. The tick handler stops it, so it fires once
        /// per Activate.
        /// </summary>
        private DispatcherTimer _timer = new DispatcherTimer { Interval = new TimeSpan(0, 0, 45) };
        private InfocardCache()
        {
            _timer.Tick += _timer_Tick;
        }

        void _timer_Tick(object sender, EventArgs e)
        {
            _timer.Stop();
            BtnChecked = string.Empty;
        }

        /// <summary>
        /// Entries are matched by exact GUID. The entry is created on first use and overwritten
        /// after that, and any running countdown is stopped, so a tab chosen again is kept.
        /// </summary>
        public static void Add(String personGuid, String btnChecked)
        {
            InfocardCache cache = _cache.FirstOrDefault(u => u.PersonGuid == personGuid);
            if (cache == null)
            {
                cache = new InfocardCache { PersonGuid = personGuid, BtnChecked = btnChecked };
                _cache.Add(cache);
            }
            else
            {
                cache.BtnChecked = btnChecked;
            }
            cache._timer.Stop();
        }

        public static String Get(String personGuid)
        {
            InfocardCache cache = _cache.FirstOrDefault(u => u.PersonGuid == personGuid);
            if (cache != null)
            {
                return cache.BtnChecked;
            }
            return null;
        }

        /// <summary>
        /// The countdown starts only when a non-blank name is stored. Unknown GUIDs are ignored.
        /// </summary>
        public static void Activate(String personGuid)
        {
            InfocardCache cache = _cache.FirstOrDefault(u => u.PersonGuid == personGuid);
            if (cache != null && !String.IsNullOrWhiteSpace(cache.BtnChecked))
            {
                 cache._timer.Start();
            }
        }

        public String PersonGuid { get; set; }
        public String BtnChecked { get; set; }

        public  static List<InfocardCache> _cache = new List<InfocardCache>();
    }
}
