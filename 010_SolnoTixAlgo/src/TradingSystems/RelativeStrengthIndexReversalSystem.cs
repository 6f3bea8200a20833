/*
 * Turns an RSI series into long and short entry and exit signals using overbought, oversold and
 * mid-level crosses, and then into buy and sell order triggers. OnInitialize builds the RSI
 * indicator from pr and tpr and creates constant series for the two configurable levels and a
 * fixed mid line at 50. OnCalculate first marks the zones, then computes the eight cross tests and
 * the four signals. Next it updates LongTradeAlert and ShortTradeAlert, which the following bar
 * reads, so bars must be processed in ascending order. Finally it sets the order triggers from the
 * position counts that Trading reports.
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



    [TradingSystem("Relative Strength Index (RSI) Reversal System", "{7AFE4FCF-14A7-4E23-80A3-9FE55D84B23B}",
        IsOverlay = false,
        Format = "Relative Strength Index (RSI) Reversal System\r\nRSI (%pr%,%tpr%) = %RSIndex%, RSI OB/OS Levels = %RSIOBL% / %RSIOSL%", 
        Description = "Overview\r\n\r\nThis trading system uses the Relative Strength Index (RSI) indicator to generate signals for potential trading opportunities.\r\n\r\nThe signals are generated using the following logic:\r\n\r\nLong Entry = RSI crosses above its OverSold Level\r\n\r\nLong Exit = RSI crosses below its OverBought Level, its Mid Level, or its OverSold Level\r\n\r\nShort Entry = RSI crosses below its OverBought Level\r\n\r\nShort Exit = RSI crosses above its OverSold Level, its Mid Level, or its OverBought Level\t\r\n")]
	public class RelativeStrengthIndexReversalSystem : TradableTradingSystem, INotAlwaysInTheMarket
	{

        #region Fields

            /// <summary>
            /// Created in OnInitialize. RSIndex reads through it, so the outputs and OnCalculate
            /// only work after initialization.
            /// </summary>
            private RelativeStrengthIndexIndicator _indicator;

            /// <summary>
            /// LongTradeAlert and ShortTradeAlert are written by All.SignalFlag at the end of each
            /// OnCalculate and read by the next call. A set long flag blocks new long entries and
            /// lets long exits fire, and the short flag does the same for the short side.
            /// </summary>
            private bool LongTradeAlert;
            private bool ShortTradeAlert;

        #endregion

        #region Parameters

            [Parameter("RSI Price", ParameterType.Enumeration, 
            DefaultValue = DataSeriesType.Close)]
            public DataSeriesType pr { get; set; }

            [Parameter("RSI Periods", ParameterType.Integer, DefaultValue = 14,
            MinValue = 1, MaxValue = 9999)]
            public int tpr { get; set; }

            /// <summary>
            /// The overbought level ranges from 50 to 100 and the oversold level from 0 to 50, so
            /// the fixed mid line at 50 always lies between them.
            /// </summary>
            [Parameter("RSI OverBought Level", ParameterType.Integer, 
            DefaultValue = 70, MinValue = 50, MaxValue = 100)]
            public int RSIOBL { get; set; }

            [Parameter("RSI OverSold Level", ParameterType.Integer, 
            DefaultValue = 30, MinValue = 0, MaxValue = 50)]
            public int RSIOSL { get; set; }

        #endregion

        #region Outputs

            [Output("RSI", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Aqua)]
            public IIndicatorDataSeries RSIndex { get { return _indicator.RsIndex; } }

            [Output("RSI OB Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
            public IDataSeries RSIOBLevel { get; private set; }

            [Output("RSI Mid Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Grey)]
            public IDataSeries RSIMidLevel { get; private set; }

            [Output("RSI OS Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
            public IDataSeries RSIOSLevel { get; private set; }

        #endregion

        #region Triggers

            [Trigger("RSI OB Zone"), Trend(Symbol.Exclamation, OutputColor.Red, SymbolColor = OutputColor.Red,
            Pattern = FillPatern.Solid)]
            public ITriggerDataSeries RSIOBZone { get; set; }

            [Trigger("RSI OS Zone"), Trend(Symbol.Exclamation, OutputColor.Blue, SymbolColor = OutputColor.Blue,
                Pattern = FillPatern.Solid)]
            public ITriggerDataSeries RSIOSZone { get; set; }

            [Trigger("Long Entry Signal"), Graphics(Symbol.ArrowUp, OutputColor.Blue, 
                SymbolLocation.Below, SymbolSize = SymbolSize.Normal),
            Alert("Long entry signal detected! The RSI crossed above its OverSold Level.", "others")]
            public ITriggerDataSeries LongEntrySignal { get; set; }

            [Trigger("Long Exit Signal"), Graphics(Symbol.Exit, OutputColor.Blue, 
                SymbolLocation.Above, SymbolSize = SymbolSize.Normal),
            Alert("Long exit signal detected! The RSI crossed below its OverBought Level, Mid Level, or OverSold Level.", "others")]
            public ITriggerDataSeries LongExitSignal { get; set; }

            [Trigger("Short Entry Signal"), Graphics(Symbol.ArrowDown, OutputColor.Red, 
                SymbolLocation.Above, SymbolSize = SymbolSize.Normal),
            Alert("Short entry signal detected! The RSI crossed below its OverBought Level.", "others")] 
            public ITriggerDataSeries ShortEntrySignal { get; set; }

            [Trigger("Short Exit Signal"), Graphics(Symbol.Exit, OutputColor.Red, 
                SymbolLocation.Below, SymbolSize = SymbolSize.Normal), 
            Alert("Short exit signal detected! The RSI crossed above its OverSold Level, Mid Level, or OverBought Level.", "others")]
            public ITriggerDataSeries ShortExitSignal { get; set; }

        #endregion

		
		protected override void OnInitialize()
		{
            base.OnInitialize();

            _indicator = CreateIndicator<RelativeStrengthIndexIndicator>(indicator =>
            {
                indicator.Price = pr;
                indicator.Tpr = tpr;
            });

			// Constant series let the levels go through the same All.Cross calls as the RSI
			// series.
			RSIOBLevel = CreateConstantSeries(RSIOBL);
			RSIOSLevel = CreateConstantSeries(RSIOSL);
			RSIMidLevel = CreateConstantSeries(50.0);
		}
		
		protected override void OnCalculate(int index)
		{
            // The zone flags are inclusive, so an RSI exactly equal to the level counts as inside
            // the zone.
            RSIOBZone[index] = (RSIndex[index].GreaterOrEqual(RSIOBLevel[index])).ToBool();
            RSIOSZone[index] = (RSIndex[index].LessOrEqual(RSIOSLevel[index])).ToBool();

			// Argument order sets the direction. L1 passes RSIndex first, as the long entry does,
			// while L2–L4 pass a level first for the three long exits.
			bool L1 = All.Cross(RSIndex, RSIOSLevel, index);
			bool L2 = All.Cross(RSIOSLevel, RSIndex, index);
			bool L3 = All.Cross(RSIOBLevel, RSIndex, index);
			bool L4 = All.Cross(RSIMidLevel, RSIndex, index);
			
			// S1 is the same test as L3, and S3 is the same as L1. So a long entry always also
			// satisfies S5, and a short entry always satisfies L5.
			bool S1 = All.Cross(RSIOBLevel, RSIndex, index);
			bool S2 = All.Cross(RSIndex, RSIOBLevel, index);
			bool S3 = All.Cross(RSIndex, RSIOSLevel, index);
			bool S4 = All.Cross(RSIndex, RSIMidLevel, index);

            bool L5 = (L2 || L3 || L4);
            bool S5 = (S2 || S3 || S4);
		
			// With neither flag set, the entry equals L1. With the long flag set, it is false.
			// With only the short flag set, it is S5 && L1, which equals L1 because S3 equals L1.
			// Example: ShortTradeAlert is true and the RSI goes from 29 to 31 with oversold at 30;
			// L1 and S3 hold, so this bar raises a long entry and a short exit together.
			LongEntrySignal[index] = ((!LongTradeAlert && !ShortTradeAlert) ? L1 != false :(LongTradeAlert ? false : S5) && L1);
            // A long exit fires only while the long flag from the previous bar is set, and any of
            // the three downward crosses triggers it.
            LongExitSignal[index] = (LongTradeAlert ? L5 :false);
		
			// Mirrors the long entry. Because S1 equals L3, which is part of L5, the short-flag
			// branch reduces to S1.
			ShortEntrySignal[index] = ((!ShortTradeAlert && !LongTradeAlert) ? S1!=false : (ShortTradeAlert ? false : L5) && S1); 
            ShortExitSignal[index] = (ShortTradeAlert ? S5 : false);			
            
            // Must follow all four signal writes for this index, since the flags come from them
            // and carry over to the next bar.
            LongTradeAlert = All.SignalFlag(LongEntrySignal, LongExitSignal, index); 
            ShortTradeAlert = All.SignalFlag(ShortEntrySignal, ShortExitSignal, index);

            // Buys open only when no buy position exists and close only when one does, so a second
            // long entry during a trade adds no order. The sell side follows the same rule.
            OpenBuy[index] = ((Trading.GetBuyPositionCount() == 0) && LongEntrySignal[index]);
            CloseBuy[index] = ((Trading.GetBuyPositionCount() > 0) && LongExitSignal[index]);

            OpenSell[index] = ((Trading.GetSellPositionCount() == 0) && ShortEntrySignal[index]);
            CloseSell[index] = ((Trading.GetSellPositionCount() > 0) && ShortExitSignal[index]);

		}
	}
}
