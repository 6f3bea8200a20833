/*
 * Declares attributes that mark properties as command-line switches, optionally restricted to a
 * named schema, and enumerates a type's marked properties together with their switch attribute.
 * The collection builds a fresh enumerator on each GetEnumerator call. That enumerator reflects
 * over the type's public properties once, in its constructor, and keeps only those whose switch
 * has no schema or exactly the requested one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IxneDor.Helpers;

namespace GALVENO.Services.SystemEnvironment
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class CommandLineSwitchAttribute : Attribute
    {
        public CommandLineSwitchAttribute(string name, string description, string schema = null)
        {
            Name = name;
            Description = description;
            Schema = schema;
        }
        public string Name { get; private set; }
        public string Description { get; private set; }
        /// <summary>
        /// Null or empty means the switch applies under every schema.
        /// </summary>
        public string Schema { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class CommandLineAliasAttribute : Attribute
    {
        public CommandLineAliasAttribute(string alias)
        {
            Alias = alias;
        }
        public string Alias { get; }
    }


    public class CommandLineSwitchAttributesCollection : IEnumerable<Tuple<CommandLineSwitchAttribute, PropertyInfo>>
    {
        private readonly Type _type;
        private readonly string _schema;

        public CommandLineSwitchAttributesCollection(Type type, string schema)
        {
            _type = type;
            _schema = schema;
        }

        IEnumerator<Tuple<CommandLineSwitchAttribute, PropertyInfo>> IEnumerable<Tuple<CommandLineSwitchAttribute, PropertyInfo>>.GetEnumerator()
        {
            return new CommandLineSwitchAttributesEnumerator(_type, _schema);
        }

        public IEnumerator GetEnumerator()
        {
            return new CommandLineSwitchAttributesEnumerator(_type, _schema);
        }
    }

    public class CommandLineSwitchAttributesEnumerator : IEnumerator<Tuple<CommandLineSwitchAttribute, PropertyInfo>>
    {
        private readonly Tuple<CommandLineSwitchAttribute, PropertyInfo>[] _params;
        private int _pos;

        public CommandLineSwitchAttributesEnumerator(Type type, string schema)
        {
            // Starts before the first element, so MoveNext must be called before Current.
            Reset();
            var result = from e in type.GetProperties() select GetSwitchAttributeInfo(e);
            // Properties without the switch attribute yield a null first item and are dropped.
            // With schema "server", switches whose schema is null or "server" are kept and one
            // with "client" is not; the comparison is case-sensitive.
            _params = result.Where(e => e.Item1 != null && (string.IsNullOrEmpty(e.Item1.Schema) || e.Item1.Schema == schema)).ToArray();
            
        }
        public void Dispose()
        {
        }

        public bool MoveNext()
        {
            return ++_pos < _params.Length;
        }

        public void Reset()
        {
            _pos = -1;
        }

        /// <summary>
        /// Returns null before the first MoveNext and after the last one, rather than throwing.
        /// </summary>
        public Tuple<CommandLineSwitchAttribute, PropertyInfo> Current =>
            (0 <= _pos) && (_pos < _params.Length) ? _params[_pos] : null;


        object IEnumerator.Current => Current;

        private Tuple<CommandLineSwitchAttribute, PropertyInfo> GetSwitchAttributeInfo(PropertyInfo propertyInfo)
        {
            return new Tuple<CommandLineSwitchAttribute, PropertyInfo>(TypeHelper.GetAttribute(propertyInfo, typeof(CommandLineSwitchAttribute), true) as CommandLineSwitchAttribute, propertyInfo);
        }
    }

}
