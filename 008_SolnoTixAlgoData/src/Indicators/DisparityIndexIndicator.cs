/*
 * Plots the Disparity Index, the percentage gap between a chosen price and its moving average, in
 * a separate pane. OnInitialize builds the price series once from PriceType. OnCalculate then does
 * the rest for each bar index: it asks the shared Indicators helper for the Period-bar average of
 * that series using MAType, and writes the percentage into the DisparityIndex output at the same
 * index. Apart from the series themselves, no state is kept in this class between calls.
 */
using IxneDor.Algo;
using SolnoTix.Enums;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Data.Indicators
{
    // The Format placeholders name the PriceType, Period and MAType parameters and the
    // DisparityIndex output, so renaming one of those properties means updating this string. The
    // dotted zero level line marks bars where price equals its average.
    [Indicator("Disparity Index", "{A33CF014-8DB4-44B2-82D3-7D7854CA8D65}", Format = "Disparity Index (%PriceType%,%Period%,%MAType%) = %DisparityIndex%",
    IsOverlay = false,
    Description = @"
Disparity Index

Overview

Developed by Steve Nison and described in his book entitled ""Beyond Candlesticks"", the Disparity Index compares the market price to an n-periods moving average of market prices and calculates a percentage-based oscillator. When the Disparity Index is at 0, the current market price is the same as the n-periods moving average value. When the Disparity Index is below 0, the current market price is below the n-periods moving average by that percentage amount. When the Display Index is above 0, the current market price is above the n-periods moving average by that percentage amount. 

Calculation

The Disparity Index is calculated by subtracting an n-periods moving average of market prices from the current market price, dividing that value by the n-periods moving average, and then multiplying the result by 100.

Interpretation

The Disparity Index is a very versatile indicator and can be used with several different techniques to generate trading signals.

Disparity Index / Zero Level Crossover: A buy signal occurs when the Disparity Index crosses above zero and a sell signal occurs when the Disparity Index crosses below zero.

Divergence: Looking for divergences between the Disparity Index and price can prove to be very effective in identifying potential reversal and/or trend continuation points in price movement. There are several types of divergences: 

Classic Divergence (aka: Regular Divergence)
* Bullish Divergence = Lower lows in price and higher lows in the MACD
* Bearish Divergence = Higher highs in price and lower highs in the MACD

Hidden Divergence (aka: Reverse, Continuation, Trend Divergence)
* Bullish Divergence = Lower lows in MACD and higher lows in price
* Bearish Divergence = Higher highs in MACD and lower highs in price

Overbought/Oversold Conditions: The Disparity Index can be used to identify potential overbought and oversold conditions in price movements. An Overbought condition is generally described as the Disparity Index being greater than or equal to its upper bound level while an oversold condition is generally described as the Disparity Index being less than or equal to its lower bound level. The Disparity Index’s upper and lower bounds values must be carefully determined after studying how the index reacts to the instrument’s price movements that it is being used to evaluate. Trades can be generated when the Disparity Index crosses these levels. A buy signal occurs when the Disparity Index declines below its lower bound and then rises above that level. A sell signal occurs when the Disparity Index rises above its upper bound and then declines below that level.

Nison also recommends combining the Disparity Index with candlesticks patterns such as harami cross patterns, koma’s (a.k.a. spinning tops or small real body candles) and doji’s.
")]
    [LevelLine(0.0, Style = LineStyle.Dot, Color = OutputColor.Black)]
    public class DisparityIndexIndicator : Indicator
    {
        // Holds the series chosen by PriceType. It is both the input to the moving average and the
        // value compared against it, so both sides of the formula read the same price.
        IDataSeries _price;

        // Averaging window in bars, limited by the attribute to 1 through 9999.
        [Parameter("Period", ParameterType.Integer, DefaultValue = 13, MinValue = 1, MaxValue = 9999)]
        public int Period { get; set; }

        [Parameter("Price Type", DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType{ get; set; }

        [Parameter("MA Type", DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType MAType { get; set; }

        [Output("Index", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Teal)]
        public IIndicatorDataSeries DisparityIndex { get; set; }

        protected override void OnInitialize()
        {
            // Created once here because OnCalculate indexes into _price on every bar and has no
            // fallback if it is missing.
            _price = this.CreateSeries(this.PriceType);
        }

        protected override void OnCalculate(int index)
        {
            // Recomputed on every call for this index from _price, Period and MAType; nothing is
            // cached here between bars.
            var movingAverage = this.Indicators.Mov(index, _price, this.Period, this.MAType);

            // Positive when price is above the average and negative below it. For example, a price
            // of 110 against an average of 100 gives (110 - 100) / 100 * 100 = 10, and a price of
            // 95 against 100 gives -5.
            DisparityIndex[index] = (_price[index] - movingAverage) / movingAverage * 100;
        }
    }
}
