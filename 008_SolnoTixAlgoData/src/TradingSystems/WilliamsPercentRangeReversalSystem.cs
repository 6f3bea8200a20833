namespace SolnoTix.Algo.Data.TradingSystems
{
    using IxneDor.Algo.Interfaces;
    using SolnoTix.Algo.Attributes;
    using SolnoTix.Algo.Enums;
    using SolnoTix.Algo.Data.Indicators;
    using SolnoTix.Algo.Interfaces;

    /// <summary>
    /// A stateful %R reversal mirroring the Ultimate Oscillator version, with levels on the -100..0
    /// scale.
    /// </summary>
    [TradingSystem("Williams Percent Range (%R) Reversal System", "{B5A8B13F-A5D9-4246-9A74-D85B09480EEC}",
        Description = @"
Overview

This trading system uses the Williams Percent Range (%R) indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = %R crosses above its OverSold Level

Long Exit = %R crosses below its OverBought Level, its Mid Level, or its OverSold Level

Short Entry = %R crosses below its OverBought Level

Short Exit = %R crosses above its OverSold Level, its Mid Level, or its OverBought Level

",
        IsOverlay = false,
        Format = "Williams Percent Range (R) Reversal System\n" +
        "R (%Period%) = %R%, R OB/OS Levels = %ROBL% / %ROSL%")]
    public class WilliamsPercentRangeReversalSystem : ExtendedTradingSystem, INotAlwaysInTheMarket
    {
        [Parameter("Williams %R Period", ParameterType.Integer, MinValue = 1, DefaultValue = 14)]
        public int Period { get; set; }

        /// <summary>
        /// Defaults of -20 and -80 correspond to the usual 80/20 zones of a 0..100 oscillator
        /// shifted onto %R's negative scale.
        /// </summary>
        [Parameter("Williams %R OverBought Level", ParameterType.Integer, MinValue = -50, MaxValue = 0, DefaultValue = -20)]
        public int ROBL { get; set; }

        [Parameter("Williams %R OverSold Level", ParameterType.Integer, MinValue = -100, MaxValue = -50, DefaultValue = -80)]
        public int ROSL { get; set; }

        private WilliamsPercentRangeIndicator _indicator;
        [Output("Williams %R", Style = LineStyle.Histogram, Thickness = 1, Color = OutputColor.DarkBlue)]
        public IIndicatorDataSeries R { get { return this._indicator.R; } }

        [Output("Williams %R OB Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries ROBLevel { get; private set; }

        [Output("Williams %R Mid Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Gray)]
        public IDataSeries RMidLevel { get; private set; }

        [Output("Williams %R OS Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries ROSLevel { get; private set; }

        [Trigger("Williams %R OB Zone")]
        public ITriggerDataSeries ROBZone { get; set; }

        [Trigger("Williams %R OS Zone")]
        public ITriggerDataSeries ROSZone { get; set; }

        [Trigger("Long Exit Signal")]
        [Alert("Long exit signal detected!", "others")]
        public ITriggerDataSeries LongExitSignal { get; set; }

        [Trigger("Short exit Signal")]
        [Alert("Short exit signal detected!", "others")]
        public ITriggerDataSeries ShortExitSignal { get; set; }


        /// <summary>
        /// State kept across bars; a recalculation that does not start from the first bar carries
        /// stale values.
        /// </summary>
        private bool LongTradeAlert = false;
        private bool ShortTradeAlert = false;

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The indicator must exist before the R property is read in OnCalculate.
            this._indicator = this.CreateIndicator<WilliamsPercentRangeIndicator>(i => { i.Periods = this.Period; });

            // define draw elements.           
            this.ROBLevel = this.CreateConstantSeries(this.ROBL);
            this.ROSLevel = this.CreateConstantSeries(this.ROSL);
            // The midline is fixed at -50, the centre of the %R range, whatever OB and OS levels
            // are chosen.
            this.RMidLevel = this.CreateConstantSeries(-50.0);
        }

        protected override void OnCalculate(int index)
        {
            //ROB Zone = Williams % R of the current bar >= ROB Level
            this.ROBZone[index] = this.R[index] >= this.ROBLevel[index];
            //ROS Zone = Williams % R of the current bar <= ROS Level
            this.ROSZone[index] = this.R[index] <= this.ROSLevel[index];

            //Cross Williams % R above ROS Level
            var LongEntry1 = this.All.Cross(this.R, this.ROSLevel, index);
            //Cross Williams % R below ROS Level
            var LongExit1 = this.All.Cross(this.ROSLevel, this.R, index);
            //Cross Williams % R below ROB Level
            var LongExit4 = this.All.Cross(this.ROBLevel, this.R, index);
            //Cross Williams % R below RMid Level
            var LongExit5 = this.All.Cross(this.RMidLevel, this.R, index);

            //Long Exit Setup = LongExit1 OR  LongExit4 OR LongExit5
            var LongExitSetup = LongExit1 || LongExit4 || LongExit5;

            //Cross Williams % R below ROB Level
            var ShortEntry1 = this.All.Cross(this.ROBLevel, this.R, index);
            //Cross Williams % R above ROB Level
            var ShortExit2 = this.All.Cross(this.R, this.ROBLevel, index);
            //Cross Williams % R above ROS Level
            var ShortExit3 = this.All.Cross(this.R, this.ROSLevel, index);
            //Cross Williams % R above RMid Level
            var ShortExit4 = this.All.Cross(this.R, this.RMidLevel, index);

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
