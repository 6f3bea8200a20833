/*
 * Compares the plus and minus lines of a Trend Continuation Factor indicator on each bar.
 * OnInitialize builds the indicator from a price choice and a period count. OnCalculate turns
 * crossings of the two lines into long and short signals and their ordering into long and short
 * trend flags, then calls SetBuySellTriggers.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Core;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Data.Indicators;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystemAttribute(
        "Trend Continuation Factor Cross System",
        "{0B045096-24D8-4520-B52C-CEB095E6D69A}",
        IsOverlay = false,
        Format = "Trend Continuation Factor Cross System\n" +
            "Plus TCF (%Prc%,%periods%) = %PlusTCF%\n" +
            "Minus TCF (%Prc%,%periods%) = %MinusTCF%",
        Description = "\n" +
            "Overview\n\nThis trading system uses the Trend Continuation Factor indicator to generate signals for potential trading opportunities.\n\nThe signals are generated using the following logic:\n\nLong Entry = Plus TCF crosses above Minus TCF\n\nLong Exit = Plus TCF crosses below Minus TCF\n\nShort Entry = Plus TCF crosses below Minus TCF\n\nShort Exit = Plus TCF crosses above Minus TCF\n\n"
    )]
    public class TrendContinuationFactorCrossSystem : ExtendedTradingSystem
    {
        /// <summary>
        /// Set in OnInitialize. PlusTCF and MinusTCF read through it, so they fail with a null
        /// reference if accessed earlier.
        /// </summary>
        private TrendContinuationFactorIndicator _indicator;
        
        #region Properties
        #region Parameters

        [Parameter("TCF Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Prc { get; set; }

        /// <summary>
        /// Limited to 1..9999 by the attribute and passed unchanged as the indicator's Period.
        /// </summary>
        [Parameter("TCF Periods", ParameterType.Integer,
            DefaultValue = 35,
            MinValue = 1,
            MaxValue = 9999
        )]
        public int periods { get; set; }

        #endregion Parameters

        #region Outputs

        [Output("Plus TCF", Color = OutputColor.Blue, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries PlusTCF { get { return _indicator.PlusTCF; } }
        [Output("MinusTCF", Color = OutputColor.Red, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries MinusTCF { get { return _indicator.MinusTCF; } }

        [Trigger("TCF Long Trend")]
        public ITriggerDataSeries TcfLongTrend { get; set; }

        [Trigger("TCF Short Trend")]
        public ITriggerDataSeries TcfShortTrend { get; set; }

        #endregion Outputs
        #endregion Properties

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = CreateIndicator<TrendContinuationFactorIndicator>(i =>
            {
                i.Price = Prc;
                i.Period = periods;
            });
        }

        protected override void OnCalculate(int index)
        {
            // The short test below swaps the arguments, which gives the opposite crossing.
            LongSignal[index] = All.Cross(PlusTCF, MinusTCF, index);

            ShortSignal[index] = All.Cross(MinusTCF, PlusTCF, index); 

            // The comparisons are strict. Plus at 30 against minus at 12 sets only the long trend,
            // and equal lines set neither flag.
            TcfLongTrend[index] = (PlusTCF[index] > MinusTCF[index]);

            TcfShortTrend[index] = (PlusTCF[index] < MinusTCF[index]);

            // Called after both signals and both trend flags hold this bar's values.
            SetBuySellTriggers(index);
        }
    }
}
