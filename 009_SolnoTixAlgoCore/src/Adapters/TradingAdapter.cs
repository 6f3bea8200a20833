/*
 * Exposes the buy, open and hedge flags of a TradingAttribute on a trading-system property. The
 * one-argument constructor chains to the two-argument one with no instance, so Series stays null.
 */
using System.Reflection;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Core.Interfaces;

namespace SolnoTix.Algo.Core.Adapters
{
    public class TradingAdapter : TriggerSeriesPropertyAdapter<TradingAttribute>, ITrading
    {
        public TradingAdapter(object obj, PropertyInfo property)
            : base(obj, property)
        {
        }

        public TradingAdapter(PropertyInfo property)
            : this(null, property)
        {
        }

        public bool IsBuy { get { return Attribute.IsBuy; } }

        public bool IsOpen { get { return Attribute.IsOpen; } }

        public bool Hedge { get { return Attribute.Hedge; } }
    }
}
