/*
 * Picks a display color for each back-test metric. Three selectors ignore their value and return a
 * fixed color, while Selectable colors by sign. TradeMetricColors maps metrics to these, so losses
 * and drawdowns are always red, gross and profitable-trade figures green, counts and win or loss
 * percentages normal, and net figures follow their sign.
 */
using System.Collections.Generic;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.BackTest
{
    public static class TradeMetricHelper
    {
        public static TextColor Green(decimal? value) => TextColor.Green;

        public static TextColor Red(decimal? value) => TextColor.Red;

        public static TextColor Normal(decimal? value) => TextColor.Normal;

        /// <summary>
        /// Null and zero give Normal; 12.5 gives Green and -3 gives Red.
        /// </summary>
        public static TextColor Selectable(decimal? value) => value == 0 || value == null ? TextColor.Normal :
                value > 0 ? TextColor.Green : TextColor.Red;

        /// <summary>
        /// Metrics not listed here have no selector in the table.
        /// </summary>
        public static readonly Dictionary<TradeMetric, ColorSelector> TradeMetricColors = 
            new Dictionary<TradeMetric, ColorSelector>
        {
            { TradeMetric.NetProfit, Selectable },
            { TradeMetric.NetProfitPercentage, Selectable },
            { TradeMetric.ExpectedPayoff, Selectable },
            { TradeMetric.GrossLoss, Red },
            { TradeMetric.AbsoluteDrawdown, Red },
            { TradeMetric.MaximalDrawdown, Red },
            { TradeMetric.RelativeDrawdown, Red },
            { TradeMetric.LargestLosingTrade, Red },
            { TradeMetric.AverageLosingTrade, Red },
            { TradeMetric.CountOfTrades, Normal },
            { TradeMetric.CountOfProfitableTrades, Normal },
            { TradeMetric.PercentageOfProfitableTrades, Normal },
            { TradeMetric.CountOfLosingTrades, Normal },
            { TradeMetric.PercentageOfLosingTrades, Normal },
            { TradeMetric.MaxNoConsecutiveWins, Normal },
            { TradeMetric.MaxNoConsecutiveLosses, Normal },
            { TradeMetric.GrossProfit, Green },
            { TradeMetric.LargestProfitableTrade, Green },
            { TradeMetric.AverageProfitableTrade, Green }
        };
    }
}
