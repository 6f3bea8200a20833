/*
 * Class-level marker for trading systems that uses AlgorithmAttribute's handling of the name and
 * GUID id.
 */
using System;

namespace SolnoTix.Algo.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TradingSystemAttribute : AlgorithmAttribute
    {
        public TradingSystemAttribute(string name, string id)
            : base(name, id)
        {
        }
    }
}
