using System;

namespace TWS_Constants
{
    /// <summary>
    /// Turns the ErrorMessage of a CResult back into an EError. Controllers write messages that
    /// start with the error's name or number (for example "NO_BISOU_RULE - user contact=...");
    /// Parse reads that first word.
    /// </summary>
    public static class EErrorParser
    {
        private static readonly char[] Separators = new char[] { ' ', '-', ':', ';', ',', '(', '\t', '\r', '\n' };

        /// <summary>
        /// Returns the EError named (or numbered) by the first word of errorMessage, or
        /// EError.ERROR_GENERIC when the message is empty or names no known error.
        /// </summary>
        public static EError Parse(String errorMessage)
        {
            if (String.IsNullOrWhiteSpace(errorMessage))
            {
                return EError.ERROR_GENERIC;
            }

            String text = errorMessage.Trim();
            String word = text;
            int end = text.IndexOfAny(Separators, text.StartsWith("-") ? 1 : 0);
            if (end > 0)
            {
                word = text.Substring(0, end);
            }

            int number;
            if (Int32.TryParse(word, out number))
            {
                return (EError)number;
            }

            EError error;
            if (Enum.TryParse<EError>(word, false, out error) && Enum.IsDefined(typeof(EError), word))
            {
                return error;
            }

            return EError.ERROR_GENERIC;
        }
    }
}
