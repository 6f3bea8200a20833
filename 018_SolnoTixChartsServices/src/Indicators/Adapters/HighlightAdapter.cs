/*
 * Exposes the colour of a HighlightAttribute on a trigger-series property. Series is read from the
 * given object, or left null by the one-argument constructor.
 */
using System.Reflection;
using IxneDor.Helpers;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace SolnoTix.Charts.Services.Indicators.Adapters {
    public class HighlightAdapter : TriggerSeriesPropertyAdapter<HighlightAttribute>, IHighlight {
        public HighlightAdapter(object obj, PropertyInfo property)
            : base(obj, property) {
        }

        public HighlightAdapter(PropertyInfo property)
            : base(null, property) {
        }

        #region Implementation of IHighlight

        public OutputColor Color {
            get { return Attribute.Color; }
        }

        #endregion
    }
}
