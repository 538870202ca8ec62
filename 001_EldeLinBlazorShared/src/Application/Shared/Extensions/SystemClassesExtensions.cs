namespace EldeLin.Application.Shared.Extensions
{
    /// <summary>
    /// Emptiness tests that read as a member of the value tested, and that a null value passes.
    /// </summary>
    public static class SystemClassesExtensions
    {
        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// Whether the text has the form of an email address: name@domain.tld.
        /// </summary>
        public static bool ValidEmailAddress(this string value)
        {
            return value != null && System.Text.RegularExpressions.Regex.IsMatch(value, @"^[a-zA-Z0-9._%+-]+@[a-zA-Z0-9.-]+\.[a-zA-Z]{2,}$");
        }

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> values)
        {
            return values == null || !values.Any();
        }

        /// <summary>
        /// True for null and for the type's default (0 for numbers), as for an id not chosen yet.
        /// </summary>
        public static bool IsNullOrDefault<T>(this T? value) where T : struct
        {
            return value == null || value.Value.Equals(default(T));
        }

        /// <summary>True for the type's default (0 for numbers), as for an id not chosen yet.</summary>
        public static bool IsNullOrDefault<T>(this T value) where T : struct
        {
            return value.Equals(default(T));
        }

        /// <summary>
        /// Each item with its position, for a foreach that needs both: foreach (var (index, item) in list.Enumerate()).
        /// </summary>
        public static IEnumerable<(int Index, T Item)> Enumerate<T>(this IEnumerable<T> values)
        {
            return values.Select((item, index) => (index, item));
        }

        /// <summary>
        /// Moves an item of the list to the place another one holds (a card dropped on another
        /// card): the items between shift by one.
        /// </summary>
        public static void ShiftObjects<T>(this List<T> values, T target, T moved)
        {
            int targetIndex = values.IndexOf(target);
            if (targetIndex < 0 || !values.Remove(moved))
            {
                return;
            }
            values.Insert(targetIndex, moved);
        }
    }
}
