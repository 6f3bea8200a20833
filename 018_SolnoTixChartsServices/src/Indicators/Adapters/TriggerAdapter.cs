/*
 * Adapts a TriggerAttribute-marked property as an ITrigger, taking its Name from the attribute.
 */
using System;
using SolnoTix.Algo.Attributes;
using System.Reflection;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Charts.Services.Indicators.Adapters
{
    [Serializable]
    public class TriggerAdapter : TriggerSeriesPropertyAdapter<TriggerAttribute>, ITrigger
    {
        public string Name { get { return Attribute.Name; } }

        public TriggerAdapter(IAlgorithm tradingSystem, PropertyInfo property)
            : base(tradingSystem, property)
        {
        }

        /// <summary>
        /// Casting null to IAlgorithm gives the argument a type, so overload resolution can pick
        /// the base constructor.
        /// </summary>
        public TriggerAdapter(PropertyInfo property)
            : base((IAlgorithm)null, property) {}
    }
}
