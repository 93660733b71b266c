/*
 * Static helpers that convert between strings and byte arrays for digit, DTMF and IPv4 data. The
 * converters that take a ref byte array write into the array they are given at the same index as
 * the source character, so it must be at least as long as the string, and characters they do not
 * map leave that slot unchanged.
 */
using System;
namespace Telvirex.TWS.GenericClass
{
  public class ToolsBox
  {
    /// <summary>
    /// Appends each byte's decimal value with no separator, so {1, 2, 14} becomes "1214".
    /// </summary>
    public static string ByteToString(byte[] sByte)
    {
      string str = "";
      for (int index = 0; index < sByte.Length; ++index)
        str = str + sByte[index];
      return str;
    }

    public static void ByteToString(out string szString, ref byte[] sByte)
    {
      szString = "";
      for (int index = 0; index < sByte.Length; ++index)
        szString = szString + sByte[index];
    }

    /// <summary>
    /// Digits map to 0-9, '#' to 14 and '*' to 15; for "1#*" the first three slots get 1, 14, 15.
    /// </summary>
    public static void StringToByte(string szString, ref byte[] sByte)
    {
      for (int index = 0; index < szString.Length; ++index)
      {
        if (char.IsDigit(szString[index]))
          sByte[index] = (byte) short.Parse(szString[index].ToString());
        else if (szString[index] == '#')
          sByte[index] = 14;
        else if (szString[index] == '*')
          sByte[index] = 15;
      }
    }

    /// <summary>
    /// Convert.ToByte on a char gives its character code, so '5' is stored as 53, not 5.
    /// </summary>
    public static void StringToByte2(string szString, ref byte[] sByte)
    {
      char[] charArray = szString.ToCharArray();
      for (int index = 0; index < szString.Length; ++index)
      {
        if (char.IsDigit(szString[index]))
          sByte[index] = Convert.ToByte(charArray[index]);
      }
    }

    public static int IpToByte(string Ip, ref byte[] pszIp)
    {
      int segmentStart = 0;
      if (string.IsNullOrEmpty(Ip))
        return -1;
      int index;
      for (index = 0; index < 4; ++index)
      {
        // Searching from segmentStart + 1 skips the character at segmentStart, so a segment is
        // never taken as empty at its own start.
        int nextDot = Ip.IndexOf('.', segmentStart + 1);
        if (nextDot > 0)
          pszIp[index] = Convert.ToByte(Ip.Substring(segmentStart, nextDot - segmentStart));
        else
          pszIp[index] = Convert.ToByte(Ip.Substring(segmentStart, Ip.Length - segmentStart));
        // After the last dot IndexOf returns -1, so segmentStart becomes 0 and any further pass
        // rereads from the start.
        segmentStart = nextDot + 1;
      }
      return index;
    }

    public static string IpToString(ref byte[] octs)
    {
      string str = "";
      for (int index = 0; index < octs.Length; ++index)
      {
        str += Convert.ToString(octs[index]);
        if (index < octs.Length - 1)
          str += ".";
      }
      return str;
    }

    /// <summary>
    /// Maps DTMF keys to byte codes: digits 0-9, A-D 10-13, '#' 14 and '*' 15. Listed punctuation
    /// and any other character leave the slot unchanged, so "1-A" writes 1 at index 0 and 10 at
    /// index 2.
    /// </summary>
    public static void StringToDTMF(string szString, ref byte[] sByte)
    {
      for (int index = 0; index < szString.Length; ++index)
      {
        switch (szString[index])
        {
          case '$':
          case '%':
          case '&':
          case '\'':
          case '(':
          case ')':
          case '+':
          case ',':
          case '-':
          case '.':
          case '/':
            continue;
          case '0':
          case '1':
          case '2':
          case '3':
          case '4':
          case '5':
          case '6':
          case '7':
          case '8':
          case '9':
            sByte[index] = (byte) short.Parse(szString[index].ToString());
            continue;
          case 'A':
            sByte[index] = 10;
            continue;
          case 'B':
            sByte[index] = 11;
            continue;
          case 'C':
            sByte[index] = 12;
            continue;
          case 'D':
            sByte[index] = 13;
            continue;
          case '#':
            sByte[index] = 14;
            continue;
          case '*':
            sByte[index] = 15;
            continue;
          default:
            continue;
        }
      }
    }
  }
}
