using System;
using System.Collections.Generic;

namespace SolnoTix.Algo.Interfaces
{
    /// <summary>
    /// Both overloads return new algorithm instances; the first also sets the given property values
    /// by name.
    /// </summary>
    public interface IAlgorithmFactory
    {
        /// <summary>
        /// Creates the specified indicator.
        /// </summary>
        /// <param name="typeName">the indicators type name.</param>
        /// <param name="propertyValues">the property values to be set.</param>
        /// <returns>an indicator instance.</returns>
        IAlgorithm Create(string typeName, IDictionary<string, object> propertyValues);

        /// <summary>
        /// Creates the specified indicator.
        /// </summary>
        /// <param name="type">the indicators type.</param>
        /// <returns>an indicator instance.</returns>
        IAlgorithm Create(Type type);
    }
}
