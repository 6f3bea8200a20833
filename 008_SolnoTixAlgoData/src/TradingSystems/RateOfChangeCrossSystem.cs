/*
 * Plots the ROC indicator against a constant zero line and signals when ROC crosses that line.
 * OnInitialize builds the indicator from the three parameters and creates the zero series.
 * OnCalculate fills the signals and trend triggers for one index and then calls
 * SetBuySellTriggers.
 */
namespace SolnoTix.Algo.Data.TradingSystems
{
    using SolnoTix.Algo.Attributes;
    using SolnoTix.Algo.Data.Indicators;
    using SolnoTix.Algo.Enums;
    using SolnoTix.Algo.Interfaces;
    using IxneDor.Algo;
    using IxneDor.Algo.Interfaces;


    [TradingSystem("Rate of Change (ROC) Cross System", "{3896402C-56D7-4512-8929-6EE88760A5F3}",
                   Format = "Rate of Change (ROC) Cross System\nROC (%Pr%,%tPr%,%CalcMethod%) = %ROC%",
                   IsOverlay = false,
                   Description = @"
Overview

This trading system uses the Rate of Change (ROC) to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = ROC crosses above zero

Long Exit = ROC crosses below zero

Short Entry = ROC crosses below zero

Short Exit = ROC crosses above zero

")]
    public class RateOfChangeCrossSystem : ExtendedTradingSystem
    {
        /// <summary>
        /// Set in OnInitialize; the Roc output reads through it.
        /// </summary>
        private RateOfChangeIndicator _indicator;

        #region indicator properties

        [Parameter("ROC Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Pr { get; set; }

        [Parameter("ROC Periods", ParameterType.Integer, DefaultValue = 12)]
        public int TPr { get; set; }

        [Parameter("ROC Calculation Method", ParameterType.Enumeration, DefaultValue = RocMode.Percent)]
        public RocMode CalcMethod { get; set; }

        [Output("ROC", Style = LineStyle.Solid, Color = OutputColor.Purple, Thickness = 1)]
        public IIndicatorDataSeries Roc => _indicator.Roc;

        [Output("ROC Mid Level", Style = LineStyle.Points, Color = OutputColor.Black, Thickness = 1)]
        public IDataSeries RocMidLevel { get; private set; }

        #endregion indicator properties

        #region triggers

        [Trigger("ROC Long Trend")]
        public ITriggerDataSeries RocLongTrend { get; set; }

        [Trigger("ROC Short Trend")]
        public ITriggerDataSeries RocShortTrend { get; set; }

        #endregion triggers

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = this.CreateIndicator<RateOfChangeIndicator>(i =>
            {
                i.CalcMethod = CalcMethod;
                i.Pr = Pr;
                i.TPr = TPr;
            });

            // The zero line serves both as a plotted level and as the crossing target in
            // OnCalculate.
            RocMidLevel = this.CreateConstantSeries(0);
        }

        protected override void OnCalculate(int index)
        {
            // The same pair of series is tested for both signals, with the arguments swapped to
            // turn the upward cross into the downward one.
            LongSignal[index] = All.Cross(Roc, RocMidLevel, index);
            ShortSignal[index] = All.Cross(RocMidLevel, Roc, index);

            // The trend triggers are level tests, not crosses: each stays true on every bar on its
            // side of zero, and both are false when ROC equals 0 exactly.
            RocLongTrend[index] = Roc[index] > RocMidLevel[index];
            RocShortTrend[index] = Roc[index] < RocMidLevel[index];

            // Called last, so it sees this index's signals already written.
            SetBuySellTriggers(index);
        }
    }
}
