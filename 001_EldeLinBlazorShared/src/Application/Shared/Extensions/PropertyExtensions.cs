namespace EldeLin.Application.Shared.Extensions
{
    /// <summary>
    /// Reads a property by name from an object whose type is only known at run time, as the
    /// generic grids do with the rows' LineNumber.
    /// </summary>
    public static class PropertyExtensions
    {
        /// <summary>
        /// The property's value as T; default when the object is null, has no such property or
        /// holds a value that is not a T.
        /// </summary>
        public static T TryGetValue<T>(this object obj, string propertyName)
        {
            var value = obj?.GetType().GetProperty(propertyName)?.GetValue(obj);
            if (value is T typed)
                return typed;
            if (value == null)
                return default;
            try
            {
                var target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
                return (T)Convert.ChangeType(value, target);
            }
            catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException)
            {
                return default;
            }
        }
    }
}
