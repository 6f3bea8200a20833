namespace GALVENO.Services.Logging
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Text;

    /// <summary>
    /// Writes objects into log entries. Objects of the types a matcher selects are written with
    /// their public properties (nested selected objects too); any other object as its ToString.
    /// </summary>
    public class ObjectSerializer
    {
        private const int MaxDepth = 3;

        private readonly List<Func<Type, bool>> _matchers = new List<Func<Type, bool>>();

        /// <summary>
        /// The serializer the log layouts use; null writes nothing.
        /// </summary>
        public static ObjectSerializer Current { get; set; }

        /// <summary>
        /// The object as text.
        /// </summary>
        public string Serialize(object obj)
        {
            var builder = new StringBuilder();
            this.Write(builder, obj, 0);
            return builder.ToString();
        }

        /// <summary>
        /// Selects more types to be written with their properties.
        /// </summary>
        protected void AddMatcher(Func<Type, bool> matcher)
        {
            this._matchers.Add(matcher);
        }

        private bool IsMatched(Type type)
        {
            return this._matchers.Any(m => m(type));
        }

        private void Write(StringBuilder builder, object obj, int depth)
        {
            if (obj == null)
            {
                builder.Append("null");
                return;
            }

            var type = obj.GetType();
            if (obj is string || !this.IsMatched(type) || depth >= MaxDepth)
            {
                var enumerable = obj as IEnumerable;
                if (enumerable != null && !(obj is string) && depth < MaxDepth)
                {
                    builder.Append('[');
                    var first = true;
                    foreach (var item in enumerable)
                    {
                        builder.Append(first ? string.Empty : ", ");
                        this.Write(builder, item, depth + 1);
                        first = false;
                    }

                    builder.Append(']');
                    return;
                }

                builder.Append(obj);
                return;
            }

            builder.Append(type.Name).Append(" { ");
            var separator = string.Empty;
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
            {
                builder.Append(separator).Append(property.Name).Append(" = ");
                object value;
                try
                {
                    value = property.GetValue(obj, null);
                }
                catch (TargetInvocationException e)
                {
                    value = e.InnerException?.GetType().Name;
                }

                this.Write(builder, value, depth + 1);
                separator = ", ";
            }

            builder.Append(" }");
        }
    }
}
