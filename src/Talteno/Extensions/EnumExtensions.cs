using System;
using System.Reflection;

namespace Talteno.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Case-insensitive: "pl", "PL" and "Pl" give the same value; an unknown name throws.
        /// </summary>
        public static T FromString<T>(this string value) where T : struct
        {
            return (T)Enum.Parse(typeof(T), value, true);
        }

        /// <summary>
        /// In declaration order (Enum.GetValues sorts by value instead).
        /// </summary>
        public static T[] AllValues<T>() where T : struct
        {
            FieldInfo[] fields = typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static);
            var values = new T[fields.Length];
            for (int i = 0; i < fields.Length; i++)
            {
                values[i] = (T)fields[i].GetValue(null);
            }
            return values;
        }
    }
}
