/*
 * Builds a rate-of-change indicator from three parameters and a constant zero series. On each bar
 * it marks a long signal when ROC crosses above zero, a short signal when ROC crosses below zero,
 * and up or down trend flags from ROC's sign. It then hands the result to SetBuySellTriggers.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("Rate of Change (ROC) Cross System", "{3896402C-56D7-4512-8929-6EE88760A5F3}", IsOverlay = false,
        Description = @"
Overview

This trading system uses the Rate of Change (ROC) to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = ROC crosses above zero

Long Exit = ROC crosses below zero

Short Entry = ROC crosses below zero

Short Exit = ROC crosses above zero

",
        Format = @"Rate of Change (ROC) Cross System
ROC (%Pr%,%tPr%,%CalcMethod%) = %ROC%")]
    public class RateOfChangeCrossSystem : ExtendedTradingSystem
    {
        #region Parameters

        [Parameter("ROC Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Pr { get; set; }

        [Parameter("ROC Periods", ParameterType.Integer, DefaultValue = 12)]
        public int TPr { get; set; }

        [Parameter("ROC Calculation Method", ParameterType.Enumeration, DefaultValue = SolnoTix.Algo.Interfaces.RocMode.Points)]
        public SolnoTix.Algo.Interfaces.RocMode CalcMethod { get; set; }
        #endregion

        #region Outputs

        [Output("ROC", Color = OutputColor.Violet, Thickness = 1, Style = LineStyle.Solid)]
        public IIndicatorDataSeries Roc
        {
            // Reads from _indicator, so it works only after OnInitialize has created it.
            get { return _indicator.Roc; }
        }

        [Output("ROC Mid Level", Color = OutputColor.Black, Thickness = 1, Style = LineStyle.Dash)]
        public IDataSeries RocMidLevel { get; private set; }

        #endregion

        #region Trends

        [Trigger("ROC Long Trend")]
        [Trend(Symbol.ArrowUp, OutputColor.Blue)]
        public ITriggerDataSeries RocLongTrend { get; set; }

        [Trigger("ROC Short Trend")]
        [Trend(Symbol.ArrowDown, OutputColor.Red)]
        public ITriggerDataSeries RocShortTrend { get; set; }

        #endregion

        private RateOfChangeIndicator _indicator;

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = CreateIndicator<RateOfChangeIndicator>(i =>
            {
                i.CalcMethod = CalcMethod;
                i.Pr = Pr;
                i.TPr = TPr;
            });

            // The zero line is both a plotted output and the second series in every cross and
            // comparison below.
            RocMidLevel = CreateConstantSeries(0);
        }

        protected override void OnCalculate(int index)
        {
            LongSignal[index] = All.Cross(Roc, RocMidLevel, index);
            // Swapping the arguments of Cross turns the up-cross into the down-cross.
            ShortSignal[index] = All.Cross(RocMidLevel, Roc, index);
            // The comparisons are strict, so a bar where ROC equals zero exactly sets neither
            // trend flag.
            RocLongTrend[index] = Roc[index] > RocMidLevel[index];
            RocShortTrend[index] = Roc[index] < RocMidLevel[index];
            // Comes after both signal writes, so anything in it that reads this bar's signals
            // finds them set.
            SetBuySellTriggers(index);
        }
    }
}
