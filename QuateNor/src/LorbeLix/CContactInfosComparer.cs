/*
 * Sorts contact entries by key, first replacing the words work, mobile, home, assistant and
 * standard with a to e so those kinds sort in that order.
 */
using System;
using System.Collections.Generic;

namespace LorbeLix
{
    class CContactInfosComparer : IComparer<TWS_Database.CContactInfo>
    {
        public int Compare(TWS_Database.CContactInfo x, TWS_Database.CContactInfo y)
        {
            // A null or blank key on either side makes the pair count as equal.
            if (x == null || string.IsNullOrWhiteSpace(x.Key) || y == null || string.IsNullOrWhiteSpace(y.Key))
                return 0;

            // For example, "homePhone" becomes "cPhone" and "workPhone" becomes "aPhone", so the
            // work entry sorts first.
            string sortKeyX = x.Key.Replace("work", "a").Replace("mobile", "b").Replace("home", "c").Replace("assistant", "d").Replace("standard", "e");
            string sortKeyY = y.Key.Replace("work", "a").Replace("mobile", "b").Replace("home", "c").Replace("assistant", "d").Replace("standard", "e");

            return string.Compare(sortKeyX, sortKeyY);
        }
    }
}
