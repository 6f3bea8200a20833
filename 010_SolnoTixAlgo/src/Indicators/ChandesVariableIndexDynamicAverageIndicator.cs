/*
 * Computes an adaptive moving average whose step follows the absolute Chande momentum of price.
 * For each index, OnCalculate scales |CMO| into a factor, takes the previous result from Res as
 * the seed and calls Indicators.VIDYA, so Res carries the recursion from one index to the next.
 * Until HasEnoughData reports pds + 2 values, Res is NaN and the plotted Vidya shows the raw
 * price, or NaN when TsMode is set.
 */
using System;
using System.ComponentModel;

using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

using SolnoTix.Algo.Core;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("Chande's Variable Index Dynamic Average (VIDYA)", "{752131d9-0386-4667-906d-80c97ad543bd}"
        , Format = "Chande's VIDYA (%PriceType%, %Period%,%pds%) = %Vidya%"
        , IsOverlay = true
        , Description = @"
Chande's Variable Index Dynamic Average (VIDYA)

Overview

Developed by Tushar Chande, the Variable Index Dynamic Average (VIDYA) indicator was described in the March 1992 edition of Stock & Commodities magazine. 

Chande's VIDYA is a moving average that automatically adjusts its speed based on market volatility. The absolute value of a 9-period Chande Momentum Oscillator is used for the volatility index.
		
")]
    public class ChandesVariableIndexDynamicAverageIndicator : Indicator
    {
        [Parameter("CMO Periods", ParameterType.Integer, DefaultValue = 9, MinValue = 3, MaxValue = 9999)]
        public int Period
        {
            get;
            set;
        }

        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType
        {
            get;
            set;
        }

        [Parameter("VIDYA Periods", ParameterType.Integer, DefaultValue = 20, MinValue = 1, MaxValue = 9999)]
        public int pds
        {
            get;
            set;
        }

        [Output("VIDYA", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries Vidya { get; set; }

        public IIndicatorDataSeries UpDay { get; set; }

        public IIndicatorDataSeries DownDay { get; set; }

        /// <summary>
        /// Unlike Vidya, holds NaN during warm-up, which is what lets the seed fallback apply.
        /// </summary>
        public IIndicatorDataSeries Res { get; set; }

        IDataSeries price;

        /// <summary>
        /// Not a parameter. It switches the warm-up output to NaN and the seed fallback to the
        /// current price instead of the price at index + 1.
        /// </summary>
        internal bool TsMode
        {
            get;
            set;
        }
        protected override void OnInitialize ()
        {
            price = CreateSeries (PriceType);
        }

        protected override void OnCalculate (int index)
        {
            double p1 = price [index];
            double p2 = price [index + 1];
            // Absolute CMO scaled down by 100; a CMO of -40 gives 0.4.
            double tmp = Math.Abs (Indicators.CMO (index, price, Period)) / 100;
            bool checkford = price.HasEnoughData (index, pds + 2);
            // Res at index + 1 is NaN through warm-up, so the first computed value depends on the
            // fallback price passed here.
            double zde = All.IsNaN (Res [index + 1], TsMode ? p1 : p2);
            Res [index] = checkford ? Indicators.VIDYA (tmp, p1, zde, pds) : Double.NaN;
            Vidya [index] = checkford ? Res [index] : (TsMode ? Double.NaN : p1);
        }
    }
}
