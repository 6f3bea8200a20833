/*
 * Produces long and short signals when CCI crosses user-set entry levels. OnInitialize builds the
 * CCI indicator and constant level series. OnCalculate then finds the raw crossings for each bar.
 * The SDS parameter chooses whether every crossing is passed on as a signal, or whether each
 * crossing is filtered through All.SignalRemove against the opposite setup. The inherited
 * SetBuySellTriggers is called last, once both signals for the bar are written.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem(
        "Commodity Channel Index (CCI) Cross System", "{AA76D757-2578-4975-886B-3D47E68880BC}",
        IsOverlay = false, Format = @"Commodity Channel Index (CCI) Cross System
CCI (%Price%,%Period%,%Mode%) = %CCIndex%, CCI LL = %CCILL%, CCI SL = %CCISL%",
        Description = @"
Overview

This trading system uses the Commodity Channel Index (CCI) indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = CCI crosses above its Long Entry Level

Short Signal = CCI crosses below its Short Entry Level

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.

")]
    public class CommodityChannelIndexCrossSystem : ExtendedTradingSystem
    {
        private CommodityChannelIndexIndicator _indicator;


        [Parameter("CCI Period", ParameterType.Integer, DefaultValue = 14, MinValue = 1)]
        public int Period { get; set; }

        [Parameter("CCI Formula Calculation Method", ParameterType.Enumeration,
            DefaultValue = CommodityChannelIndexIndicatorMode.DonaldLambertFormula, IsReadOnly = true)]
        public CommodityChannelIndexIndicatorMode Mode { get; set; }

        [Parameter("CCI Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.MedianPrice)]
        public DataSeriesType Price { get; set; }

        /// <summary>
        /// The AlertForAll option passes raw setups straight through; any other value routes them
        /// through All.SignalRemove.
        /// </summary>
        [Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlertForAll)]
        public SignalMethod SDS { get; set; }

        /// <summary>
        /// Held at zero or above, while CCISL below is held between -9999 and 0, so the long level
        /// never sits below the short level.
        /// </summary>
        [Parameter("CCI Long Entry Level", ParameterType.Integer, DefaultValue = 0, MinValue = 0)]
        public int CCILL { get; set; }

        [Parameter("CCI Short Entry Level ", ParameterType.Integer, DefaultValue = 0, MaxValue = 0, MinValue = -9999)]
        public int CCISL { get; set; }

        [Output("CCI", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries CCIndex { get { return _indicator.CCIndex; } }

        [Output("CCI Long Entry Level", Style = LineStyle.Dot, Thickness = 1, Color = OutputColor.Blue)]
        public IDataSeries CCILLevel { get; private set; }

        [Output("CCI Short Entry Level", Style = LineStyle.Dot, Thickness = 1, Color = OutputColor.Blue)]
        public IDataSeries CCISLevel { get; private set; }

        [Output("CCI OB Level", Style = LineStyle.Dot, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries CCIOBLevel { get; private set; }

        [Output("CCI Mid Level", Style = LineStyle.Dot, Thickness = 1, Color = OutputColor.Black)]
        public IDataSeries CCIMidLevel { get; private set; }

        [Output("CCI OS Level", Style = LineStyle.Dot, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries CCIOSLevel { get; private set; }

        public ITriggerDataSeries LongSetup { get; set; }
        public ITriggerDataSeries ShortSetup { get; set; }


        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = CreateIndicator<CommodityChannelIndexIndicator>(e =>
            {
                e.Mode = this.Mode;
                e.Period = this.Period;
                e.Price = this.Price;
            });

            // The 100, 0 and -100 series are only plotted; no signal in OnCalculate reads them.
            CCIOBLevel = CreateConstantSeries(100);
            CCIOSLevel = CreateConstantSeries(-100);
            CCIMidLevel = CreateConstantSeries(0);

            // These constant series are built from the parameters once at initialization, and each
            // crossing test reads them.
            CCILLevel = CreateConstantSeries(CCILL);
            CCISLevel = CreateConstantSeries(CCISL);

        }


        protected override void OnCalculate(int index)
        {
            // The CCI series comes first here, so the long setup fires when CCI crosses above the
            // long entry level.
            LongSetup[index] = All.Cross(CCIndex, CCILLevel, index);

            // The argument order is swapped from the long setup, so this fires when CCI falls
            // through the short level; with CCISL at -50, CCI moving from -40 to -60 sets it.
            ShortSetup[index] = All.Cross(CCISLevel, CCIndex, index);

            // In the filtered mode, each long setup is passed to SignalRemove together with the
            // short setup series, and the short side below mirrors this with the roles swapped.
            LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], All.SignalRemove(LongSetup, ShortSetup, index));

            ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], All.SignalRemove(ShortSetup, LongSetup, index));

            // Runs after both signals are set, since it reads LongSignal and ShortSignal at this
            // index.
            SetBuySellTriggers(index);
        }

    }
}
