/*
 * Translates messages through a string dictionary while keeping their variable parts. Values
 * inside braces (or brackets) are pulled out and replaced by numbered tokens such as {s1}, {s2}.
 * The tokenized text is then looked up as a key, and the pulled-out values are put back into the
 * translated text in order. String-keyed lookup falls back to the key itself, byte-keyed lookup to
 * an empty string.
 */
using System.Text.RegularExpressions;

namespace EldeLin.Blazor.Shared.helper;

public static class DictionaryExtension
{
    public static string GetValueOrDefault(this Dictionary<string, string> dictionary, string key)
    {
        // A missing key or a null dictionary returns the key, so untranslated text passes through
        // unchanged.
        return dictionary != null && dictionary.ContainsKey(key) ? dictionary[key] : key;
    }
    public static string GetValueOrDefault(this Dictionary<byte, string> dictionary, byte key)
    {
        if (dictionary != null && dictionary.ContainsKey(key))
            return dictionary[key];
        return string.Empty;
    }
    /// <summary>
    /// Example: "Item {Chair} saved" becomes the key "Item {s1} saved". If that key maps to "Saved:
    /// {s1}", the result is "Saved: Chair".
    /// </summary>
    public static string ReplaceAndTranslateTxt(this Dictionary<string, string> dictionary, string message)
    {
        var replaceTxt = ReplacePlaceholderStrings(message);
        var value = dictionary.GetValueOrDefault(replaceTxt.Value);
        return ReplacePlaceholders(value, replaceTxt.PlaceHolders ?? new());
    }
    public static string ReplaceAndTranslateTxt2(this Dictionary<string, string> dictionary, string message)
    {
        var replaceTxt = ReplacePlaceholderStrings(message, '[', ']');
        var value = dictionary.GetValueOrDefault(replaceTxt.Value);
        return ReplacePlaceholders(value, replaceTxt.PlaceHolders ?? new(), '[', ']');
    }

    #region Private Functions
    private class StringToReplace
    {
        public List<string>? PlaceHolders { get; set; }
        public string Value { get; set; } = string.Empty;
    }
    private static StringToReplace ReplacePlaceholderStrings(string inputString, char startChar = '{', char endChar = '}')
    {
        int placeholderCounter = 1;
        // The backslash makes the delimiter literal in the regex, and the lazy group stops at the
        // first closing delimiter.
        var pattern = $@"\{startChar}(.*?)\{endChar}";
        var replacedString = new StringToReplace();
        replacedString.Value = Regex.Replace(inputString, pattern, m =>
        {
            string placeholder = $"{startChar}s{placeholderCounter}{endChar}";
            replacedString.PlaceHolders ??= new();
            replacedString.PlaceHolders.Add(m.Groups[1].Value);
            placeholderCounter++;
            return placeholder;
        });
        return replacedString;
    }
    private static string ReplacePlaceholders(string replacedTxt, List<string> placeholders, char startChar = '{', char endChar = '}')
    {
        var pattern = $@"\{startChar}(.*?)\{endChar}";
        // Each match takes the next stored value from the front of the list, whatever its token
        // name, so values are filled in order of appearance. A translation with more placeholders
        // than were extracted makes placeholders[0] throw.
        replacedTxt = Regex.Replace(replacedTxt, pattern, m =>
        {
            var placeholderName = placeholders[0];
            placeholders.RemoveAt(0);
            return placeholderName;
        });
        return replacedTxt;
    }
    #endregion
}
