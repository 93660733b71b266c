/*
 * Builds random identifiers by drawing characters from a shared static alphabet with one static
 * Random. SetCharacters, SetSeed and Reset change that state for every later call, and a fixed
 * seed makes the output sequence repeatable. The overloads all end in the three-argument Generate.
 */
using System.Text;
using System;

namespace Telvirex.TWS.GenericClass
{
    public class ShortId
    {
        static Random random = new Random();
        static string characters = "1234567890ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz-_";

        public static string Generate(bool useNumbers = false, bool useSpecial = true)
        {
            // Next excludes its upper bound, so lengths range from 7 to 14.
            var length = random.Next(7, 15);
            return Generate(useNumbers, useSpecial, length);
        }

        public static string Generate(bool useNumbers, bool useSpecial, int length)
        {
            StringBuilder fullCharacters = new StringBuilder(characters);
            // Digits and "-_" are already in the default alphabet, so these appends list them
            // twice; with useNumbers each digit is then drawn twice as often as a letter.
            if (useNumbers)
                fullCharacters.Append("1234567890");
            if (useSpecial)
                fullCharacters.Append("-_");

            string finalString = fullCharacters.ToString();
            var stringChars = new char[length];

            for (var i = 0; i < length; i++)
            {
                var randomIndex = random.Next(0, finalString.Length);
                stringChars[i] = finalString[randomIndex];
            }

            return new string(stringChars);
        }

        public static string Generate(int length)
        {
            return Generate(false, true, length);
        }

        /// <summary>
        /// Strips hyphen, underscore, space and tab before the length check, so those never count
        /// toward the 20; Generate adds "-_" back when useSpecial is true.
        /// </summary>
        public static void SetCharacters(string characters)
        {
            if (string.IsNullOrWhiteSpace(characters))
                throw new ArgumentException("The alphabet cannot be empty");

            characters = characters
                .Replace("-", "")
                .Replace("_", "")
                .Replace(" ", "")
                .Replace("\t", "");

            // Counts characters, not distinct ones, so a repeated character counts each time.
            if (characters.Length < 20)
                throw new InvalidOperationException("The alphabet must have a minimum of 20 unique characters, excluding hyphen(-) and underscore(_).");

            ShortId.characters = characters;
        }

        public static void SetSeed(int seed)
        {
            random = new Random(seed);
        }

        public static void Reset()
        {
            random = new Random();
            characters = "1234567890ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz-_";
        }
    }
}
