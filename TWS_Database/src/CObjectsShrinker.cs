using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace TWS_Database
{
    /// <summary>
    /// Lightens records before they are sent: only the named properties keep their value, the
    /// others are set to their default (null for objects), so they weigh nothing on the wire.
    /// </summary>
    public static class CObjectsShrinker
    {
        /// <summary>
        /// Keeps only keepProperties (names, any case) on the object, or on each item when the
        /// object is a collection. No list (null) keeps everything.
        /// </summary>
        public static void KeepProperties(ref object o, string[] keepProperties)
        {
            if (o == null || keepProperties == null)
                return;

            IEnumerable items = o as IEnumerable;
            if (items != null && !(o is string))
            {
                foreach (object item in items)
                    Shrink(item, keepProperties);
            }
            else
            {
                Shrink(o, keepProperties);
            }
        }

        private static void Shrink(object item, string[] keepProperties)
        {
            if (item == null)
                return;

            foreach (PropertyInfo property in item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanWrite || property.GetIndexParameters().Length > 0)
                    continue;
                if (keepProperties.Any(k => string.Equals(k, property.Name, StringComparison.OrdinalIgnoreCase)))
                    continue;

                Type type = property.PropertyType;
                property.SetValue(item, type.IsValueType ? Activator.CreateInstance(type) : null, null);
            }
        }
    }
}
