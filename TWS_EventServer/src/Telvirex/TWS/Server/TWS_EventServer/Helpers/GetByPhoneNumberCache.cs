/*
 * Looks up a contact by device number and domain, keeping the controller's result array in
 * MemoryCache.Default for TIMERINTERVALL milliseconds under "{deviceNumber}_{domainGuid}". It
 * returns the first contact, or null when there is none. While an entry lives, repeated calls skip
 * the controller.
 */
using System;
using System.Linq;
using TWS_Database;
using SelleNia;
using System.Runtime.Caching;

namespace Telvirex.TWS.Server.TWS_EventServer.Helpers
{
    public class GetByPhoneNumberCache
    {
        private static GetByPhoneNumberCache instance;

        public static GetByPhoneNumberCache Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GetByPhoneNumberCache();
                }
                return instance;
            }
            set
            {
                instance = value;
            }
        }

        /// <summary>
        /// 10000 ms, so a stored lookup, including one that found nothing, is reused for 10
        /// seconds.
        /// </summary>
        public static int TIMERINTERVALL = 10000;


        private static ObjectCache cache = System.Runtime.Caching.MemoryCache.Default;
        
        public GetByPhoneNumberCache()
        {

        }


        public CContact Get(String deviceNumber, String domainGuid)
        {
            CContact c = null;

            string key = $"{deviceNumber}_{domainGuid}";

            if (cache.Contains(key))
            {
                object o = cache.Get(key);

                // A cached empty array gives null here without asking the controller again.
                c = (o == null || ((CContact[])o).Length == 0) ? null : ((CContact[])o)[0];
            }
            else
            {
                // Reached on a miss or after expiry; the result fills the cache for the next
                // calls.
                var contacts = CContext.Controllers.Contacts.GetByPhoneNumber(deviceNumber, domainGuid, true, null);

                // The whole result array is stored, empty ones included, so negative lookups are
                // cached too; a null result is not cached.
                if (contacts != null)
                cache.Add(
                    key,
                    contacts,
                    new DateTimeOffset(
                        System.DateTime.Now.AddMilliseconds(TIMERINTERVALL)
                    )
                );

                // Only the first match is returned, even when several contacts share the number.
                if (contacts != null && contacts.Length > 0)
                {
                    c = contacts[0];
                }
            }

            return c;
        }
    }
}
