using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using IxneDor.SystemEnvironment.CommandLine;

namespace SolnoTix.TerminalModule.Business.Services.CommandLine
{
    /// <summary>
    /// Represents a strongly typed collection of <see cref="CommandLineSwitchAttribute"/> and <see cref="PropertyInfo"/> couples.
    /// </summary>
    public class CommandLineSwitchAttributesCollection : IEnumerable<Tuple<CommandLineSwitchAttribute, PropertyInfo>>
    {
        #region Fields

        private readonly string _schema;
        private readonly Type _type;

        #endregion

        /// <summary>
        /// Initializes a new instance of the CommandLineSwitchAttributesCollection class.
        /// </summary>
        /// <param name="type">The type of class that contains needed properties with <see cref="CommandLineSwitchAttribute"/> attributes.</param>
        /// <param name="schema">Schema of application to filter property switches.</param>
        public CommandLineSwitchAttributesCollection(Type type, string schema)
        {
            // Nothing is read here. Every enumeration reflects over the type again.
            _type = type;
            _schema = schema;
        }

        #region IEnumerable Members

        /// <summary>
        /// LINQ and other generic consumers go through this explicit implementation.
        /// </summary>
        IEnumerator<Tuple<CommandLineSwitchAttribute, PropertyInfo>> IEnumerable<Tuple<CommandLineSwitchAttribute, PropertyInfo>>.GetEnumerator()
        {
            return new CommandLineSwitchAttributesEnumerator(_type, _schema);
        }

        ///<summary>
        ///Returns an enumerator that iterates through a collection.
        ///</summary>
        ///<returns>
        ///An <see cref="IEnumerator"/> object that can be used to iterate through the collection.
        ///</returns>
        public IEnumerator GetEnumerator()
        {
            // A foreach over this class binds to this public method, so elements arrive as object
            // and need a cast.
            return new CommandLineSwitchAttributesEnumerator(_type, _schema);
        }

        #endregion
    }
}
