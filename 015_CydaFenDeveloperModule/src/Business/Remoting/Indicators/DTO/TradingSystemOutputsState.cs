/*
 * Serializable output snapshot of one trading system, adding a set of boolean trigger series to
 * the base indicator output state. The internal constructor copies each trigger of an adapter into
 * a TriggerState keyed by property name. SetSeries does the reverse, rebuilding a
 * TriggerDataSeries for a trigger whose property name matches a stored state.
 */
using System;
using System.Linq;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;
using SolnoTix.Charts.Services.Indicators.DTO;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace CydaFen.DeveloperModule.Business.Remoting.Indicators.DTO
{
    [Serializable]
    public class TradingSystemOutputsState : IndicatorOuputsState
    {
        #region PROPERTIES

        public TriggerState[] Triggers { get; set; }

        #endregion

        #region CONSTRUCTORS

        public TradingSystemOutputsState()
        {
        }

        internal TradingSystemOutputsState(ITradingSystemAdapter adapter)
            : base(adapter)
        {
            Id = adapter.Id;
            // ToArray gives each state its own array of series items, apart from the adapter's
            // series.
            Triggers = adapter.Triggers.Select(e => new TriggerState
            {
                PropertyName = e.PropertyName,
                Series = e.Series.ToArray()
            })
                .ToArray();
        }

        #endregion

        internal void SetSeries(TriggerBase trigger)
        {
            // Triggers are matched only by property name; with no match the trigger keeps its
            // current series untouched.
            var state = Triggers.FirstOrDefault(e => e.PropertyName == trigger.PropertyName);
            if (state == null)
            {
                return;
            }

            // Items are placed by their stored Index, not by array order; three items with indices
            // 0, 1 and 2 fill a series created with length 3.
            var series = new TriggerDataSeries(state.Series.Length);
            foreach (var item in state.Series)
            {
                series[item.Index] = item.Data;
            }
            trigger.Series = series;
        }
    }

    [Serializable]
    public class TriggerState
    {
        #region PROPERTIES

        public string PropertyName { get; set; }

        public SeriesItem<bool>[] Series { get; set; }

        #endregion
    }
}
