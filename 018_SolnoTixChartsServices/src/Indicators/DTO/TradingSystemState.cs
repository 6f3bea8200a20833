/*
 * Serializable snapshots of an algorithm's state. ParameterState pairs a property name with a
 * value, and TradingSystemState adds the amount, the auto-trade flag and the alerts to the base
 * algorithm state.
 */
using IxneDor.Helpers;
using System;
using SolnoTix.Algo;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Data;
using System.Linq;

namespace SolnoTix.Charts.Services.Indicators.DTO
{
    [Serializable]
    public class ParameterState
    {
        public String PropertyName { get; set; }

        public Object Value { get; set; }
    }
        
    [Serializable]
    public class TradingSystemState : AlgorithmState
    {
        public TradingSystemState()
        {
        }

        public TradingSystemState(ITradingSystemAdapter adapter) 
            : base(adapter)
        {
            Amount = adapter.Amount;
            AutoTradeEnabled = adapter.AutoTradeEnabled;

            // ToArray runs the projection at once, so the snapshot holds new AlertState copies of
            // the alerts present at construction; later changes to the adapter's alert list do not
            // reach it.
            Alerts = adapter.Alerts.Select(e => new AlertState
            {
                Enabled = e.Enabled,
                Text = e.Text,
                Sound = e.Sound,
                PropertyName = e.PropertyName
            }).ToArray();
        }

        public Decimal Amount { get; set; }

        public Boolean AutoTradeEnabled { get; set; }
        public AlertState[] Alerts { get; set; }

    }
}
