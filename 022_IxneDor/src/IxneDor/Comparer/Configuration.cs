/*
 * Compares two objects recursively by reflection and returns the path of the first differing
 * property, or null when they are equal. Compare starts CompareObjects with the type name as the
 * root path. CompareObjects walks the properties and passes each pair of values to CompareValues,
 * which compares them by Equals, item by item through CompareItems, or by recursing into
 * CompareObjects. Paths grow as the walk descends, e.g. "Order.Lines[2].Price", and the walk stops
 * at the first difference. CompareMode is the only state, and it is read on every object level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace IxneDor.Comparer
{
    /// <summary>
    /// Compares two objects property by property. Properties marked <see cref="IgnoreCompareAttribute"/>
    /// are skipped; values that are primitive, strings or types overriding Equals are compared by
    /// Equals; collections item by item, matched by the key of <see cref="CompareKeyAttribute"/>
    /// or else by position; other objects by their own properties.
    /// </summary>
    public class Configuration
    {
        /// <summary>
        /// Gets or sets which properties are read.
        /// </summary>
        public CompareMode CompareMode { get; set; }

        /// <summary>
        /// Compares the two objects as objects of the type.
        /// </summary>
        public CompareResult Compare(Type type, object x, object y)
        {
            return new CompareResult(this.CompareObjects(type, x, y, type.Name));
        }

        private string CompareObjects(Type type, object x, object y, string path)
        {
            if (ReferenceEquals(x, y))
            {
                return null;
            }

            if (x == null || y == null)
            {
                return path;
            }

            // In Auto mode, when both runtime types match, the properties of that runtime type are
            // read, so properties declared only on a subclass count too; otherwise only the given
            // type's properties are read.
            if (this.CompareMode == CompareMode.Auto && x.GetType() == y.GetType())
            {
                type = x.GetType();
            }

            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Indexers are skipped because GetValue cannot read them without index arguments.
                if (!property.CanRead || property.GetIndexParameters().Length > 0 || property.IsDefined(typeof(IgnoreCompareAttribute), true))
                {
                    continue;
                }

                var key = (CompareKeyAttribute)property.GetCustomAttributes(typeof(CompareKeyAttribute), true).FirstOrDefault();
                var difference = this.CompareValues(property.PropertyType, property.GetValue(x), property.GetValue(y), key, path + "." + property.Name);
                if (difference != null)
                {
                    return difference;
                }
            }

            return null;
        }

        private string CompareValues(Type type, object x, object y, CompareKeyAttribute key, string path)
        {
            if (ReferenceEquals(x, y))
            {
                return null;
            }

            if (x == null || y == null)
            {
                return path;
            }

            // Only x's runtime type decides this; if y is of another type, Equals still judges the
            // pair.
            if (IsComparedByEquals(x.GetType()))
            {
                return Equals(x, y) ? null : path;
            }

            // Strings are handled above, so they never reach this branch; when only one value is
            // enumerable, the pair falls through to a property walk.
            if (x is IEnumerable xs && y is IEnumerable ys)
            {
                // Both sequences are copied to arrays so that each is enumerated only once and can
                // be indexed.
                return this.CompareItems(xs.Cast<object>().ToArray(), ys.Cast<object>().ToArray(), key, path);
            }

            return this.CompareObjects(type, x, y, path);
        }

        private string CompareItems(object[] xs, object[] ys, CompareKeyAttribute key, string path)
        {
            // A count mismatch is reported at the collection's own path, before any item is
            // checked.
            if (xs.Length != ys.Length)
            {
                return path;
            }

            for (var i = 0; i < xs.Length; i++)
            {
                var x = xs[i];
                // With a key, y is the first item of ys whose key equals x's key, wherever it
                // sits, or null when none matches, which reports a difference; items with
                // duplicate keys all pair with the first match.
                var y = key == null || x == null ? ys[i] : ys.FirstOrDefault(e => e != null && Equals(GetKey(e, key), GetKey(x, key)));
                // The key is not passed on, so collections nested inside items are paired by
                // position.
                var itemType = (x ?? y)?.GetType() ?? typeof(object);
                var difference = this.CompareValues(itemType, x, y, null, path + "[" + i + "]");
                if (difference != null)
                {
                    return difference;
                }
            }

            return null;
        }

        private static object GetKey(object item, CompareKeyAttribute key)
        {
            // An item type without the named property yields a null key, so two such items have
            // equal keys.
            return item.GetType().GetProperty(key.KeyPropertyName)?.GetValue(item);
        }

        private static bool IsComparedByEquals(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal))
            {
                return true;
            }

            var equals = type.GetMethod(nameof(Equals), new[] { typeof(object) });
            // Non-enumerable value types are compared by Equals even without an override.
            return equals != null && equals.DeclaringType != typeof(object) && equals.DeclaringType != typeof(ValueType)
                || type.IsValueType && !typeof(IEnumerable).IsAssignableFrom(type);
        }
    }
}
