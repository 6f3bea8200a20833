/*
 * Runs a back test for a market over an array of price bars, using an algorithm adapter and its
 * named settings, and returns a BackTestResult.
 */
using System.Collections.Generic;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Services.DataObjects;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.BackTest
{
    public interface IBackTestDataSource
    {
        /// <summary>
        /// The starting cash defaults to 10000m when the caller leaves it out.
        /// </summary>
        BackTestResult Build(ApiMarketInformationDTO market, IDataBar[] bars,
            IAlgorithmAdapter adapter, IDictionary<string, object> settings, decimal amount, decimal startingCash = 10000m);
    }
}
