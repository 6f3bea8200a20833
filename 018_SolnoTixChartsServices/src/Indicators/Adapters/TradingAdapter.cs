/*
 * Exposes the buy/sell, open/close and hedge flags of a TradingAttribute on a trigger-series
 * property.
 */
using System.Reflection;
using IxneDor.Helpers;
using SolnoTix.Algo.Attributes;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace SolnoTix.Charts.Services.Indicators.Adapters {
    public class TradingAdapter : TriggerSeriesPropertyAdapter<TradingAttribute>, ITrading {
        public TradingAdapter(object obj, PropertyInfo property)
            : base(obj, property) {
        }

        /// <summary>
        /// Chains to the two-argument constructor with a null object, so Series stays null.
        /// </summary>
        public TradingAdapter(PropertyInfo property)
            : this(null, property) {
        }

        public bool IsBuy {
            get { return Attribute.IsBuy; }
        }

        public bool IsOpen {
            get { return Attribute.IsOpen; }
        }

        public bool Hedge {
            get { return Attribute.Hedge; }
        }
    }
}
