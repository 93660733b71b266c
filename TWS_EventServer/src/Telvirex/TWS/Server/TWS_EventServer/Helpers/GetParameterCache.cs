/*
 * Caches parameter values read through the controller in MemoryCache.Default for 12 minutes. Each
 * T has its own Instance and TIMERINTERVALL, because static fields of a generic class are separate
 * per type argument. The key includes typeof(T).FullName, so the same parameter read as different
 * types is cached separately.
 */
using System;
using System.Linq;
using SelleNia;
using System.Runtime.Caching;

namespace Telvirex.TWS.Server.TWS_EventServer.Helpers
{
    public class GetParameterCache<T>
    {
        private static GetParameterCache<T> instance;

        public static GetParameterCache<T> Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GetParameterCache<T>();
                }
                return instance;
            }
            set
            {
                instance = value;
            }
        }

        /// <summary>
        /// 1000 * 60 * 12 = 720000 ms, i.e. 12 minutes of absolute expiry.
        /// </summary>
        public static int TIMERINTERVALL = 1000 * 60 * 12;


        private static ObjectCache cache = System.Runtime.Caching.MemoryCache.Default;

        public GetParameterCache()
        {
        }


        public T Get(string parameter, T defaultValue, string whichGuid, string application = "")
        {
            T result = default(T);

            // The key leaves out defaultValue, so within the 12 minutes the first call's result is
            // returned for every default.
            string key = $"{parameter}_{whichGuid}_{application}_{typeof(T).FullName}";

            if (cache.Contains(key))
            {
                object o =  cache.Get(key); 

                // A hit returns the stored value cast back to T; a controller change made during
                // those 12 minutes is not seen until expiry.
                result = o==null? default(T) : (T)o;
            }
            else
            {
                // The defaultValue is handed to the controller only on a miss.
                result =  CContext.Controllers.Parameters.GetValue<T>(parameter, defaultValue, whichGuid, application);

                // A non-null value returned by the controller is cached, including a defaultValue it fell
                // back to.
                if (result != null)
                cache.Add(
                    key,
                    result,
                    new DateTimeOffset(
                        DateTime.Now.AddMilliseconds(TIMERINTERVALL)
                    )
                );
            }

            // When T is a value type, result is never null, so every value read is cached.
            return result;
        }
    }
}
