namespace SolnoTix.Algo.Data.TradingSystems
{
    using IxneDor.Algo.Interfaces;
    using SolnoTix.Algo.Attributes;
    using SolnoTix.Algo.Enums;
    using SolnoTix.Algo.Data.Indicators;
    using SolnoTix.Algo.Interfaces;

    /// <summary>
    /// Stateful reversal system: entries and exits depend on whether a long or short trade alert is
    /// already active, so bars must be calculated in order.
    /// </summary>
    [TradingSystem("Ultimate Oscillator Reversal System", "{7713C630-88B1-491E-A965-3260149833F0}",
        Description = @"
Overview

This trading system uses the Ultimate Oscillator indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Ultimate Oscillator crosses above its OverSold Level

Long Exit = Ultimate Oscillator crosses below its OverBought Level, its Mid Level, or its OverSold Level

Short Entry = Ultimate Oscillator crosses below its OverBought Level

Short Exit = Ultimate Oscillator crosses above its OverSold Level, its Mid Level, or its OverBought Level
",
        IsOverlay = false,
        Format = "Ultimate Oscillator Reversal System\n" +
        "Ultimate Osc. (%STPeriods%) = %UltimateOscillator%, UO OB/OS Levels = %UOOBL% / %UOOSL%")]
    public class UltimateOscillatorReversalSystem : UltimateOscillatorCrossSystemBase, INotAlwaysInTheMarket
    {
        /// <summary>
        /// The overbought range [50,100] and the oversold range [0,50] meet at 50; when both are 50
        /// the OB, OS and Mid lines coincide, and one crossing counts as both entry and exit.
        /// </summary>
        [Parameter("Ultimate Osc. OverBought Level", ParameterType.Integer, MinValue = 50, MaxValue = 100, DefaultValue = 70)]
        public int UOOBL { get; set; }

        [Parameter("Ultimate Osc. OverSold Level", ParameterType.Integer, MinValue = 0, MaxValue = 50, DefaultValue = 30)]
        public int UOOSL { get; set; }

        [Trigger("Ultimate Osc. OB Zone")]
        [Trend(Symbol.Dot, OutputColor.Red, SymbolColor = OutputColor.Red)]
        public ITriggerDataSeries UOOBZone { get; set; }

        [Trigger("Ultimate Osc. OS Zone")]
        [Trend(Symbol.Dot, OutputColor.Blue, SymbolColor = OutputColor.Blue)]
        public ITriggerDataSeries UOOSZone { get; set; }

        [Trigger("Long Exit Signal")]
        [Alert("Long exit signal detected!", "others")]
        public ITriggerDataSeries LongExitSignal { get; set; }

        [Trigger("Short exit Signal")]
        [Alert("Short exit signal detected!", "others")]
        public ITriggerDataSeries ShortExitSignal { get; set; }


        /// <summary>
        /// Alert state carried between calls to OnCalculate; it is updated at the end of each bar
        /// from SignalFlag.
        /// </summary>
        private bool LongTradeAlert = false;
        private bool ShortTradeAlert = false;

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // define draw elements.           
            this.UOOBLevel = this.CreateConstantSeries(this.UOOBL);
            // The levels come from the user parameters, unlike the fixed 70/30 lines in the
            // sibling systems.
            this.UOOSLevel = this.CreateConstantSeries(this.UOOSL);
            this.UOMidLevel = this.CreateConstantSeries(50.0);
        }

        protected override void OnCalculate(int index)
        {
            //UOOB Zone = UltimateOscillator of the current bar >= UOOB Level
            this.UOOBZone[index] = this.UltimateOscillator[index] >= this.UOOBLevel[index];
            //UOOS Zone = UltimateOscillator of the current bar <= UOOS Level
            this.UOOSZone[index] = this.UltimateOscillator[index] <= this.UOOSLevel[index];

            //Cross UltimateOscillator above UOOS Level
            var LongEntry1 = this.All.Cross(this.UltimateOscillator, this.UOOSLevel, index);
            //Cross UltimateOscillator below UOOS Level
            var LongExit1 = this.All.Cross(this.UOOSLevel, this.UltimateOscillator, index);
            //Cross UltimateOscillator below UOOB Level
            var LongExit4 = this.All.Cross(this.UOOBLevel, this.UltimateOscillator, index);
            //Cross UltimateOscillator below UOMid Level
            var LongExit5 = this.All.Cross(this.UOMidLevel, this.UltimateOscillator, index);

            //Long Exit Setup = LongExit1 OR  LongExit4 OR LongExit5
            var LongExitSetup = LongExit1 || LongExit4 || LongExit5;

            //Cross UltimateOscillator below UOOB Level
            var ShortEntry1 = this.All.Cross(this.UOOBLevel, this.UltimateOscillator, index);
            //Cross UltimateOscillator above UOOB Level
            var ShortExit2 = this.All.Cross(this.UltimateOscillator, this.UOOBLevel, index);
            //Cross UltimateOscillator above UOOS Level
            var ShortExit3 = this.All.Cross(this.UltimateOscillator, this.UOOSLevel, index);
            //Cross UltimateOscillator above UOMid Level
            var ShortExit4 = this.All.Cross(this.UltimateOscillator, this.UOMidLevel, index);

            //Short Exit Setup = ShortExit2 OR ShortExit3 OR ShortExit4
            var ShortExitSetup = ShortExit2 || ShortExit3 || ShortExit4;

            
            //Long Entry Signal = ( LongTradeAlert = FALSE AND ShortTradeAlert = FALSE AND LongEntrySetup = TRUE) 
            //                     OR ( LongTradeAlert = FALSE AND ShortExitSetup = TRUE AND LongEntrySetup = TRUE)
            this.LongSignal[index] = !this.LongTradeAlert && !this.ShortTradeAlert  && LongEntry1 ||
                                       !this.LongTradeAlert && ShortExitSetup && LongEntry1;

            //Long Exit Signal = LongTradeAlert = TRUE AND LongExitSetup = TRUE
            this.LongExitSignal[index] = this.LongTradeAlert && LongExitSetup;
            //Short Entry Signal = (ShortTradeAlert = FALSE AND LongTradeAlert = FALSE AND ShortEntrySetup = TRUE)
            //                      OR (ShortTradeAlert = FALSE AND LongExitSetup = TRUE AND ShortEntrySetup = TRUE)
            this.ShortSignal[index] = !this.ShortTradeAlert && !this.LongTradeAlert && ShortEntry1 ||
                                       !this.ShortTradeAlert && LongExitSetup && ShortEntry1; 

            //Short Exit Signal = ShortTradeAlert = TRUE AND ShortExitSetup = TRUE
            this.ShortExitSignal[index] = this.ShortTradeAlert && ShortExitSetup;

            //Long Trade Alert = if( Long Entry Signal = TRUE , TRUE, if( "Long Exit Signal" = TRUE, FALSE, LongTradeAlert 1 bar ago))
            this.LongTradeAlert = this.All.SignalFlag(this.LongSignal, this.LongExitSignal, index);
            //Short Trade Alert = if( Short Entry Signal = TRUE , TRUE, if( "Short Exit Signal" = TRUE, FALSE, ShortTradeAlert 1 bar ago))
            this.ShortTradeAlert = this.All.SignalFlag(this.ShortSignal, this.ShortExitSignal, index);

            //Buy = Current Position Count = 0 AND "Long Entry Signal" = true
            this.OpenBuy[index] = this.Trading.GetBuyPositionCount() == 0 && this.LongSignal[index];
            //CloseBuy = Current Position Count > 0 AND "Long Exit Signal" = true
            this.CloseBuy[index] = this.Trading.GetBuyPositionCount() >0 && this.LongExitSignal[index];
            //Sellshort = Current Position Count = 0 AND "Short Entry Signal" = true
            this.OpenSell[index] = this.Trading.GetSellPositionCount() == 0 && this.ShortSignal[index];
            //Buy to cover = Current Position Count > 0 AND "Short Exit Signal" = true
            this.CloseSell[index] = this.Trading.GetSellPositionCount() > 0 && this.ShortExitSignal[index];
        }
    }
}
