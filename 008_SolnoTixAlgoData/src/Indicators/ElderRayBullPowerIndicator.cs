/*
 * Plots the distance between a chosen price, the high by default, and a moving average of a second
 * chosen price, the close by default. OnInitialize builds both series from the HDAType and MaPrice
 * parameters. OnCalculate subtracts All.Mov, computed over MaPeriods with MAType, from the chosen
 * price at the same index. Positive values mean the price stands above the average, and the zero
 * level line separates the two sides.
 */
using SolnoTix.Algo;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Utilities;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using System;

namespace SolnoTix.Algo.Data.Indicators
{
    // The Format placeholders use the property names HDAType, MaPrice, MaPeriods, MAType and
    // BullPower, so a rename of any of those properties needs a matching edit here.
    [Indicator("Elder-Ray Bull Power", "{08FA7A16-626D-448A-8832-3869EEE721DE}", Format = "Elder-Ray Bull Power (%HDAType%,%MaPrice%,%MaPeriods%,%MaType%) = %BullPower%", IsOverlay = false, Description = @"
Elder-Ray Bull Power

Overview

Developed by Dr. Alexander Elder in 1989 and described in his book “Trading for a Living”, the Elder-Ray indicator consists of three components: Bear Power, Bull Power, and a 13-periods exponential moving average.

Bull Power is calculated by subtracting a 13-periods exponential moving average from the High price. 

Bear Power is calculated by subtracting a 13-periods exponential moving average from the Low price of the bar.

The High price of any bar represents the maximum power of the bulls and the Low price of any bar represents the maximum power of the bears. Elder refers to the exponential moving average as the average consensus of price value. Therefore, Bull Power represents the ability of the bulls to raise prices above the average consensus of value and Bear Power represents the ability of the bears to push prices below the average consensus of value.

Interpretation

According the Elder, Bull Power should normally remain positive and Bear Power should normally remain negative. However, if Bull Power turns negative it means that the bears have gained control of the market and if Bear Power turns positive it means that the bulls have gained control. You should not buy when Bear Power is positive and you should not sell when Bull Power is negative.

Elder suggests using the exponential moving average’s slope to determine the market trend direction. He describes the best buy signals as being when bullish divergence occurs between Bear Power and price (i.e. lower lows in price and higher lows in Bear Power) and the best sell signals as being when bearish divergence occurs between Bull Power and price (i.e. higher highs in price and lower highs in Bull Power).

Elder described four basic conditions for buying and selling using only the Elder-Ray method, but also recommended combining it with the Triple Screen method.

Buying Conditions:

(Essential)

1. Prices are trending upwards according to the 13-periods exponential moving average

2. Bear Power is negative, but rising

(Optional)

3. The latest Bull Power peak is higher than its previous peak

4. Bear Power is rising from a bullish divergence

Selling Conditions:

(Essential)

1. Prices are trending downwards according to the 13-periods exponential moving average

2. Bull Power is positive, but declining

(Optional)

3. The latest Bear Power trough is lower than its previous trough

4. Bull Power is declining from a bearish divergence

Elder mentions that if you want to increase your position, you should:

* Increase your long position whenever Bear Power declines below zero and then rises back into positive territory.
* Increase your short position whenever Bull Power rises above zero and then falls back into negative territory.

Elder’s Triple Screen method suggests identifying the price trend on a higher chart interval (like Weekly charts) and applying the Elder-Ray on a lower chart interval (like Daily charts). Signals are taken according to the Elder-Ray, but only in the direction of the price trend in the higher chart interval. A Trailing Buy Stop and Trailing Sell Stop technique can then be used to pinpoint entry points. For example, if the weekly trend is up and the daily oscillator is declining Elder suggests placing a buy stop order 1 point above the previous bar's High. If the market reverses you will be stopped in long. However, if the market continues to decline, you must adjust your buy stop order so that it is always 1 point above the previous bar's High. The buy stop order remains active until it is either triggered or the weekly trend reverses (at which time you would cancel your order). If the weekly trend is down and the daily oscillator is rising Elder suggests placing a sell stop order 1 point below the previous bar's Low. If the market reverses you will be stopped in short. However, if the market continues to rise, you must adjust your sell stop order so that it is always 1 point below the previous bar's Low. The sell stop order remains active until it is either triggered or the weekly trend reverses (at which time you would cancel your order).
")]
    [LevelLine(0, Color = OutputColor.Black, Style = LineStyle.Points)]
    public class ElderRayBullPowerIndicator : Indicator
    {
        // _maPrice feeds the average and _hda is the price the average is subtracted from. Both
        // are assigned in OnInitialize before OnCalculate reads them.
        private IDataSeries _maPrice;
        private IDataSeries _hda;

        // HDAType selects the series stored in _hda; any DataSeriesType is accepted, not only the
        // high that the label names.
        [Parameter("High Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.High)]
        public DataSeriesType HDAType { get; set; }

        // Window length handed straight to All.Mov; MinValue 1 declares a window of at least one
        // bar.
        [Parameter("MA Periods", ParameterType.Integer, DefaultValue = 13, MinValue = 1, MaxValue = 9999)]
        public int MaPeriods { get; set; }

        [Parameter("MA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType MaPrice { get; set; }

        // Spelled MAType here, unlike MaType in the bear power class. It is passed directly to
        // All.Mov to choose the averaging method.
        [Parameter("MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType MAType { get; set; }

        // Single output series, written at each index by OnCalculate.
        [Output("(Bull Pwr)", Color = OutputColor.Green, Style = LineStyle.Dash, Thickness = 2)]
        public IIndicatorDataSeries BullPower { get; set; }

        // MaPrice and HDAType are each read only once, here, to fix which series the two fields
        // hold.
        protected override void OnInitialize()
        {
            _maPrice = CreateSeries(MaPrice);
            _hda = CreateSeries(HDAType);
        }

        // A high of 105 with an average of 100 gives 105 - 100 = 5, while a high of 99 against the
        // same average gives -1, below the zero line.
        protected override void OnCalculate(int index)
        {
            // The average comes from All.Mov at this index over _maPrice and is not stored in a
            // series.
            BullPower[index] = _hda[index] - All.Mov(index, _maPrice, MaPeriods, MAType);
        }
    }
}
