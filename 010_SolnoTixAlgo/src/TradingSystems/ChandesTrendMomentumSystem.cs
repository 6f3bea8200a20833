/*
 * Trades Chande's Momentum Oscillator (CMO): it enters long or short when the CMO crosses the long
 * or short entry level, and exits on the opposite entry level or the overbought/oversold level.
 * LongTradeAlert and ShortTradeAlert carry the state from one OnCalculate call to the next. Each
 * call computes the crossings and writes the entry and exit series gated by the stored flags. It
 * then refreshes the flags with All.SignalFlag and turns the signals into position-gated open and
 * close orders.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Data;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("Chande's Trend Momentum System", "{A6F30339-0E5B-4FE6-B66F-FFD8F56A548D}", Format = @"Chande's Trend Momentum System
CMO (%PriceType%,%Period%) = %CMO%
CMO OB/OS Levels = %CMOOBL% / %CMOOSL%
CMO Long/Short Entry Levels = %CMOLEL% / %CMOSEL%", IsOverlay = false, Description = @"
Overview

This trading system uses Chande`s Momentum Oscillator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = CMO crosses above its Long Entry Level

Long Exit = CMO crosses below its OverBought Level OR CMO crosses below its Short Entry Level

Short Entry = CMO crosses below its Short Entry Level

Short Exit = CMO crosses above its OverSold Level OR CMO crosses above its Long Entry Level

")]
    public class ChandesTrendMomentumSystem : ExtendedTradingSystem, INotAlwaysInTheMarket
    {
        private ChandesMomentumOscillatorIndicator _indicator;

        /// <summary>
        /// These are set at the end of each OnCalculate call and read at the start of the next one.
        /// </summary>
        private Boolean LongTradeAlert;
        private Boolean ShortTradeAlert;

        [Parameter("Chande's Mom. Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType { get; set; }

        [Parameter("Chande's Mom. Period", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 100)]
        public Int32 Period { get; set; }

        /// <summary>
        /// The ranges keep the overbought level and long entry level at 0 or above, and the
        /// oversold level and short entry level at 0 or below.
        /// </summary>
        [Parameter("Chande's Mom. Osc. OverBought Level", ParameterType.Integer, DefaultValue = 50, MinValue = 0, MaxValue = 100)]
        public Int32 CMOOBL { get; set; }

        [Parameter("Chande's Mom. Osc. OverSold Level", ParameterType.Integer, DefaultValue = -50, MinValue = -100, MaxValue = 0)]
        public Int32 CMOOSL { get; set; }

        [Parameter("Chande's Mom. Osc. Long Entry Level", ParameterType.Integer, DefaultValue = 10, MinValue = 0, MaxValue = 100)]
        public Int32 CMOLL { get; set; }

        [Parameter("Chande's Mom. Osc. Short Entry Level", ParameterType.Integer, DefaultValue = -10, MinValue = -9999, MaxValue = 0)]
        public Int32 CMOSL { get; set; }

        [Output("CMO", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries CMO
        {
            get { return _indicator.CMO; }
        }

        [Output("CMO OB Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries CMOOBLevel { get; private set; }

        [Output("CMO OS Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries CMOOSLevel { get; private set; }

        [Output("CMO Long Entry Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Black)]
        public IDataSeries CMOLEL { get; private set; }

        [Output("CMO Short Entry Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Black)]
        public IDataSeries CMOSEL { get; private set; }

        [Alert("Long exit signal detected!", "others")]
        [Trigger("Long Exit Signal")]
        [Graphics(Symbol.Exit, OutputColor.Blue, SymbolLocation.Above)]
        public virtual ITriggerDataSeries LongExitSignal { get; set; }

        [Graphics(Symbol.Exit, OutputColor.Red, SymbolLocation.Below)]
        [Alert("Short exit signal detected!", "others")]
        [Trigger("Short Exit Signal")]
        public virtual ITriggerDataSeries ShortExitSignal { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = CreateIndicator<ChandesMomentumOscillatorIndicator>(e =>
            {
                e.Period = Period;
                e.PriceType = PriceType;
            }
            );

            // Each constant line takes its parameter value at initialization, and OnCalculate
            // compares the CMO against these series.
            CMOOBLevel = CreateConstantSeries(CMOOBL);
            CMOOSLevel = CreateConstantSeries(CMOOSL);

            CMOLEL = CreateConstantSeries(CMOLL);
            CMOSEL = CreateConstantSeries(CMOSL);
        }

        protected override void OnCalculate(Int32 index)
        {
            // OSLup is the CMO crossing the long entry level upward, and OSLDn is the short entry
            // level being crossed downward.
            var OSLup = All.Cross(CMO, CMOLEL, index);
            var OSLDn = All.Cross(CMOSEL, CMO, index);

            // A long exit is a drop through the short entry level or the overbought level. A short
            // exit is a rise through the long entry level or the oversold level, and its first
            // term is the same test as OSLup.
            var LongExitsignaLDn = OSLDn || All.Cross(CMOOBLevel, CMO, index);
            var ShortExitsignapup = All.Cross(CMO, CMOLEL, index) || All.Cross(CMO, CMOOSLevel, index);

            // Because ShortExitsignapup contains OSLup, this equals "no long flag and OSLup".
            // Example: the short flag is set and All.Cross reports the CMO crossing up through the
            // long entry level (10 by default); then LongSignal and ShortExitSignal are both true
            // on that bar.
            LongSignal[index] = LongTradeAlert == false && ShortTradeAlert == false && OSLup != false || (LongTradeAlert == true || ShortExitsignapup == false ? false : OSLup);
            LongExitSignal[index] = LongTradeAlert == false ? false : LongExitsignaLDn;
            // Likewise this equals "no short flag and OSLDn", since LongExitsignaLDn contains
            // OSLDn.
            ShortSignal[index] = ShortTradeAlert == false && LongTradeAlert == false && OSLDn != false || (ShortTradeAlert == true || LongExitsignaLDn == false ? false : OSLDn);
            ShortExitSignal[index] = ShortTradeAlert == false ? false : ShortExitsignapup;

            // Must follow the four signal writes, because the new flags are derived from this
            // index's entries and exits.
            LongTradeAlert = All.SignalFlag(LongSignal, LongExitSignal, index);
            ShortTradeAlert = All.SignalFlag(ShortSignal, ShortExitSignal, index);

            // Position counts are read at the moment of this call, so an entry only opens when
            // that side is flat and an exit only closes when that side holds a position.
            OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongSignal[index];
            CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];

            OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortSignal[index];
            CloseSell[index] = Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];

        }
    }
}
