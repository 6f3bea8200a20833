/*
 * Trades CCI reversals out of the oversold and overbought zones, tracking an open-trade state
 * between bars. OnInitialize builds the CCI indicator and constant series at the two user levels
 * and at zero. OnCalculate then works out crossings for each bar. It turns them into entry and
 * exit signals that are gated by the LongTradeAlert and ShortTradeAlert fields. All.SignalFlag
 * refreshes those fields at the end of each call, so bars must be processed in order. The open and
 * close triggers are further limited by the current position counts.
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
        "Commodity Channel Index (CCI) Reversal System", "{1385CB01-4214-4153-BBBD-C3F204DEB1C7}",
        IsOverlay = false, Format = @"Commodity Channel Index (CCI) Reversal System
CCI (%Price%,%Period%,%Mode%) = %CCIndex%, CCI OB/OS Levels = %CCIOBL% / %CCIOSL%",
        Description = @"
Overview

This trading system uses the Commodity Channel Index (CCI) indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = CCI crosses above its OverSold Level

Long Exit = CCI crosses below its OverBought Level OR CCI crosses below its OverSold Level

Short Entry = CCI crosses below its OverBought Level

Short Exit = CCI crosses above its OverSold Level OR CCI crosses above its OverBought Level

")]
    public class CommodityChannelIndexReversalSystem : ExtendedTradingSystem, INotAlwaysInTheMarket
    {
        private CommodityChannelIndexIndicator _indicator;
        /// <summary>
        /// State kept between calls; each bar's signals read the values left by the previous bar.
        /// </summary>
        private bool LongTradeAlert;
        private bool ShortTradeAlert;

        [Parameter("CCI Period", ParameterType.Integer, DefaultValue = 14, MinValue = 1)]
        public int Period { get; set; }

        [Parameter("CCI Formula Calculation Method", ParameterType.Enumeration, 
            DefaultValue = CommodityChannelIndexIndicatorMode.DonaldLambertFormula)]
        public CommodityChannelIndexIndicatorMode Mode { get; set; }

        [Parameter("CCI Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.MedianPrice)]
        public DataSeriesType Price { get; set; }

        [Parameter("CCI OverBought Level", ParameterType.Integer, DefaultValue = 100, MinValue = 0)]
        public int CCIOBL { get; set; }

        /// <summary>
        /// Held at zero or below, while the overbought level is held at zero or above.
        /// </summary>
        [Parameter("CCI OverSold Level ", ParameterType.Integer, DefaultValue = -100, MaxValue = 0, MinValue = -9999)]
        public int CCIOSL { get; set; }

        [Output("CCI", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries CCIndex { get { return _indicator.CCIndex; } }

        [Output("CCI OB Level", Style = LineStyle.Dot, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries CCIOBLevel { get; private set; }

        [Output("CCI Mid Level", Style = LineStyle.Dot, Thickness = 1, Color = OutputColor.Black)]
        public IDataSeries CCIMidLevel { get; private set; }

        [Output("CCI OS Level", Style = LineStyle.Dot, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries CCIOSLevel { get; private set; }

        [Trigger("Long exit Signal")]
        [Alert("Long exit signal detected!", "others")]
        public virtual ITriggerDataSeries LongExitSignal { get; set; }

        [Trigger("Short exit Signal")]
        [Alert("Short exit signal detected!", "others")]
        public virtual ITriggerDataSeries ShortExitSignal { get; set; }


        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = CreateIndicator<CommodityChannelIndexIndicator>(e =>
            {
                e.Mode = this.Mode;
                e.Period = this.Period;
                e.Price = this.Price;
            });

            CCIOBLevel = CreateConstantSeries(CCIOBL);
            CCIOSLevel = CreateConstantSeries(CCIOSL);
            CCIMidLevel = CreateConstantSeries(0);


        }

        protected override void OnCalculate(int index)
        {
            // CCI crossing up through the oversold level; with the default -100, a move from -120
            // to -80 sets it.
            var LongS1 = All.Cross(CCIndex, CCIOSLevel, index);
            
            //long exit
            var LongEx1 = All.Cross(CCIOSLevel, CCIndex, index);
            // This is the same crossing as ShortS1 below, so a short setup bar always counts as a
            // long exit too.
            var LongEx2 = All.Cross(CCIOBLevel, CCIndex, index);
            var LongEx = LongEx1 | LongEx2;

            var ShortS1 = All.Cross(CCIOBLevel, CCIndex, index);
            
            //Short exit
            var ShortCross1 = All.Cross(CCIndex, CCIOBLevel, index);
            // This is the same crossing as LongS1, so a long setup bar always counts as a short
            // exit too.
            var ShortCross2 = All.Cross(CCIndex, CCIOSLevel, index);
            var ShortCross = ShortCross1 | ShortCross2;


            // The second branch allows a reversal from a flagged short; since ShortCross includes
            // the LongS1 crossing, it holds on every LongS1 bar.
            LongSignal[index] = (!LongTradeAlert && !ShortTradeAlert && LongS1) || (!LongTradeAlert & ShortCross & LongS1);

            LongExitSignal[index] = LongTradeAlert & LongEx;

            // Mirrors the long side: LongEx contains the ShortS1 crossing, so a flagged long can
            // be reversed on any short setup bar.
            ShortSignal[index] = (!ShortTradeAlert && !LongTradeAlert && ShortS1) || (!ShortTradeAlert & LongEx & ShortS1);

            ShortExitSignal[index] = ShortTradeAlert & ShortCross;


            // These must come after all four signals are written, because SignalFlag reads the
            // current bar's values.
            LongTradeAlert = All.SignalFlag(LongSignal, LongExitSignal, index);
            ShortTradeAlert = All.SignalFlag(ShortSignal, ShortExitSignal, index);

            // Each open or close also needs the matching position count, so an existing buy blocks
            // a new buy even when LongSignal is true.
            OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongSignal[index];
            CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];
            OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortSignal[index];
            CloseSell[index] = Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];
        }
    }
}
