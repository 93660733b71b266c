// Stand-in for the OlsonTimeZone class of the TZ4Net library, which is not served. Only the members
// the code calls are here; they hand the work to System.TimeZoneInfo, which knows the Olson names
// (such as "Europe/Paris") under Mono on Linux.
using System;

namespace TZ4Net
{
    public class OlsonTimeZone
    {
        private readonly TimeZoneInfo _zone;

        private OlsonTimeZone(TimeZoneInfo zone)
        {
            _zone = zone;
        }

        public static OlsonTimeZone GetInstanceFromOlsonName(string name)
        {
            return new OlsonTimeZone(TimeZoneInfo.FindSystemTimeZoneById(name));
        }

        public DateTime ToUniversalTime(DateTime time)
        {
            return TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(time, DateTimeKind.Unspecified), _zone);
        }
    }
}
