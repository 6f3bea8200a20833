/*
 * Runs trading systems through the shared algorithm runner and turns their signals into alerts and
 * orders. GetState snapshots each running system. RestoreState clears all systems, then re-adds
 * each saved one by instance id, type name and parameters before reapplying amount, the auto-trade
 * flag and alert settings. Alerts and orders are both reported only when the signal's Series[1] is
 * true.
 */
using System;
using System.Linq;
using IxneDor.Algo;
using IxneDor.Collections;
using IxneDor.Logging;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Services.Indicators.DTO;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace SolnoTix.Charts.Services.Indicators.Implementations
{
    public sealed class TradingSystemRunner
        : AlgorithmRunnerBase<ITradingSystemAdapter>, ITradingSystemRunner

    {
        private readonly ILogger _loggerFacade;

        public TradingSystemRunner(ILogger loggerFacade, Func<Guid, SolnoTix.Algo.Interfaces.IAlgorithm, ITradingSystemAdapter> factoryAdapter)
            : base(factoryAdapter)
        {
            _loggerFacade = loggerFacade;
        }

        public TradingSystemState[] GetState()
        {
            return GetAllIndicators().Select(e => new TradingSystemState(e)).ToArray();
        }

        public void RestoreState(TradingSystemState[] states)
        {
            ClearState();

            // A system that fails to restore is logged and skipped, so the remaining states still
            // load.
            states.Foreach(AddTradingSystem);
        }

        public Tuple<IAlert, ITradingSystemAdapter>[] GetAlerts()
        {
            // Only enabled alerts whose Series[1] is true are returned, each paired with the
            // trading system that owns it.
            return GetAllIndicators()
                .Where(tradingSystem => tradingSystem.Alerts.IsNotEmpty())
                .SelectMany(tradingSystem => tradingSystem.Alerts
                    .Where(alert => alert.Enabled && alert.Series[1])
                    .Select(alert => new Tuple<IAlert, ITradingSystemAdapter>(alert, tradingSystem)))
                .ToArray();
        }

        public void SetAlerts(Guid id, IAlert[] alerts)
        {
            // An unknown id is ignored without error.
            var ts = GetAllIndicators().FirstOrDefault(e => e.Id == id);
            if(ts != null)
            {
                RestoreAlerts(alerts, ts.Alerts);
            }
        }

        public ITradingSystemOrder[] GetOrdersToSubmit()
        {
            // Systems with auto-trade off produce no orders even when their trades fire. Example:
            // a system with two trades where only the buy trade's Series[1] is true yields one
            // order with IsBuy true and the system's Amount.
            return GetAllIndicators()
                .Where(p => p.AutoTradeEnabled)
                .SelectMany(tradingSystem => tradingSystem.Trades,
                    (tradingSystem, trading) => new { tradingSystem, trading })
                .Where(e => e.trading.Series[1])
                .Select(e => new TradingSystemOrder
                {
                    Amount = e.tradingSystem.Amount,
                    IsBuy = e.trading.IsBuy,
                    IsOpen = e.trading.IsOpen,
                    Hedge = e.trading.Hedge,
                    TradingSystemId = e.tradingSystem.Id,
                    TradingSystemTypeId = e.tradingSystem.TypeId

                }).ToArray();
        }

        private void AddTradingSystem(TradingSystemState state)
        {
            try
            {
                // ToDictionary throws on duplicate property names; the catch below turns that into
                // a logged warning.
                var parameters = state.Parameters.ToDictionary(p => p.PropertyName, p => p.Value);
                var ts = Add(state.InstanceId, state.TypeName, parameters);

                ts.Amount = state.Amount;
                ts.AutoTradeEnabled = state.AutoTradeEnabled;

                // Alerts are restored only when both sides have some; live alerts with no saved
                // match keep their current settings.
                if (state.Alerts.IsNotEmpty() && ts.Alerts.IsNotEmpty())
                {
                    RestoreAlerts(state.Alerts, ts.Alerts);
                }
            }
            catch (Exception exception)
            {
                _loggerFacade.Warning("Fail to restore trading system:\n {0} \nError:\n{1}", state.TypeName, exception);
            }
        }

        #region Save/Restore Trading Systems

        /// <summary>
        /// Copies Text, Sound and Enabled onto each live alert from the first state with the same
        /// PropertyName; states that match no alert are ignored.
        /// </summary>
        private static void RestoreAlerts(IAlert[] states, System.Collections.Generic.IEnumerable<IAlert> alerts)
        {
            foreach (var alert in alerts)
            {
                var state = states.FirstOrDefault(e => e.PropertyName == alert.PropertyName);
                if (state != null)
                {
                    alert.Text = state.Text;
                    alert.Sound = state.Sound;
                    alert.Enabled = state.Enabled;
                }
            }
        }

        /// <summary>
        /// Same matching as the IAlert overload, applied to serialized AlertState records.
        /// </summary>
        private static void RestoreAlerts(AlertState[] states, System.Collections.Generic.IEnumerable<IAlert> alerts)
        {
            foreach (var alert in alerts)
            {
                var state = states.FirstOrDefault(e => e.PropertyName == alert.PropertyName);
                if (state != null)
                {
                    alert.Text = state.Text;
                    alert.Sound = state.Sound;
                    alert.Enabled = state.Enabled;
                }
            }
        }

        #endregion
    }
}
