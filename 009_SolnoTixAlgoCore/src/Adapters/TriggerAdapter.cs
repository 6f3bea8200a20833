/*
 * Exposes the name of a TriggerAttribute on a trading-system property. The first constructor reads
 * the trigger series from the given trading system; the second describes the property alone and
 * leaves Series null.
 */
using System;
using System.Reflection;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Core.Adapters
{
    [Serializable]
    public class TriggerAdapter : TriggerSeriesPropertyAdapter<TriggerAttribute>, ITrigger
    {
        public string Name { get { return Attribute.Name; } }

        public TriggerAdapter(IAlgorithm tradingSystem, PropertyInfo property)
            : base(tradingSystem, property)
        {
        }

        public TriggerAdapter(PropertyInfo property)
            : base(null, property)
        {
        }
    }
}
