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
    }
}
