/*
 * Measures the distance between a short and a long simple moving average of price as a percentage
 * of the long one, with a reference line at 3. OnInitialize binds the price series. OnCalculate
 * computes both averages for each index and stores the absolute, scaled gap in RAVI.
 */
using System;
using System.ComponentModel;

using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Core;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("Chande's Range Action Verification Index", "{FA617657-0440-42B7-B896-263D1D3A3D4F}"
        , Format = @"Chande's RAVI (%PriceType%,%ShortPeriod%,%LongPeriod%) = %RAVI%"
        , IsOverlay = false
        , Description = @"Range Action Verification Index

Overview

Developed by Tushar Chande, The Range Action Verification Index (RAVI) indicator is used to help identify whether the market is trending (similar to the ADX). If the RAVI is over 3% the market is said to be trending.")]
    [LevelLine(3, Style = LineStyle.Dot, Color = OutputColor.Red)]
    public class ChandesRangeActionVerificationIndexIndicator : Indicator
    {
        [Parameter("Price Type", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType
        {
            get;
            set;
        }

        /// <summary>
        /// Window of the fast simple average.
        /// </summary>
        [Parameter("Short Period", ParameterType.Integer, DefaultValue = 7, MinValue = 1, MaxValue = 100)]
        public int ShortPeriod
        {
            get;
            set;
        }

        /// <summary>
        /// Nothing requires this to exceed ShortPeriod; equal periods make the two averages equal
        /// and RAVI 0.
        /// </summary>
        [Parameter("Long Period", ParameterType.Integer, DefaultValue = 65, MinValue = 1, MaxValue = 100)]
        public int LongPeriod
        {
            get;
            set;
        }

        [Output("RAVI", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Aqua)]
        public IIndicatorDataSeries RAVI { get; set; }

        IDataSeries price;

        protected override void OnInitialize ()
        {
            price = CreateSeries (PriceType);
        }

        /// <summary>
        /// The gap between the short and long averages is scaled and divided by the long average.
        /// Example: 101 against 100 gives 100 * 1 / 100 = 1.
        /// </summary>
        protected override void OnCalculate (int index)
        {
            // The long average is requested twice, once for the gap and once as the divisor.
            // Math.Abs keeps the gap non-negative whichever average is higher.
            RAVI [index] = All.Div (Math.Abs (100 * (All.Mov (index, price, ShortPeriod, MovingAverageType.Simple) - All.Mov (index, price, LongPeriod, MovingAverageType.Simple))), All.Mov (index, price, LongPeriod, MovingAverageType.Simple));
        }
    }
}
