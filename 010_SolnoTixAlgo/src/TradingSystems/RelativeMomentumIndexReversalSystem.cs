/*
 * Turns a Relative Momentum Index series into long and short entry and exit flags for each bar,
 * and then into buy and sell order triggers. OnInitialize builds the indicator from Price, RmiPer
 * and MomPer, and creates three constant level series. OnCalculate then compares the RMI with
 * those levels at each index. Entry and exit choices depend on LongTradeAlert and ShortTradeAlert,
 * which each bar writes for the next bar to read, so bars must be calculated in ascending order.
 * Order triggers also depend on the open position counts that Trading reports.
 */
namespace SolnoTix.Algo.TradingSystems
{
    #region Using Directives

    using System;
    using System.ComponentModel;

    using Attributes;
    using Enums;
    using Interfaces;
    using Entities;
    using Indicators;
    using Utilities;

    #endregion

	
	[TradingSystem("Relative Momentum Index Reversal System", "{531D08EE-2B26-419C-BA37-9AF528AF7B18}",
        Format = "Relative Momentum Index Reversal System\r\nRMI (%Price%,%rmiper%,%momper%) = %RMI%, RMI OB/OS Levels = %RMIOBL% / %RMIOSL%",
        IsOverlay = false, Description = "\r\nOverview\r\n\r\nThis trading system uses the Relative Momentum Index indicator to generate signals for potential trading opportunities.\r\n\r\nThe signals are generated using the following logic:\r\n\r\nLong Entry = RMI crosses above its OverSold Level\r\n\r\nLong Exit = RMI crosses below its OverBought Level, its Mid Level, or its OverSold Level\r\n\r\nShort Entry = RMI crosses below its OverBought Level\r\n\r\nShort Exit = RMI crosses above its OverSold Level, its Mid Level, or its OverBought Level\r\n\r\n")]
    public class RelativeMomentumIndexReversalSystem : ExtendedTradingSystem, INotAlwaysInTheMarket
	{


        #region Fields

            /// <summary>
            /// Created in OnInitialize. Rmi reads through it, so the outputs and OnCalculate only
            /// work after initialization.
            /// </summary>
            private RelativeMomentumIndexIndicator _indicator;

            /// <summary>
            /// LongTradeAlert and ShortTradeAlert are written by All.SignalFlag at the end of each
            /// OnCalculate and read by the next call, which carries the long and short state from
            /// bar to bar.
            /// </summary>
            private bool LongTradeAlert;
            private bool ShortTradeAlert;

        #endregion
       
        #region Parameters

        [Parameter("Price", ParameterType.Enumeration, 
            DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        [Parameter("RMI Periods", ParameterType.Integer, DefaultValue = 14)]
        public int RmiPer { get; set; }

        [Parameter("Momentum Periods", ParameterType.Integer, DefaultValue = 5)]
        public int MomPer { get; set; }

        /// <summary>
        /// The declared range is 50–100, and the oversold range below is 0–50, so neither level
        /// crosses over the fixed mid line at 50.
        /// </summary>
        [Parameter("RMI OverBought Level", ParameterType.Integer, 
        DefaultValue=70, MinValue=50, MaxValue=100)]
        public int RMIOBL { get; set; }

        [Parameter("RMI OverSold Level", ParameterType.Integer, 
        DefaultValue = 30, MinValue = 0, MaxValue = 50)]
        public int RMIOSL { get; set; }

        #endregion

        #region Outputs

        [Output("RMI", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Aqua)]
        public IIndicatorDataSeries Rmi { get { return _indicator.Rmi; } }

        [Output("RMI OB Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries RMIOBLevel { get; private set; }

        [Output("RMI Mid Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Grey)]
        public IDataSeries RMIMidLevel { get; private set; }

        [Output("RMI OS Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries RMIOSLevel { get; private set; }

        #endregion

        #region Triggers

        [Trigger("RMI OB Zone"), Trend(Symbol.None, OutputColor.Red)]
        public ITriggerDataSeries RMIOBZone { get; set; }

        [Trigger("RMI OS Zone"), Trend(Symbol.None, OutputColor.Blue)]
        public ITriggerDataSeries RMIOSZone { get; set; }

        [Trigger("Long Exit Signal"), Alert("Long exit signal detected!", "others"),
        Graphics(Symbol.Exit, OutputColor.Blue, SymbolLocation.Above)]
        public ITriggerDataSeries LongExitSignal { get; set; }

        [Trigger("Short exit Signal"), Alert("Short exit signal detected!", "others"), 
            Graphics(Symbol.Exit, OutputColor.Red, SymbolLocation.Below)]
        public ITriggerDataSeries ShortExitSignal { get; set; }


        public ITriggerDataSeries LongSetup { get; set; }
        public ITriggerDataSeries ShortSetup { get; set; }

        #endregion

		
        protected override void OnInitialize()
		{
            base.OnInitialize();

            _indicator = CreateIndicator<RelativeMomentumIndexIndicator>(x =>
            {
                x.Price = Price;
                x.RmiPer = RmiPer;
                x.MomPer = MomPer;
            });
			
			// Constant series let the fixed levels go through the same All.Cross calls as the RMI.
			// The mid line is always 50 whatever the parameters are.
			RMIOBLevel = CreateConstantSeries(RMIOBL);
			RMIOSLevel = CreateConstantSeries(RMIOSL);
			RMIMidLevel = CreateConstantSeries(50d);
		}
		
		protected override void OnCalculate(int index)
		{
			// The zone flags are inclusive, so an RMI exactly at a level counts as inside that
			// zone.
			RMIOBZone[index] = Rmi[index] >= RMIOBLevel[index];			
			RMIOSZone[index] = Rmi[index] <= RMIOSLevel[index];
        
			// Argument order sets the direction. L1 passes Rmi first, as the long entry does,
			// while L2–L4 pass a level first for the three long exits.
			bool L1 = All.Cross(Rmi, RMIOSLevel, index);
			bool L2 = All.Cross(RMIOSLevel, Rmi, index);
			bool L3 = All.Cross(RMIOBLevel, Rmi, index);
			bool L4 = All.Cross(RMIMidLevel, Rmi, index);
			
			// S1 is the same test as L3, and S3 is the same as L1. So a bar with a long entry
			// always also satisfies S5, and a bar with a short entry always satisfies L5.
			bool S1 = All.Cross(RMIOBLevel, Rmi, index);
			bool S2 = All.Cross(Rmi, RMIOBLevel, index);
			bool S3 = All.Cross(Rmi, RMIOSLevel, index);
			bool S4 = All.Cross(Rmi, RMIMidLevel, index);
			
			bool L5 = (L2 || L3 || L4);
            bool S5 = (S2 || S3 || S4);
		
			// With no flag set, the entry is just L1. With the long flag set, it is false. With
			// only the short flag set, it is S5 && L1, which reduces to L1 because S3 equals L1.
			// Example: ShortTradeAlert is true and the RMI moves from 28 to 32 with oversold at
			// 30; L1 and S3 both hold, so this bar raises a long entry together with a short exit.
			LongSignal[index] = ((!LongTradeAlert && !ShortTradeAlert) ? L1 != false :(LongTradeAlert ? false : S5==true) && L1);
            // A long exit can only fire while the long flag from the previous bar is set.
            LongExitSignal[index] = (LongTradeAlert ? L5 :false);

			ShortSignal[index] = ((!ShortTradeAlert && !LongTradeAlert) ? S1!=false : (ShortTradeAlert ? false : L5==true) && S1); 
            ShortExitSignal[index] = (ShortTradeAlert ? S5 : false);			

            // This must run after all four signals for this index are written, because the flags
            // are computed from them and the next bar uses the result.
            LongTradeAlert = All.SignalFlag(LongSignal, LongExitSignal, index);
            ShortTradeAlert = All.SignalFlag(ShortSignal, ShortExitSignal, index);
			
            // Orders open only when there is no position on that side and close only when there is
            // one, so repeated entry signals during a trade open nothing more.
            OpenBuy[index] = ((Trading.GetBuyPositionCount() == 0) && LongSignal[index]);
            CloseBuy[index] = ((Trading.GetBuyPositionCount() > 0) && LongExitSignal[index]);

            OpenSell[index] = ((Trading.GetSellPositionCount() == 0) && ShortSignal[index]);
            CloseSell[index] = ((Trading.GetSellPositionCount() > 0) && ShortExitSignal[index]);
		}
	}
}
