// Stand-in for the Syncfusion package: reads named fields of data items (properties, nested paths, dictionaries).
using System.Collections;
using System.Collections.Concurrent;
using System.Globalization;
using System.Reflection;

namespace Syncfusion.Blazor.StandIn
{
    public static class FieldReader
    {
        private static readonly ConcurrentDictionary<(Type, string), PropertyInfo> Props = new();

        /// <summary>The value of a field ("Name" or "Address.City") of an item; null where it is absent.</summary>
        public static object Get(object item, string field)
        {
            if (item == null || string.IsNullOrEmpty(field)) return item;
            object current = item;
            foreach (var part in field.Split('.'))
            {
                if (current == null) return null;
                if (current is IDictionary<string, object> dict)
                {
                    dict.TryGetValue(part, out current);
                    continue;
                }
                if (current is IDictionary plain)
                {
                    current = plain.Contains(part) ? plain[part] : null;
                    continue;
                }
                var type = current.GetType();
                var prop = Props.GetOrAdd((type, part), k =>
                    k.Item1.GetProperty(k.Item2, BindingFlags.Public | BindingFlags.Instance)
                    ?? k.Item1.GetProperty(k.Item2, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase));
                if (prop == null)
                {
                    var fieldInfo = type.GetField(part, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    if (fieldInfo == null) return null;
                    current = fieldInfo.GetValue(current);
                    continue;
                }
                current = prop.GetValue(current);
            }
            return current;
        }

        /// <summary>Sets a top-level field of an item where it can be written.</summary>
        public static void Set(object item, string field, object value)
        {
            if (item == null || string.IsNullOrEmpty(field)) return;
            if (item is IDictionary<string, object> dict) { dict[field] = value; return; }
            var prop = item.GetType().GetProperty(field, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (prop == null || !prop.CanWrite) return;
            prop.SetValue(item, ConvertTo(value, prop.PropertyType));
        }

        public static string Text(object item, string field, string format = null)
            => Format(Get(item, field), format);

        public static string Format(object value, string format = null)
        {
            if (value == null) return string.Empty;
            if (!string.IsNullOrEmpty(format) && value is IFormattable f)
            {
                try { return f.ToString(NetFormat(format, value), CultureInfo.CurrentCulture); }
                catch (FormatException) { }
            }
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        /// <summary>Maps the short date skeletons ("yMd", "yMMMd") to .NET formats; others pass as they are.</summary>
        public static string NetFormat(string format, object value)
        {
            if (value is DateTime || value is DateTimeOffset || value is DateOnly)
            {
                switch (format)
                {
                    case "yMd": return "d";
                    case "yMMMd": return "MMM d, yyyy";
                    case "yMMMMd": return "MMMM d, yyyy";
                    case "yM": return "M/yyyy";
                    case "Hm": return "HH:mm";
                    case "hm": return "h:mm tt";
                }
            }
            return format;
        }

        public static object ConvertTo(object value, Type target)
        {
            if (value == null) return null;
            var type = Nullable.GetUnderlyingType(target) ?? target;
            if (type.IsInstanceOfType(value)) return value;
            try
            {
                if (type.IsEnum) return value is string s ? Enum.Parse(type, s, true) : Enum.ToObject(type, value);
                if (type == typeof(Guid)) return Guid.Parse(Convert.ToString(value, CultureInfo.InvariantCulture));
                if (type == typeof(DateOnly) && value is DateTime dt) return DateOnly.FromDateTime(dt);
                if (type == typeof(DateTime) && value is DateOnly d) return d.ToDateTime(TimeOnly.MinValue);
                if (type == typeof(DateTimeOffset) && value is DateTime dto) return new DateTimeOffset(dto);
                return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException || e is ArgumentException)
            {
                return null;
            }
        }

        /// <summary>Converts a value to T, giving default(T) where it can't.</summary>
        public static T ConvertTo<T>(object value)
        {
            var converted = ConvertTo(value, typeof(T));
            return converted is T t ? t : default;
        }

        /// <summary>Whether two field values are equal, comparing numbers by value whatever their types.</summary>
        public static bool SameValue(object a, object b)
        {
            if (a == null || b == null) return a == null && b == null;
            if (a.Equals(b)) return true;
            if (IsNumber(a) && IsNumber(b))
                return Convert.ToDecimal(a, CultureInfo.InvariantCulture) == Convert.ToDecimal(b, CultureInfo.InvariantCulture);
            return string.Equals(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture), StringComparison.Ordinal);
        }

        public static bool IsNumber(object v) => v is byte || v is sbyte || v is short || v is ushort || v is int || v is uint
            || v is long || v is ulong || v is float || v is double || v is decimal;

        public static double ToDouble(object v)
        {
            if (v == null) return 0;
            try { return Convert.ToDouble(v, CultureInfo.InvariantCulture); }
            catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException) { return 0; }
        }
    }
}
