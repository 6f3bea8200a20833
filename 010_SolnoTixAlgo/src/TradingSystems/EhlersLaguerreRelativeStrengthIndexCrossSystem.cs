/*
 * Turns Ehlers Laguerre RSI crossings of two user-set levels into signals. OnInitialize builds the
 * indicator from Price and DampingFactor and creates constant series for the two entry levels and
 * for fixed 80, 50 and 20 reference lines. OnCalculate first writes the raw LongSetup and
 * ShortSetup crosses. It then copies them straight into LongSignal and ShortSignal when SDS is
 * AlertForAll, or otherwise passes each through SignalRemove against the opposite setup.
 * SetBuySellTriggers runs last with the finished signals.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("Ehlers Laguerre Relative Strength Index Cross System", "{0B3A3DAE-309A-461E-BE49-3BF6DA6223AE}", Format = "Ehlers Laguerre Relative Strength Index Cross System\r\nLRSI (%Price%,%DampingFactor%) = %LRSI%, LRSI LL = %LRSILL%, LRSI SL = %LRSISL%", IsOverlay = false, Description = "\r\nOverview\r\n\r\nThis trading system uses Ehlers Laguerre Relative Strength Index indicator to generate signals for potential trading opportunities.\r\n\r\nThe signals are generated using the following logic:\r\n\r\nLong Signal = Laguerre RSI crosses above its Long Entry Level\r\n\r\nShort Signal = Laguerre RSI crosses below its Short Entry Level\r\n\r\nYou can choose to have the trading system generate all of its potential trading signals or to only generate signals like an \"always in the market\" system.\r\n\r\nNote: This system`s Auto-Trade mode will always attempt to request orders based on the \"always in the market\" method of generating signals to help ensure that only one position is open at any given time even if the option to \"Alert for ALL Signals\" is in use.\r\n\r\n")]
    public class EhlersLaguerreRelativeStrengthIndexCrossSystem : ExtendedTradingSystem
    {
        private EhlersLaguerreRelativeStrengthIndexIndicator _indicator;

        [Parameter("Laguerre RSI Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        /// <summary>
        /// Accepted values run from 0.50 to 0.85 and are passed to the indicator as given.
        /// </summary>
        [Parameter("Laguerre RSI Damping Factor", ParameterType.Double, DefaultValue = 0.5, MinValue = 0.50, MaxValue = 0.85)]
        public double DampingFactor { get; set; }

        /// <summary>
        /// The long level ranges from 50 to 100 and the short level below from 0 to 50, so with
        /// both defaults at 50 one threshold serves both directions.
        /// </summary>
        [Parameter("Laguerre RSI Long Entry Level", ParameterType.Integer, DefaultValue = 50, MinValue = 50, MaxValue = 100)]
        public int LRSILL { get; set; }

        [Parameter("Laguerre RSI Short Entry Level", ParameterType.Integer, DefaultValue = 50, MinValue = 0, MaxValue = 50)]
        public int LRSISL { get; set; }

        /// <summary>
        /// AlertForAll passes every setup through; any other value filters each setup with
        /// SignalRemove against the opposite one.
        /// </summary>
        [Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlertForAll)]
        public SignalMethod SDS { get; set; }

        [Output("LRSI", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Aqua)]
        public IIndicatorDataSeries LRSI { get { return _indicator.Lrsi; } }

        [Output("Laguerre RSI Long Entry Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Blue)]
        public IDataSeries LRSILLevel { get; private set; }

        [Output("Laguerre RSI Short Entry Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Blue)]
        public IDataSeries LRSISLevel { get; private set; }

        /// <summary>
        /// The 80, 50 and 20 lines are only plotted; OnCalculate reads only LRSILLevel and
        /// LRSISLevel.
        /// </summary>
        [Output("Laguerre RSI OB Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries LRSIOBLevel { get; private set; }

        [Output("Laguerre RSI Mid Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Grey)]
        public IDataSeries LRSIMidLevel { get; private set; }

        [Output("Laguerre RSI OS Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries LRSIOSLevel { get; private set; }

        /// <summary>
        /// These hold the raw crosses before SDS filtering. They are whole series because
        /// SignalRemove receives the series and the index, not a single value.
        /// </summary>
        public ITriggerDataSeries LongSetup { get; set; }

        public ITriggerDataSeries ShortSetup { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Only the price and damping factor reach the indicator; the entry levels act solely
            // through the crosses in OnCalculate.
            _indicator = CreateIndicator<EhlersLaguerreRelativeStrengthIndexIndicator>(i =>
            {
                i.DampingFactor = DampingFactor;
                i.Price = Price;
            });

            LRSIOBLevel = CreateConstantSeries(80.0);
            LRSIOSLevel = CreateConstantSeries(20.0);
            LRSIMidLevel = CreateConstantSeries(50.0);

            // The int levels are passed by value here, so changing them affects the crosses only
            // after OnInitialize runs again.
            LRSILLevel = CreateConstantSeries(LRSILL);
            LRSISLevel = CreateConstantSeries(LRSISL);
        }

        protected override void OnCalculate(int index)
        {
            // For example, with the long level at 50, LRSI moving from 48 to 53 across the level
            // makes a long setup.
            LongSetup[index] = All.Cross(LRSI, LRSILLevel, index);
            // Argument order is swapped relative to the long setup, so this catches LRSI crossing
            // below the short level.
            ShortSetup[index] = All.Cross(LRSISLevel, LRSI, index);

            // Both branches feed If; in the non-AlertForAll mode the opposite setup series is what
            // SignalRemove compares against.
            LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], ((IAnalysisToolsUtility)All).SignalRemove(LongSetup, ShortSetup, index));
            ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], ((IAnalysisToolsUtility)All).SignalRemove(ShortSetup, LongSetup, index));

            // Runs after both signals for index are final, so it sees the filtered values, not the
            // raw setups.
            SetBuySellTriggers(index);
        }
    }
}
