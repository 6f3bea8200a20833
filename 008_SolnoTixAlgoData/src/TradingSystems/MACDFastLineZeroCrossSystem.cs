/*
 * Signals a long when the MACD fast line crosses zero upward and a short when it crosses zero
 * downward. It also marks which side of zero the fast line is on as trend flags, then passes the
 * bar to SetBuySellTriggers.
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
    [TradingSystem("MACD Fast Line / Zero Cross System", "{065CD372-F9A9-439A-A556-DC8DE3F094CD}", IsOverlay = false, Format = "MACD Fast Line / Zero Cross System\nFast = %Fast%, Signal = %Signal%, Histogram = %OsMA%", Description = @"
Overview

This trading system uses the Moving Average Convergence Divergence (MACD) indicator to generate trading signals.

Long Entry = MACD Fast Line crosses above Zero

Long Exit = MACD Fast Line crosses below Zero

Short Entry = MACD Fast Line crosses below Zero

Short Exit = MACD Fast Line crosses above Zero 
")]
    public class MACDFastLineZeroCrossSystem : MACDTrendSystemBase
    {
        [Output("MACD Zero Line", Color = OutputColor.Black, Style = LineStyle.Points, Thickness = 1)]
        public IIndicatorDataSeries MacdZeroLevel { get; set; }

        protected override void OnCalculate(int index)
        {
            // The zero line is written as a series on every bar so it can be passed to Cross
            // alongside Fast; the trend flags below compare with a literal 0 instead.
            MacdZeroLevel[index] = 0;

            LongSignal[index] = All.Cross(Fast, MacdZeroLevel, index);
            ShortSignal[index] = All.Cross(MacdZeroLevel, Fast, index);

            // The strict tests leave both flags false when Fast is exactly 0; for example, Fast
            // -0.02 sets only MacdShortTrend.
            MacdLongTrend[index] = Fast[index] > 0;
            MacdShortTrend[index] = Fast[index] < 0;

            SetBuySellTriggers(index);
        }
    }
}
