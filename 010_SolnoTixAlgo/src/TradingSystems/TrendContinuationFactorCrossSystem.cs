/*
 * Trades crossings between the Plus and Minus lines of a Trend Continuation Factor indicator,
 * which OnInitialize builds from the chosen price series and period. The two public output
 * properties read straight from that indicator, so OnInitialize must run before either of them is
 * used. Each OnCalculate call writes this bar's long and short cross signals and the two trend
 * states, then hands over to the inherited trigger step.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;
namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("Trend Continuation Factor Cross System",
        "{0B045096-24D8-4520-B52C-CEB095E6D69A}",
        Format = "Trend Continuation Factor Cross System\r\nPlus TCF (%Prc%,%periods%) = %PlusTCF%\r\nMinus TCF (%Prc%,%periods%) = %MinusTCF%",
        IsOverlay = false,
        Description = @"
Overview

This trading system uses the Trend Continuation Factor indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Plus TCF crosses above Minus TCF

Long Exit = Plus TCF crosses below Minus TCF

Short Entry = Plus TCF crosses below Minus TCF

Short Exit = Plus TCF crosses above Minus TCF

")]
    public class TrendContinuationFactorCrossSystem : ExtendedTradingSystem
    {
        /// <summary>
        /// Assigned only in OnInitialize. Until then PlusTCF and MinusTCF have nothing to read.
        /// </summary>
        private TrendContinuationFactorIndicator _indicator;

        [Parameter("TCF Price", ParameterType.Enumeration,
            DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Prc { get; set; }

        [Parameter("TCF Periods", ParameterType.Integer, DefaultValue = 35,
            MinValue = 1, MaxValue = 9999)]
        public int periods { get; set; }

        [Output("Plus TCF", Color = OutputColor.Blue,
            Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries PlusTCF
        {
            get { return _indicator.PlusTCF; }
        }

        [Output("MinusTCF", Color = OutputColor.Red, Style = LineStyle.Solid,
            Thickness = 1)]
        public IIndicatorDataSeries MinusTCF
        {
            get { return _indicator.MinusTCF; }
        }


        [Trigger("TCF Long Trend")]
        [Trend(Symbol.ArrowUp, OutputColor.Blue)]
        public ITriggerDataSeries TcfLongTrend { get; set; }

        [Trigger("TCF Short Trend")]
        [Trend(Symbol.ArrowDown, OutputColor.Red)]
        public ITriggerDataSeries TcfShortTrend { get; set; }


        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Prc and periods are copied into the indicator once, when it is created, so later
            // changes to them do not reach it.
            _indicator = CreateIndicator<TrendContinuationFactorIndicator>
                (i =>
                {
                    i.Price = Prc;
                    i.Period = periods;
                });
        }

        protected override void OnCalculate(int index)
        {
            // Crosses

            LongSignal[index] = All.Cross(PlusTCF, MinusTCF, index);
            // The same Cross call with its arguments swapped tests the opposite crossing, which
            // the Description gives as the short entry.
            ShortSignal[index] = All.Cross(MinusTCF, PlusTCF, index);

            // Trends
            TcfLongTrend[index] = PlusTCF[index] > MinusTCF[index];
            // When the two lines are equal, neither trend flag is set; for example, Plus 20 and
            // Minus 20 gives false for both.
            TcfShortTrend[index] = PlusTCF[index] < MinusTCF[index];

            // Called last, after both signal series and both trend flags hold this bar's values.
            SetBuySellTriggers(index);
        }
    }
}
