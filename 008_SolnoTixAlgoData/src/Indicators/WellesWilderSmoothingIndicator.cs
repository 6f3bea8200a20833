/*
 * Applies Wilder's smoothing to one chosen price series at five separate periods, giving five
 * output lines that are not overlaid on the price chart. OnInitialize builds the price series once
 * from the Price parameter. Each later OnCalculate call passes that series to
 * Indicators.WellesWilders five times, pairing each output with its matching period. The five
 * calculations share only the input series, so changing one period changes only its own line.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Data.Indicators
{
    [IndicatorAttribute("Welles Wilder's Smoothing Average Indicator", "{CC1A7FB1-43D1-49F9-870A-8141CD76D263}",
        IsOverlay = false,
        Format = "WWS1=%WWS1%, WWS2=%WWS2%, WWS3=%WWS3%, WWS4=%WWS4%, WWS5=%WWS5%",
        Description = @"
Welles Wilder's Smoothing Average Indicator

Overview

The Welles Wilder's Smoothing Average (WWS) was developed by J. Welles Wilder, Jr. and is part of the Wilder's RSI indicator implementation. This indicator smoothes price movements to help you identify and spot bullish and bearish trends.")]
    public class WellesWilderSmoothingIndicator : Indicator
    {
        /// <summary>
        /// Holds the price series shared by all five smoothing calls. It stays null until
        /// OnInitialize runs, so OnCalculate depends on that call order.
        /// </summary>
        private IDataSeries _series;

        [ParameterAttribute("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price
        {
            get;
            set;
        }

        /// <summary>
        /// Each period is limited to 1 through 9999 by its attribute. The defaults are 14, 16, 20,
        /// 7 and 10, paired in that order with WWS1 to WWS5.
        /// </summary>
        [ParameterAttribute("Period1", DefaultValue = 14, MinValue = 1, MaxValue = 9999)]
        public int Period1
        {
            get;
            set;
        }
        
        [ParameterAttribute("Period2", DefaultValue = 16, MinValue = 1, MaxValue = 9999)]
        public int Period2
        {
            get;
            set;
        }
        
        [ParameterAttribute("Period3", DefaultValue = 20, MinValue = 1, MaxValue = 9999)]
        public int Period3
        {
            get;
            set;
        }

        [ParameterAttribute("Period4", DefaultValue = 7, MinValue = 1, MaxValue = 9999)]
        public int Period4
        {
            get;
            set;
        }

        [ParameterAttribute("Period5", DefaultValue = 10, MinValue = 1, MaxValue = 9999)]
        public int Period5
        {
            get;
            set;
        }

        /// <summary>
        /// The class's Format string inserts these five output names through %WWS1% to %WWS5%, so
        /// renaming an output also means editing that string.
        /// </summary>
        [OutputAttribute("WWS1", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.White)]
        public IIndicatorDataSeries WWS1
        {
            get;
            set;
        }

        [OutputAttribute("WWS2", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.White)]
        public IIndicatorDataSeries WWS2
        {
            get;
            set;
        }

        [OutputAttribute("WWS3", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.White)]
        public IIndicatorDataSeries WWS3
        {
            get;
            set;
        }

        [OutputAttribute("WWS4", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.White)]
        public IIndicatorDataSeries WWS4
        {
            get;
            set;
        }

        [OutputAttribute("WWS5", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.White)]
        public IIndicatorDataSeries WWS5
        {
            get;
            set;
        }

        protected override void OnInitialize()
        {
            _series = CreateSeries(Price);
        }

        /// <summary>
        /// Every call gets the same index and the same input series; each writes to its own output
        /// with its own period, and none reads another's result.
        /// </summary>
        protected override void OnCalculate(int index)
        {
            Indicators.WellesWilders(index, _series, WWS1, Period1);
            Indicators.WellesWilders(index, _series, WWS2, Period2);
            Indicators.WellesWilders(index, _series, WWS3, Period3);
            Indicators.WellesWilders(index, _series, WWS4, Period4);
            Indicators.WellesWilders(index, _series, WWS5, Period5);
        }
    }
}
