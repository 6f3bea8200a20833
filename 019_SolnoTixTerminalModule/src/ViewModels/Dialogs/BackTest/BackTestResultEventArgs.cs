/*
 * Carries a finished back-test's cash figures, trades and metrics, wrapped in event args for
 * notification. EmptyResult is a single shared instance whose Data is null, so handlers must check
 * Data before using it.
 */
using System.Collections.Generic;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.BackTest
{
	public class BackTestResult
	{
		public decimal StartingCash { get; }
		public decimal EndingCash { get; }
		public SimulatedTrade[] Trades { get; }
		public IEnumerable<Metric> Metrics { get; }

		public BackTestResult(decimal startingCash, decimal endingCash, SimulatedTrade[] trades, IEnumerable<Metric> metrics)
		{
			StartingCash = startingCash;
			EndingCash = endingCash;
			Trades = trades;
			Metrics = metrics;
		}
	}

	public class BackTestResultEventArgs : DataEventArgs<BackTestResult>
	{
		public BackTestResultEventArgs(BackTestResult data)
			: base(data)
		{
		}

		public static readonly BackTestResultEventArgs EmptyResult = new BackTestResultEventArgs(null);
	}
}
