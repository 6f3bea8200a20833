/*
 * Returns the first type whose AlgorithmAttribute carries the given SystemId, or null when none
 * matches; the attribute is read without inherited lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Helpers;
using SolnoTix.Algo.Attributes;

namespace SolnoTix.Charts.Helpers
{
    public static class TypeHelper
    {
        public static Type FindAlgorithm(this IEnumerable<Type> types, Guid id)
        {
            return types.FirstOrDefault(e => e.GetAttribute<AlgorithmAttribute>(false).SystemId == id);
        }
    }
}
