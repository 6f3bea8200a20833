/*
 * Builds an accelerator-style oscillator: the gap between a short and a long simple average of
 * price, minus a simple average of that gap. OnCalculate stores the gap in DiffMA and the
 * oscillator in AC. It then fills two histogram outputs: ACGreen takes every value, and ACRed
 * takes only values lower than the one at index + 1. DiffMA and AC are working series that persist
 * across indexes.
 */
using System;

using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Core;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("Chaos Accelerator Oscillator", "{61B40C7D-7D8C-45E8-9FF2-634BCD45A9AC}"
        , Format = @"Chaos AC (%PriceType%,%ShortMAPer%,%LongMAPer%,%SignalMAPer%) = %ACGreen%"
        , IsOverlay = false
        , Description = @"Chaos Accelerator Oscillator

Overview

The Chaos Accelerator/Decelerator Oscillator is discussed by Bill M. Williams, PhD in his ""Trading Chaos"" book(s).

Interpretation

Bill Williams' ""Trading Chaos"" book(s) describe some basic (and advanced) concepts for trading using the Chaos Accelerator Oscillator as part of a larger, more inclusive Chaos-based trading methodology. 

For a full, detailed description of Bill Williams' Chaos trading methods, please refer to:

""Trading Chaos: Applying Expert Techniques to Maximize Your Profits"" by Bill M. Williams, PhD (1995)

""New Trading Dimensions: How to Profit from Chaos in Stocks, Bonds, and Commodities"" by Bill M. Williams, PhD (1998)

""Trading Chaos: Maximize Profits with Proven Technical Techniques"" by Bill M. Williams, PhD (2004)")]
    [LevelLine(0, Style = LineStyle.Dash, Color = OutputColor.Black)]
    public class ChaosAcceleratorOscillatorIndicator : Indicator
    {
        /// <summary>
        /// All four parameters are read-only, which keeps median price with 5, 34 and 5 periods as
        /// their defaults.
        /// </summary>
        [Parameter("Price Type", ParameterType.Enumeration, DefaultValue = DataSeriesType.MedianPrice, IsReadOnly = true)]
        public DataSeriesType PriceType
        {
            get;
            set;
        }

        [Parameter("Short MA Periods", ParameterType.Integer, DefaultValue = 5, MinValue = 1, IsReadOnly = true)]
        public int ShortMAPer
        {
            get;
            set;
        }

        [Parameter("Long MA Periods", ParameterType.Integer, DefaultValue = 34, MinValue = 1, IsReadOnly = true)]
        public int LongMAPer
        {
            get;
            set;
        }

        [Parameter("Signal MA Periods", ParameterType.Integer, DefaultValue = 5, MinValue = 1, IsReadOnly = true)]
        public int SignalMAPer
        {
            get;
            set;
        }

        [Output("(AC-Green)", Style = LineStyle.Histogram, Thickness = 2, Color = OutputColor.Aqua)]
        public IIndicatorDataSeries ACGreen { get; set; }

        [Output("(AC-Red)", Style = LineStyle.Histogram, Thickness = 2, Color = OutputColor.Red)]
        public IIndicatorDataSeries ACRed { get; set; }

        /// <summary>
        /// AC stores every oscillator value so that the comparison with index + 1 can read a stored
        /// one.
        /// </summary>
        public IIndicatorDataSeries AC { get; set; }

        public IIndicatorDataSeries DiffMA { get; set; }

        IDataSeries price;

        protected override void OnInitialize ()
        {
            price = CreateSeries (PriceType);
        }

        protected override void OnCalculate (int index)
        {
            // DiffMA must be written at index before the signal average on the next line reads it.
            DiffMA[index] = Indicators.Mov (index, price, ShortMAPer, MovingAverageType.Simple) - Indicators.Mov (index, price, LongMAPer, MovingAverageType.Simple);
            // Example: a gap of 1.2 against a signal average of 1.0 gives an AC of 0.2.
            AC[index] = DiffMA[index] - Indicators.Mov (index, DiffMA, SignalMAPer, MovingAverageType.Simple);
	
            ACGreen[index] = AC [index];
            // Example: AC -0.4 against -0.2 at index + 1 goes to ACRed, while AC 0.3 against 0.1
            // leaves ACRed NaN, so only ACGreen has a bar there. On falling bars both outputs hold
            // the same value.
            ACRed [index] = If (AC [index].Less (AC [index + 1]), AC [index], Double.NaN);
        }
    }
}
