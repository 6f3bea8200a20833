/*
 * Measures downside risk of a chosen price. For each bar it squares the percentage drop of the
 * price below the highest value over the last Periods bars and stores the result in Arg1. It then
 * takes the square root of the mean of the last Periods stored squares. A price sitting at that
 * high adds zero, so only drawdowns raise the value.
 */
using System;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Data.Indicators
{
    [Indicator("Ulcer Index",
        "{d7caf4da-0a2f-4575-af88-14289b7ea0a6}",
        Format = "Ulcer Index (%Price%,%Periods%) = %Ulcer%",
        IsOverlay = false,
        Description = @"
Ulcer Index

Overview

Developed in 1987 by Peter G. Martin and published in 1989 in the book entitled “The Investor's Guide to Fidelity Funds: Winning Strategies for Mutual Fund Investors” by Peter G. Martin and Byron B. McCann, the Ulcer Index was mainly used by traders to measure short-term risk associated with trading instruments such as stocks, indices, mutual funds, and/or commodities.

The Ulcer Index defines the riskiness (or “stress”) of a trading instrument by only considering the downside volatility. This differs from other risk indicators such as standard deviation which consider both upside and downside volatility in their calculations. Since the Ulcer Index is based on the notion that only downside volatility is bad and upside volatility is good, it is calculated by measuring the depth and duration (severity) of drawdowns from recent peaks (highs) in price. According to Martin, the Ulcer Index “is the square root of the mean of the squared percentage drops in value”.

Interpretation

High Ulcer Index values correspond to high levels or risk associated with the trading instrument. According to Martin, “the greater a drawdown in value, and the longer it takes to recover to earlier highs, the higher the UI”.
")]
    public class UlcerIndexIndicator : Indicator
    {
        IDataSeries _price;

        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        [Parameter("Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1, MaxValue = 9999)]
        public int Periods { get; set; }

        [Output("(UI)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.DarkRed)]
        public IIndicatorDataSeries Ulcer { get; set; }

        /// <summary>
        /// Squared drawdown per bar, with no Output attribute; it is filled at this index before
        /// All.Sum reads it.
        /// </summary>
        public IIndicatorDataSeries Arg1{ get; set; }

        protected override void OnInitialize()
        {
            _price = CreateSeries(Price);
        }

        protected override void OnCalculate(int index)
        {
            // Example: a highest value of 50 and a price of 45 give 100 * 5 / 50 = 10, squared to
            // 100.
            Arg1[index] = Math.Pow((100* ((All.HHV(_price, index, Periods) - _price[index]) / All.HHV(_price, index, Periods))), 2);
            // Periods is bounded to 1..9999, so the divisor is never zero. Example: Periods 2 with
            // stored squares 100 and 0 gives sqrt(50), about 7.07.
            Ulcer[index] = Math.Sqrt(MathUtility.Div(All.Sum(Arg1, index, Periods), Periods));
        }
    }
}
