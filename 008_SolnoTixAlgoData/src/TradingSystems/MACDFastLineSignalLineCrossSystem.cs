/*
 * Signals a long when the MACD fast line crosses the signal line and a short on the opposite
 * crossing, with the short call swapping the two lines. It also records which line is on top as
 * trend flags, using strict comparisons so that equal lines set neither; for example, Fast 0.12
 * over Signal 0.10 sets only MacdLongTrend.
 */
using System.ComponentModel;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo;
using SolnoTix.Algo.Data;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("MACD Fast Line / Signal Line Cross System", "{425B8D1E-963C-4BA0-8D1A-DEF8660F1213}", IsOverlay = false, Format = "MACD Fast Line / Signal Line Cross System\nFast = %Fast%, Signal = %Signal%, Histogram = %OsMA%", Description = @"
Overview

This trading system uses the Moving Average Convergence Divergence (MACD) indicator to generate trading signals.

Long Entry = MACD Fast Line crosses above MACD Signal Line

Long Exit = MACD Fast Line crosses below MACD Signal Line

Short Entry = MACD Fast Line crosses below MACD Signal Line

Short Exit = MACD Fast Line crosses above MACD Signal Line
")]
    [LevelLine(0, Style = LineStyle.Points, Color = OutputColor.Black)]
    public class MACDFastLineSignalLineCrossSystem : MACDTrendSystemBase
    {
        protected override void OnCalculate(int index)
        {
            LongSignal[index] = All.Cross(Fast, Signal, index);
            ShortSignal[index] = All.Cross(Signal, Fast, index);

            MacdLongTrend[index] = Fast[index] > Signal[index];
            MacdShortTrend[index] = Fast[index] < Signal[index];

            // Runs last, once the signal and trend series from MACDTrendSystemBase hold this bar's
            // values.
            SetBuySellTriggers(index);
        }
    }
}
