/*
 * Splits each bar's one-bar change in the chosen price into up and down parts and builds two trend
 * measures from them. Pc holds the rise and Nc the size of the fall. Pcf and Ncf add up runs of
 * consecutive rises or falls and reset to zero on a bar without that move. PlusTCF is the
 * Period-bar sum of Pc minus the sum of Ncf, and MinusTCF is the mirror.
 */
using SolnoTix.Algo.Attributes;
using System.ComponentModel.Design;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("Trend Continuation Factor", "{5BEDCAEB-F927-430C-B843-D83DB9218070}", IsOverlay = false, Format = "Trend Continuation Factor (%Price%,%Period%)\n" +
"PlusTCF = %PlusTCF%, MinusTCF = %MinusTCF%", Description = @"
Trend Continuation Factor

Overview

The Trend Continuation Factor (TCF) was introduced by M. H. Pee. in the article ""Trend Continuation Factor"".

It was designed to help identify the market trend and direction. Positive values of either the PlusTCF or MinusTCF lines indicate a strong prevailing trend. Positive values of PlusTCF indicate a strong Uptrend, while positive values of MinusTCF indicate a strong Downtrend. 

Both PlusTCF and MinusTCF cannot be positive at the same time since an uptrend and a downtrend cannot occur simultaneously.  However, PlusTCF and MinusTCF can both be negative; this signifies market consolidation (the absence of a prevailing trend).

Interpretation

Typical trading strategies include entering Buy positions when PlusTCF is positive and entering Sell positions when MinusTCF is positive.

An alternative trading strategy may include entering trades based on the crossings of PlusTCF and MinusTCF.

")]
    public class TrendContinuationFactorIndicator : Indicator
    {
        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        [Parameter("Periods", ParameterType.Integer, DefaultValue = 35, MinValue = 1, MaxValue = 100)]
        public int Period { get; set; }

        [Output("PlusTCF", Color = OutputColor.Blue, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries PlusTCF { get; set; }

        [Output("MinusTCF", Color = OutputColor.Red, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries MinusTCF { get; set; }

        /// <summary>
        /// These are unplotted series. Pcf and Ncf read their own value at index + 1, so bars must
        /// be computed in sequence.
        /// </summary>
        public IIndicatorDataSeries Pc { get; set; }

        public IIndicatorDataSeries Nc { get; set; }

        public IIndicatorDataSeries Pcf { get; set; }

        public IIndicatorDataSeries Ncf { get; set; }

        private IDataSeries _barSeries;

        protected override void OnInitialize()
        {
            _barSeries = this.CreateSeries(Price);
        }

        protected override void OnCalculate(int index)
        {
            // A rate of change over 1 bar in points is the difference between this bar's price and
            // the previous one.
            double dif = this.All.Roc(index, _barSeries, 1, RocMode.Points);

            // A change of exactly zero leaves both Pc and Nc at 0. Nc stores the fall as a
            // positive number.
            Pc[index] = LogicalExtension.ToBool(LogicalExtension.Greater(dif, 0)) ? dif : 0;
            Nc[index] = LogicalExtension.ToBool(LogicalExtension.Less(dif, 0)) ? this.All.Neg(dif) : 0;
            // Example: changes of +2, +3 and −1 give Pcf values of 2, 5, 0 and Ncf values of 0, 0,
            // 1.
            Pcf[index] = LogicalExtension.ToBool(LogicalExtension.Equal(Pc[index], 0)) ? 0 : Pcf[index + 1] + Pc[index];
            Ncf[index] = LogicalExtension.ToBool(LogicalExtension.Equal(Nc[index], 0)) ? 0 : Ncf[index + 1] + Nc[index];

            // PlusTCF is the sum of rises over the window minus the sum of down-run totals. It is
            // positive only when the rises outweigh the accumulated down runs.
            PlusTCF[index] = All.Sum(Pc, index, Period, isAccResult: true) -
                                  All.Sum(Ncf, index, Period, isAccResult: true);

            // MinusTCF is the mirror: the sum of falls minus the sum of up-run totals.
            MinusTCF[index] = All.Sum(Nc, index, Period, isAccResult: true) -
                                  All.Sum(Pcf, index, Period, isAccResult: true);

        }
    }
}
