/*
 * Class-level marker for indicators; AlgorithmAttribute checks the name and parses the GUID id.
 */
using System;

namespace SolnoTix.Algo.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class IndicatorAttribute : AlgorithmAttribute
    {
        public IndicatorAttribute(string name, string id)
            : base(name, id)
        {
        }
    }
}
