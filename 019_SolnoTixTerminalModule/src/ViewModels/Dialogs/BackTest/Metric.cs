/*
 * Holds one backtest statistic: a TradeMetric tag with a nullable value across all trades and,
 * optionally, separate values for short and long trades.
 */
namespace SolnoTix.TerminalModule.ViewModels.Dialogs.BackTest
{
    public class Metric
    {
        /// <summary>
        /// With this overload ShortTrade and LongTrade stay null.
        /// </summary>
        public Metric(TradeMetric metric, decimal? allTrade)
        {
            TradeMetric = metric;
            AllTrade = allTrade;
        }
        public Metric(TradeMetric metric, decimal? allTrade, decimal? shortTrade, decimal? longTrade)
        {
            TradeMetric = metric;
            AllTrade = allTrade;
            ShortTrade = shortTrade;
            LongTrade = longTrade;
        }

        public TradeMetric TradeMetric { get; set; }
        public decimal? AllTrade { get; set; }
        public decimal? ShortTrade { get; set; }
        public decimal? LongTrade { get; set; }
    }
}
