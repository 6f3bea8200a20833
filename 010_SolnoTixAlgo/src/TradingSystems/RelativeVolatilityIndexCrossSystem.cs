/*
 * Derives long and short setups from the RVI crossing two user-set levels, and passes them on as
 * signals, either unchanged or filtered through SignalRemove depending on SDS. OnInitialize builds
 * the RVI child indicator and every constant level series. For each index, OnCalculate computes
 * the setups, picks the signals and then hands off to the inherited SetBuySellTriggers.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("Relative Volatility Index (RVI) Cross System", "{0CF4C31E-CC43-4FFE-B15D-0BE12ADEF084}",
        Format = "Relative Volatility Index (RVI) Cross System\r\nRVI (%pr%,%stdevper%,%tpr%) = %RVIndex%, RVI LL = %RVILL%, RVI SL = %RVISL%",
        IsOverlay = false,
        Description = "\r\nOverview\r\n\r\nThis trading system uses the Relative Volatility Index (RVI) indicator to generate signals for potential trading opportunities.\r\n\r\nThe signals are generated using the following logic:\r\n\r\nLong Signal = RVI crosses above its Long Entry Level\r\n\r\nShort Signal = RVI crosses below its Short Entry Level\r\n\r\nYou can choose to have the trading system generate all of its potential trading signals or to only generate signals like an \"always in the market\" system.\r\n\r\nNote: This system`s Auto-Trade mode will always attempt to request orders based on the \"always in the market\" method of generating signals to help ensure that only one position is open at any given time even if the option to \"Alert for ALL Signals\" is in use.\r\n\r\n")]
    public class RelativeVolatilityIndexCrossSystem : ExtendedTradingSystem
    {
        #region INPUT PARAMETERS

        [Parameter("RVI Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType pr { get; set; }

        [Parameter("RVI Std. Deviation Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1, MaxValue = 9999)]
        public int stdevper { get; set; }

        [Parameter("RVI Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 9999)]
        public int tpr { get; set; }

        /// <summary>
        /// The declared ranges keep RVILL at 50 or above and RVISL at 50 or below, so the long
        /// level is never under the short one. At the default 50/50 the two lines coincide; with
        /// levels of, say, 60 and 40, an RVI staying between them crosses neither.
        /// </summary>
        [Parameter("RVI Long Entry Level", ParameterType.Integer, DefaultValue = 50, MinValue = 50, MaxValue = 100)]
        public int RVILL { get; set; }

        [Parameter("RVI Short Entry Level", ParameterType.Integer, DefaultValue = 50, MinValue = 0, MaxValue = 50)]
        public int RVISL { get; set; }

        [Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = AlertMethod.AlertForAllSignals)]
        public AlertMethod SDS { get; set; }

        #endregion

        #region OUTPUT SERIES

        [Output("RVI", Color = OutputColor.Violet, Thickness = 2, Style = Enums.LineStyle.Solid)]
        public IIndicatorDataSeries RVIndex
        {
            get { return _indicator.RvIndex; }
        }

        [Output("RVI Long Entry Level", Color = OutputColor.Blue, Thickness = 1, Style = Enums.LineStyle.Dash)]
        public IDataSeries RVILLevel { get; private set; }

        [Output("RVI Short Entry Level", Color = OutputColor.Blue, Thickness = 1, Style = Enums.LineStyle.Dash)]
        public IDataSeries RVISLevel { get; private set; }

        [Output("RVI OB Level", Color = OutputColor.Red, Thickness = 1, Style = Enums.LineStyle.Dash)]
        public IDataSeries RVIOBLevel { get; private set; }

        [Output("RVI Mid Level", Color = OutputColor.Grey, Thickness = 1, Style = Enums.LineStyle.Dash)]
        public IDataSeries RVIMidLevel { get; private set; }

        [Output("RVI OS Level", Color = OutputColor.Red, Thickness = 1, Style = Enums.LineStyle.Dash)]
        public IDataSeries RVIOSLevel { get; private set; }

        #endregion	

        #region SIGNALS

        /// <summary>
        /// These hold the raw cross results per index, kept as series so that SignalRemove can be
        /// handed either side's full history.
        /// </summary>
        public ITriggerDataSeries LongSetup { get; set; }

        public ITriggerDataSeries ShortSetup { get; set; }

        #endregion

        private RelativeVolatilityIndexIndicator _indicator;

        protected override void OnInitialize()
        {
            base.OnInitialize();

            this._indicator = CreateIndicator<RelativeVolatilityIndexIndicator>(p =>
                {
                    p.Price = this.pr;
                    p.Tpr = this.tpr;
                    p.StDevPer = this.stdevper;
                });

            // The OB, OS and mid lines are fixed at 60, 30 and 40 and are only drawn; OnCalculate
            // reads just the two entry-level series.
            RVIOBLevel = CreateConstantSeries(60);
            RVIOSLevel = CreateConstantSeries(30);
            RVIMidLevel = CreateConstantSeries(40);
            // The entry levels become constant series so that All.Cross can compare them with
            // RVIndex bar by bar, like any other series.
            RVILLevel = CreateConstantSeries(RVILL);
            RVISLevel = CreateConstantSeries(RVISL);
        }

        protected override void OnCalculate(int index)
        {
            // Operand order sets the direction: RVI first against the long level, and the level
            // first against RVI for the short one.
            LongSetup[index] = All.Cross(RVIndex, RVILLevel, index);
            ShortSetup[index] = All.Cross(RVISLevel, RVIndex, index);

            // With AlertForAllSignals each setup passes through unchanged. Any other SDS value
            // sends it to SignalRemove with the opposite side's setup series as the second
            // argument, and the two calls mirror each other.
            LongSignal[index] = ((int)SDS == (int)AlertMethod.AlertForAllSignals) ? LongSetup[index] : ((IAnalysisToolsUtility)All).SignalRemove(LongSetup, ShortSetup, index);
            ShortSignal[index] = ((int)SDS == (int)AlertMethod.AlertForAllSignals) ? ShortSetup[index] : ((IAnalysisToolsUtility)All).SignalRemove(ShortSetup, LongSetup, index);

            // Runs last, so the triggers are set after this index's final signals.
            SetBuySellTriggers(index);
        }
    }
}
