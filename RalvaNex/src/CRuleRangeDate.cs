/*
 * Encodes presence states as two-digit integer instants and tests whether a moment falls inside a
 * rule's date range, weekdays and daily time window. The tens digit of an instant picks the
 * presence type (0 Break, 1 Calendar, 2 TWS, 3 EOF). For Calendar and TWS, the units digit holds
 * the state enum value plus one. GetInstantInt and GetInstantIntByString build that code, and
 * GetInstantType and GetInstantEnumObj take it apart. The two priority methods map an instant to
 * the presence types that outrank or share its level. The date test works in UTC, while the
 * weekday and hour tests use local time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TWS_Logger;
using TWS_Constants;
using TWS_Localizing;

namespace RalvaNex
{
    /// <summary>
    /// All members are static and keep no state, so they can be called in any order.
    /// </summary>
    public class CRuleRangeDate
    {
        public static DateTime DateMax
        {
            // Treats DateTime.MaxValue as local time and converts it to UTC, then drops
            // sub-millisecond ticks: the integer division by 10000 truncates before Floor runs,
            // and multiplying back gives a whole-millisecond tick count marked Utc.
            get { var d = System.DateTime.MaxValue; d = d.ToUniversalTime(); return new DateTime(Convert.ToInt64(Math.Floor(Convert.ToDecimal(d.Ticks / 10000)) * 10000), DateTimeKind.Utc); }
        }
        public static DateTime DateMin
        {
            // Applies the same millisecond truncation to local midnight of 1 January 1901
            // converted to UTC, so this bound shifts with the machine's time zone offset.
            get { var d = new DateTime(1901, 1, 1, 0, 0, 0); d = d.ToUniversalTime(); return new DateTime(Convert.ToInt64(Math.Floor(Convert.ToDecimal(d.Ticks / 10000)) * 10000), DateTimeKind.Utc); }
        }

        public static int TimeMaxInMSecond
        {
            // The value is 86399, the last second of a day. IsInsideHour compares it against whole
            // seconds of the time of day, and TimeMinInMSecond is the matching 0.
            get { return 24 * 60 * 60 - 1; }
        }
        public static int TimeMinInMSecond
        {
            get { return 0; }
        }

        /// <summary>
        /// Every day of the week, Sunday first: the day list of a rule without a day filter.
        /// </summary>
        public static List<ERuleDaysOfWeek> GetAllDaysOfWeek()
        {
            return Enum.GetValues(typeof(ERuleDaysOfWeek)).Cast<ERuleDaysOfWeek>().ToList();
        }

        /// <summary>
        /// Returns the presence types at the same or higher priority than the instant's type, or
        /// null for EOF codes (30s) and for anything at 40 or above. Integer division truncates
        /// toward zero, so a negative instant such as -1 lands in case 0 and yields only Break.
        /// </summary>
        public static EPresenceType[] GetPresencesTopAndSamePriorityThan(int instant)
        {
            int minStart = 0;
            EPresenceType[] l = null;
            minStart = Convert.ToInt32(instant / 10);
            switch (minStart)
            {
                case 0:
                    l = new EPresenceType[1];
                    l[0] = EPresenceType.Break;
                    break;
                case 1:
                    l = new EPresenceType[3];
                    l[0] = EPresenceType.Break;
                    l[1] = EPresenceType.TWS;
                    l[2] = EPresenceType.Calendar;
                    break;
                case 2:
                    // Only the TWS Ready code lets Calendar count at equal priority; other TWS
                    // states, including the bare 20, stop at Break and TWS.
                    if (instant == GetInstantInt(EPresenceType.TWS, ETWSState.Ready))
                    {
                        l = new EPresenceType[3];
                        l[0] = EPresenceType.Break;
                        l[1] = EPresenceType.TWS;
                        l[2] = EPresenceType.Calendar;
                    }
                    else
                    {
                        l = new EPresenceType[2];
                        l[0] = EPresenceType.Break;
                        l[1] = EPresenceType.TWS;
                    }
                    break;
                case 3:
                    break;
                default:
                    break;
            }
            return l;
        }

        /// <summary>
        /// Returns only the types that strictly outrank the instant's type, and returns null for
        /// Break codes (0s), EOF codes and any other value.
        /// </summary>
        public static EPresenceType[] GetPresencesTopPriorityThan(int instant)
        {
            int minStart = 0;
            EPresenceType[] l = null;
            minStart = Convert.ToInt32(instant / 10);
            switch (minStart)
            {
                case 1:
                    l = new EPresenceType[2];
                    l[0] = EPresenceType.Break;
                    l[1] = EPresenceType.TWS;
                    break;
                case 2:
                    // For the TWS Ready code, Calendar is listed as outranking it, while every
                    // other TWS code is outranked only by Break.
                    if (instant ==  GetInstantInt(EPresenceType.TWS, ETWSState.Ready))
                    {
                        l = new EPresenceType[2];
                        l[0] = EPresenceType.Break;
                        l[1] = EPresenceType.Calendar;
                    }
                    else
                    {
                        l = new EPresenceType[1];
                        l[0] = EPresenceType.Break;
                    }
                    break;
                case 0:
                    break;
                case 3:
                    break;
                default:
                    break;
            }
            return l;
        }

        /// <summary>
        /// Reads the tens digit, e.g. 23 gives TWS and 11 gives Calendar; negative values and
        /// values of 40 or more fall back to Break.
        /// </summary>
        public static EPresenceType GetInstantType(int instant)
        {
            int minStart = 0;
            EPresenceType p = EPresenceType.Break;
            minStart = Convert.ToInt32(instant / 10);
            switch (minStart)
            {
                case 0:
                    p = EPresenceType.Break;
                    break;
                case 1:
                    p = EPresenceType.Calendar;
                    break;
                case 2:
                    p = EPresenceType.TWS;
                    break;
                case 3:
                    p = EPresenceType.EOF;
                    break;
                default:
                    p = EPresenceType.Break;
                    break;
            }
            return p;
        }

        /// <summary>
        /// Reverses the plus-one offset for Calendar and TWS codes, e.g. 13 returns 2. A bare base
        /// code such as 20 returns -1, and Break or EOF codes return their units digit unchanged,
        /// which is 0 for 0 and 30.
        /// </summary>
        public static int GetInstantEnumObj(int instant)
        {
            int minStart = 0;
            int enumId = 0;

            minStart = Convert.ToInt32(instant / 10);
            enumId = Convert.ToInt32(instant % 10);
            switch (minStart)
            {
                case 1:
                    try 
                    { 
                        enumId = enumId - 1;
                    }
                    catch
                    { 
                        enumId = 0; 
                    }
                    break;
                case 2:
                    try 
                    { 
                        enumId = enumId - 1;
                    }
                    catch 
                    { 
                        enumId = 0;
                    }
                    break;
            }
            return enumId;
        }

        /// <summary>
        /// Builds an instant from a state name, compared case-insensitively by upper-casing both
        /// sides. A null or empty name gives the bare base code (10 or 20). A name that matches no
        /// state leaves enumObj null, so the unboxing cast throws and the result is -1. Break gives
        /// 0 and EOF gives 30 whatever the name.
        /// </summary>
        public static int GetInstantIntByString(EPresenceType presence, string enumObjectType)
        {
            int instant = -1;
            object enumObj = null;
            try
            {
                switch (presence)
                {
                    case EPresenceType.Break:
                        instant = 0;
                        break;
                    case EPresenceType.Calendar:
                        instant = 10;
                        if (string.IsNullOrEmpty(enumObjectType) == false)
                        {
                            if (enumObjectType.ToUpper() == ECalendarState.Invalid.ToString().ToUpper()) { enumObj = ECalendarState.Invalid; }
                            else if (enumObjectType.ToUpper() == ECalendarState.NotOpened.ToString().ToUpper()) { enumObj = ECalendarState.NotOpened; }
                            else if (enumObjectType.ToUpper() == ECalendarState.Opened.ToString().ToUpper()) { enumObj = ECalendarState.Opened; }
                            else if (enumObjectType.ToUpper() == ECalendarState.Closed.ToString().ToUpper()) { enumObj = ECalendarState.Closed; }         
                            // The plus one keeps units digit 0 for the bare code 10, so a state
                            // with value 2 gives 13.
                            try { instant = instant + (int)(ECalendarState)enumObj + 1; }
                            catch { instant = -1; }
                        }
                        break;
                    case EPresenceType.TWS:
                        instant = 20;
                        // Besides its enum name, Undefined also accepts
                        // LanguageManager.LabelUndefined, which is compared with the upper-cased
                        // input without upper-casing the label itself.
                        if (string.IsNullOrEmpty(enumObjectType) == false)
                        {
                            if (enumObjectType.ToUpper() == ETWSState.Cancelled.ToString().ToUpper()) { enumObj = ETWSState.Cancelled; }
                            else if (enumObjectType.ToUpper() == ETWSState.Error.ToString().ToUpper()) { enumObj = ETWSState.Error; }
                            else if (enumObjectType.ToUpper() == ETWSState.Ok.ToString().ToUpper()) { enumObj = ETWSState.Ok; }
                            else if (enumObjectType.ToUpper() == ETWSState.Ready.ToString().ToUpper()) { enumObj = ETWSState.Ready; }
                            else if (enumObjectType.ToUpper() == ETWSState.Running.ToString().ToUpper()) { enumObj = ETWSState.Running; }
                            else if (enumObjectType.ToUpper() == ETWSState.Undefined.ToString().ToUpper() || enumObjectType.ToUpper() == LanguageManager.LabelUndefined) { enumObj = ETWSState.Undefined; }
                            try { instant = instant + (int)(ETWSState)enumObj + 1; }
                            catch { instant = -1; }
                        }
                        break;
                    case EPresenceType.EOF:
                        instant = 30;
                        enumObj = null;
                        break;
                    default:
                        instant = -1;
                        enumObj = null;
                        break;
                }
            }
            catch(Exception ex)
            {
                // Logs any other failure and returns -1, the same value as an unknown name or
                // presence.
                TWS_Logger.CLogger.Error(ex);
                instant = -1;
            }
            return instant;
        }

        /// <summary>
        /// Object-based counterpart that returns 0 rather than -1 on failure. A null state object
        /// gives 0 for every presence, EOF included. An object of the wrong enum type fails the
        /// unboxing cast and also gives 0, which cannot be told apart from Break.
        /// </summary>
        public static int GetInstantInt(EPresenceType presence, object presenceEnumObject)
        {
            int instant = 0;
            if (presenceEnumObject != null)
            {
                switch (presence)
                {
                    case EPresenceType.Break:
                        instant = 0;
                        break;
                    case EPresenceType.Calendar:
                        instant = 10;
                        try { instant = instant + (int)(ECalendarState)presenceEnumObject + 1; }
                        catch (Exception) { instant = 0; }
                        break;
                    case EPresenceType.TWS:
                        instant = 20;
                        try { instant = instant + (int)(ETWSState)presenceEnumObject + 1; }
                        catch (Exception) { instant = 0; }
                        break;
                    case EPresenceType.EOF:
                        instant = 30;
                        break;
                    default:
                        instant = 0;
                        break;
                }
            }
            return instant;
        }

        /// <summary>
        /// Both ends are inclusive. Only dt is converted to UTC; the bounds are compared by raw
        /// ticks, so they must already be UTC values such as DateMin and DateMax.
        /// </summary>
        public static bool IsInsideDate(DateTime dt, DateTime dtStartDay, DateTime dtEndDay)
        {
            var instantTicks = dt.ToUniversalTime().Ticks;
            var dayMin = dtStartDay.Ticks;
            var dayMax = dtEndDay.Ticks;
            if (dayMin <= instantTicks && instantTicks <= dayMax) { return true; }
            return false;
        }

        /// <summary>
        /// An empty list, unlike null, matches no day and returns false.
        /// </summary>
        public static bool IsInsideDay(DateTime dt, List<ERuleDaysOfWeek> ruleDays)
        {
            DayOfWeek instantDayOfWeek = dt.ToLocalTime().DayOfWeek;
            // A null list means no weekday restriction. The cast assumes ERuleDaysOfWeek shares
            // DayOfWeek's numbering (Sunday = 0), and the weekday is taken in local time.
            if (ruleDays == null || ruleDays.Contains((ERuleDaysOfWeek)instantDayOfWeek)) { return true; }
            return false;
        }

        /// <summary>
        /// Times are seconds since local midnight; Convert.ToInt32 rounds the fractional part to
        /// the nearest whole second.
        /// </summary>
        public static bool IsInsideHour(DateTime dt, int timeStart, int timeEnd)
        {
            // Uses local time, like IsInsideDay and unlike the UTC used by IsInsideDate, so the same
            // moment can fall on a different day here.
            int instantHours = Convert.ToInt32(dt.ToLocalTime().TimeOfDay.TotalSeconds);
            // A bound of -1 on either side switches the time filter off and accepts every moment.
            if (timeStart != -1 && timeEnd != -1)
            {
                if (timeStart <= instantHours && instantHours <= timeEnd) { return true; }
                // When start is after end, the window wraps past midnight. With 79200 (22:00) and
                // 21600 (06:00), 23:00 (82800) passes the first half and 05:00 (18000) passes the
                // second.
                if (timeStart > timeEnd && ((timeStart <= instantHours && instantHours < TimeMaxInMSecond) || (TimeMinInMSecond <= instantHours && instantHours <= timeEnd))) { return true; }
            }
            else { return true; }
            return false;
        }
    }
}
