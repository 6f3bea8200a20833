/*
 * Read-only holder that groups one trading-system adapter with its property values, named and
 * valued line templates, and alerts.
 */
using System.Collections.Generic;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Templates.Implementation;

namespace SolnoTix.UI.ViewModels.Indicators
{
    public class TradingSystemParts
    {
        public ITradingSystemAdapter Adapter { get; }
        public IDictionary<string, object> Propeties { get; }
        public NamedLineTemplate[] NamedLines { get; }
        public ValuedLineTemplate[] ValueLines { get; }
        public IAlert[] Alerts { get; }

        /// <summary>
        /// Stores the references it receives without copying them or checking for null, so later
        /// changes the caller makes to the arrays or the dictionary show through here.
        /// </summary>
        public TradingSystemParts(ITradingSystemAdapter adapter,
            IDictionary<string, object> properties, NamedLineTemplate[] namedLines,
            ValuedLineTemplate[] valueLines,
            IAlert[] alerts)
        {
            Adapter = adapter;
            Propeties = properties;
            NamedLines = namedLines;
            ValueLines = valueLines;
            Alerts = alerts;
        }
    }
}
