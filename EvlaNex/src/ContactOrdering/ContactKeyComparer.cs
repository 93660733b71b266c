/*
 * Orders contact records by a normalized form of their Key text, and breaks ties between equal
 * normalized keys by each contact's position in an optional list given at construction. Each key
 * gets the same chain of text substitutions and is then cut at its first underscore. Without a
 * list, equal normalized keys compare as equal.
 */
namespace ContactOrdering
{
  using System;
  using System.Linq;
  using System.Runtime.CompilerServices;
  using TWS_Database;

  internal class ContactKeyComparer : System.Collections.Generic.IComparer<TWS_Database.CContactInfo>
  {
    /// <summary>
    /// Null when the parameterless constructor is used, which turns off the tie-break.
    /// </summary>
    System.Collections.Generic.List<TWS_Database.CContactInfo> preorderedList;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ContactKeyComparer(System.Collections.Generic.List<TWS_Database.CContactInfo> preorderedList)
    {
      // Copied so that later changes to the caller's list don't shift the tie-break order.
      this.preorderedList = preorderedList.ToList();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ContactKeyComparer()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int Compare(CContactInfo first, TWS_Database.CContactInfo second)
    {
      // A null contact or a blank key counts as equal to anything, so such items have no fixed
      // place in a sort.
      if ((first == null) || string.IsNullOrWhiteSpace(first.Key) || (second == null) || string.IsNullOrWhiteSpace(second.Key))
      {
        return 0;
      }
      string firstKey = first.Key.Replace(StringLookup.StringLookup.wLjXTP3gch(0), StringLookup.StringLookup.wLjXTP3gch(12))
        .Replace(StringLookup.StringLookup.wLjXTP3gch(18), StringLookup.StringLookup.wLjXTP3gch(34))
        .Replace(StringLookup.StringLookup.wLjXTP3gch(40), StringLookup.StringLookup.wLjXTP3gch(52))
        .Replace(StringLookup.StringLookup.wLjXTP3gch(58), StringLookup.StringLookup.wLjXTP3gch(80))
        .Replace(StringLookup.StringLookup.wLjXTP3gch(86), StringLookup.StringLookup.wLjXTP3gch(106));
      string secondKey = second.Key.Replace(StringLookup.StringLookup.wLjXTP3gch(0), StringLookup.StringLookup.wLjXTP3gch(12))
        .Replace(StringLookup.StringLookup.wLjXTP3gch(18), StringLookup.StringLookup.wLjXTP3gch(34))
        .Replace(StringLookup.StringLookup.wLjXTP3gch(40), StringLookup.StringLookup.wLjXTP3gch(52))
        .Replace(StringLookup.StringLookup.wLjXTP3gch(58), StringLookup.StringLookup.wLjXTP3gch(80))
        .Replace(StringLookup.StringLookup.wLjXTP3gch(86), StringLookup.StringLookup.wLjXTP3gch(106));
      // A replaced key of "A12_x" becomes "A12", so contacts differing only after the underscore
      // tie.
      firstKey = firstKey.Split(new[] { '_' })[0];
      secondKey = secondKey.Split(new[] { '_' })[0];
      if ((firstKey == secondKey) && (preorderedList != null))
      {
        // IndexOf gives -1 for a contact not in the list, so unlisted contacts sort before listed
        // ones.
        int firstIndex = preorderedList.IndexOf(first);
        int secondIndex = preorderedList.IndexOf(second);
        return firstIndex.CompareTo(secondIndex);
      }
      // Uses the current culture's string comparison, not an ordinal one.
      return string.Compare(firstKey, secondKey);
    }
  }
}
