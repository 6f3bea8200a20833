/*
 * Indicator runner that can save and restore its set of indicators. GetState turns each registered
 * adapter into an IndicatorState, and RestoreState empties the runner and rebuilds the indicators
 * from such states by Id, type name and parameter values, logging and skipping any that fail.
 */
namespace SolnoTix.Charts.Services.Indicators.Implementations
{
    using System;
    using System.Linq;
    using IxneDor.Algo.Interfaces;
    using IxneDor.Collections;
    using IxneDor.Logging;
    using SolnoTix.Algo;
    using SolnoTix.Algo.Core.Interfaces;
    using SolnoTix.Algo.Interfaces;
    using SolnoTix.Charts.Services.Indicators.DTO;
    using SolnoTix.Charts.Services.Indicators.Interfaces;

    public sealed class IndicatorRunner : AlgorithmRunnerBase<IIndicatorAdapter>, IIndicatorRunner
    {
        private readonly ILogger _loggerFacade;

        public IndicatorRunner(ILogger loggerFacade, Func<Guid, IAlgorithm, IIndicatorAdapter> factoryAdapter)
            : base(factoryAdapter)
        {
            _loggerFacade = loggerFacade;
        }

        public IndicatorState[] GetState()
        {
            return GetAllIndicators().Select(e => new IndicatorState(e)).ToArray();
        }

        public void RestoreState(IndicatorState[] indicators)
        {
            ClearState();
            indicators.Foreach(AddIndicator);
        }

        /// <summary>
        /// Catching here lets the remaining indicators restore when one fails; Add's own events
        /// still fire before its rethrow, and a duplicate PropertyName, which makes ToDictionary
        /// throw, is caught here too.
        /// </summary>
        private void AddIndicator(IndicatorState state)
        {
            try
            {
                var pcoll = state.Parameters.ToDictionary(p => p.PropertyName, p => p.Value);
                Add(state.InstanceId, state.TypeName, pcoll);
            }
            catch (Exception e)
            {
                _loggerFacade.Warning("Fail to restore indicator:\n {0} \nError:\n{1}", state.TypeName, e);
            }
        }
    }
}
