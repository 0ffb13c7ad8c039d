// Stand-in for the ML.Common library, which no package registry serves: only the members this
// program calls (std.ToStr and Extensions.Linq.ForEach).
using System;
using System.Collections.Generic;

namespace ML.Common
{
    public static class std
    {
        /// <summary>
        /// The value's text, or defaultValue when the value is null or DBNull.
        /// </summary>
        public static string ToStr(this object value, string defaultValue)
        {
            if (value == null || value is DBNull)
            {
                return defaultValue;
            }
            return value.ToString();
        }
    }
}

namespace ML.Common.Extensions.Linq
{
    public static class LinqExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source)
            {
                action(item);
            }
        }
    }
}
