/*
 * Scores trend direction by comparing the current value with older values of the same series. For
 * each index, OnCalculate adds 1 for each of the ten values at offsets 11 through 20 that the
 * current value equals or exceeds, and subtracts 1 for each of the others. The result is therefore
 * an even number from -10 to 10.
 */
using System;
using System.ComponentModel;

using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Core;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("Chande's TrendScore", "{022A6E15-3E96-4930-A34A-F9E35D75383F}"
        , Format = "Chande's TrendScore (%PriceType%) = %TrendScore%"
        , IsOverlay = false
        , Description = @"Chande's TrendScore

Overview

Chande's Trendscore indicator was described by Tushar Chande in the September 1993 edition of Stock & Commodities magazine. 

The TrendScore attempts to make a quantitative and qualitative determination of the direction and strength of a market trend by comparing the current close price to previous close prices over the last 20 periods.

Interpretation

The TrendScore indicator oscillates between +10 and -10. A +10 reading indicates a strong uptrend is underway. A -10 reading indicates a strong downtrend is underway. Readings above 0 suggest an upward trend of varying strength and readings below 0 suggest a downward trend of varying strength.")]
    [LevelLine(0, Style = LineStyle.Dot, Color = OutputColor.Black)]
    public class ChandesTrendScoreIndicator : Indicator
    {
        [Parameter("Price Type", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType
        {
            get;
            set;
        }

        [Output("TrendScore", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Aqua)]
        public IIndicatorDataSeries TrendScore { get; set; }

        /// <summary>
        /// Price series chosen by PriceType, bound once in OnInitialize.
        /// </summary>
        IDataSeries series;

        protected override void OnInitialize ()
        {
            series = CreateSeries (PriceType);
        }

        protected override void OnCalculate (int index)
        {
            double D1 = series [index];
            double value = 0.0;
            // Offsets 1 through 10 are not compared.
            for (int I = 11; I <= 20; I++)
            {
                // A tie counts +1, and a NaN older value makes the comparison false and counts -1.
                // Example: seven older values at or below the current one and three above give 7 -
                // 3 = 4.
                value += D1 >= series [index + I] ? 1 : -1;
            }
            TrendScore [index] = value;
        }
    }
}
