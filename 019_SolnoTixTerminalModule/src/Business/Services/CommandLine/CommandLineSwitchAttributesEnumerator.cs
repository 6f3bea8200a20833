using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IxneDor.Helpers;
using IxneDor.SystemEnvironment.CommandLine;

namespace SolnoTix.TerminalModule.Business.Services.CommandLine
{
    /// <summary>
    /// Represents an enumerator for <see cref="CommandLineSwitchAttributesCollection"/>.
    /// </summary>
    public class CommandLineSwitchAttributesEnumerator : IEnumerator<Tuple<CommandLineSwitchAttribute, PropertyInfo>>
    {
        #region Fields

        /// <summary>
        /// A snapshot taken at construction. Later changes to the type's attributes are not seen.
        /// </summary>
        private readonly Tuple<CommandLineSwitchAttribute, PropertyInfo>[] _params;
        private int _pos;

        #endregion

        /// <summary>
        /// Initializes a new instance of the CommandLineSwitchAttributesEnumerator class.
        /// </summary>
        /// <param name="type">The type to inspect properties.</param>
        /// <param name="schema">Application command line schema to filter property switches.</param>
        public CommandLineSwitchAttributesEnumerator(Type type, string schema)
        {
            // This sets the position to before the first element; _params does not depend on it.
            Reset();

            // Only public properties are inspected, and reflection guarantees no particular order.
            var props = type.GetProperties().
                Select(GetSwitchAttributeInfo);

            // A property is kept if it has the switch attribute and its schema is empty or exactly
            // equal to the given one. The "DebugBrand" switch is listed only when schema is
            // "DebugBrand".
            _params = (from p in props
                       where (p.Item1 != null)
                             && (string.IsNullOrEmpty(p.Item1.Schema) || (p.Item1.Schema == schema))
                       select p).ToArray();
        }

        #region IEnumerator Members

        public void Dispose()
        {
        }

        ///<summary>
        ///Advances the enumerator to the next element of the collection.
        ///</summary>
        ///
        ///<returns>
        ///true if the enumerator was successfully advanced to the next element; false if the enumerator has passed the end of the collection.
        ///</returns>
        ///<exception cref="T:System.InvalidOperationException">The collection was modified after the enumerator was created. </exception>
        public bool MoveNext()
        {
            // _pos keeps growing after the end, and the result stays false. Reset is needed before
            // enumerating again.
            return (++_pos < _params.Length);
        }

        ///<summary>
        ///Sets the enumerator to its initial position, which is before the first element in the collection.
        ///</summary>
        ///<exception cref="T:System.InvalidOperationException">The collection was modified after the enumerator was created. </exception>
        ///<filterpriority>2</filterpriority>
        public void Reset()
        {
            _pos = -1;
        }

        ///<summary>
        ///Gets the element in the collection at the current position of the enumerator.
        ///</summary>
        ///
        ///<returns>
        ///The element in the collection at the current position of the enumerator.
        ///</returns>
        public Tuple<CommandLineSwitchAttribute, PropertyInfo> Current
        {
            get
            {
                if (0 <= _pos && _pos < _params.Length)
                {
                    return _params[_pos];
                }

                // Before the first MoveNext and after the end, this returns null rather than
                // throwing.
                return null;
            }
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }

        #endregion

        #region Helper methods

        private Tuple<CommandLineSwitchAttribute, PropertyInfo> GetSwitchAttributeInfo(PropertyInfo propertyInfo)
        {
            // Passing true also finds the attribute when it is declared on an overridden base
            // property.
            var attr = TypeHelper.GetAttribute(propertyInfo, typeof (CommandLineSwitchAttribute), true) as CommandLineSwitchAttribute;
            return new Tuple<CommandLineSwitchAttribute, PropertyInfo>(attr, propertyInfo);
        }

        #endregion
    }
}
