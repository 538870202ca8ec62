namespace EldeLin.Blazor.Shared.helper
{
    /// <summary>
    /// Cleans names typed by the user (brands, tags, categories, units, locations) before they
    /// are compared for duplicates and stored: only letters, their marks, digits and spaces stay.
    /// </summary>
    public static class StringExtensions
    {
        private static readonly Regex SpecialCharacters = new Regex(@"[^\p{L}\p{M}\p{N}\s]");
        private static readonly Regex EnglishAndNumbers = new Regex("^[A-Za-z0-9]*$");

        /// <summary>
        /// Removes every character that is not a letter, mark, digit or white space; with
        /// removeSpaces the white space goes too. The result is trimmed.
        /// </summary>
        public static string RemoveSpecialCharacters(this string str, bool removeSpaces = false)
        {
            if (str == null)
            {
                return str;
            }
            var cleaned = new StringBuilder(str.Length);
            foreach (char c in str)
            {
                if (char.IsLetterOrDigit(c) || char.GetUnicodeCategory(c) == System.Globalization.UnicodeCategory.NonSpacingMark
                    || (!removeSpaces && char.IsWhiteSpace(c)))
                {
                    cleaned.Append(c);
                }
            }
            return cleaned.ToString().Trim();
        }

        /// <summary>
        /// The same cleaning done with a regular expression: spaces are kept.
        /// </summary>
        public static string RegexRemoveSpecialCharacters(this string str)
        {
            return str == null ? str : SpecialCharacters.Replace(str, string.Empty).Trim();
        }

        /// <summary>
        /// True when the text holds only English letters and digits (codes and barcodes).
        /// </summary>
        public static bool englishAndNumbersPattern(this string str)
        {
            return str != null && EnglishAndNumbers.IsMatch(str);
        }
    }
}
