/*
 * Plots Chande's momentum oscillator for a chosen price series. OnInitialize binds the price
 * series once, and OnCalculate hands each index to Indicators.CMO with the configured period,
 * storing the result unchanged.
 */
using System;

using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Core;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Indicators
{
    // This attribute and the two after the description draw reference lines at +50, -50 and 0.
    [LevelLine(50, Style = LineStyle.Dot, Color = OutputColor.Red)]
    [Indicator("Chande's Momentum Oscillator", "{5BDFB06D-CB6C-4AC6-84CD-14B157D00D0B}"
        , Format = "Chande's Momentum Osc. (%PriceType%,%Period%) = %CMO%"
        , IsOverlay = false
        , Description = @"Chande's Momentum Oscillator

Overview

The Chande Momentum Oscillator (CMO) was developed by Tushar Chande and explained in the book 'The New Technical Trader' by Tushar Chande and Stanley Kroll. The CMO was designed to calculate what Chande refers to as “pure momentum”. The CMO is similar to, yet unique from, other momentum-oriented indicators such as the RSI, Stochastic, and Rate-of-Change.

The CMO uses data for both up days and down days in the numerator, thereby directly measuring momentum. The calculations are performed on unsmoothed data. This allows for short-term extreme movements to be less hidden. However, smoothing can be applied to the CMO if desired. The scale is bound between +100 and -100 thus allowing the user to clearly see changes in net momentum using the 0 level as a balance point.

Interpretation

The Chande Momentum Oscillator can be used to measure several conditions:

Identifying Overbought/oversold Conditions: Looking for extreme overbought or oversold conditions is the primary method of interpreting the CMO. As a general rule, Mr. Chande quantifies an overbought level at +50 and the oversold level at -50. At +50, up-day momentum is three times the down-day momentum; At -50, down-day momentum is three times the up-day momentum. These levels essentially correspond to the common 70/30 levels used with the RSI indicator.

Using a CMO Trigger Line: Trade entry and exit rules can be created by plotting a moving average of the CMO as a 'trigger' line. For example, using the default 20-period CMO, a 9-period moving average may serve as a good trigger line. Buy when the CMO crosses above the 9-period trigger line; sell when it crosses below it.

Trendiness:  The CMO can also be used to measure the degree of trendiness an instrument exhibits. Higher CMO values correspond to betting trendiness while lower values of CMO indicate a possible trading range.

Divergence:  Although not specifically mentioned in Chande's book, looking for divergence between the CMO and the instrument's price may also be a viable strategy as it often is with other similar momentum-oriented indicators.")]
    [LevelLine(-50, Style = LineStyle.Dot, Color = OutputColor.Red)]
    [LevelLine(0, Style = LineStyle.Dot, Color = OutputColor.Black)]
    public class ChandesMomentumOscillatorIndicator : Indicator
    {
        // Selects which price series is bound in OnInitialize.
        [Parameter("Price Type", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType
        {
            get;
            set;
        }

        // Window passed to Indicators.CMO; the attribute limits it to 1 through 100.
        [Parameter("Period", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 100)]
        public int Period
        {
            get;
            set;
        }

        // The indicator's only series; every computed value lands here.
        [Output("CMO", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries CMO { get; set; }

        // Bound once in OnInitialize and read on every OnCalculate call, so it must be set before
        // the first calculation.
        IDataSeries price;

        protected override void OnInitialize ()
        {
            // The series type is read only here, so a PriceType change takes effect only when
            // OnInitialize runs again.
            price = CreateSeries (PriceType);
        }

        protected override void OnCalculate (int index)
        {
            // No state is kept between indexes here; any look-back happens inside Indicators.CMO.
            CMO[index] = Indicators.CMO (index, price, Period);
        }
    }
}
