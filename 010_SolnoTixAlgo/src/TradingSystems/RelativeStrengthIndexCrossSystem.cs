/*
 * Generates long and short RSI entry signals when the RSI crosses two configurable levels, then
 * lets SetBuySellTriggers turn them into order triggers. OnInitialize builds the RSI indicator
 * from pr and tpr and creates constant series for the entry levels and for fixed reference lines
 * at 70, 30 and 50. On each bar OnCalculate writes the setups first, then the signals that read
 * them, and then calls SetBuySellTriggers. SDS chooses whether every setup becomes a signal or
 * whether each side's setups go through All.SignalRemove together with the opposite side's setups.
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

    
    [TradingSystem("Relative Strength Index (RSI) Cross System", "{DC88ADDB-564C-4781-8E17-B2C6210265BC}",
        IsOverlay = false,
        Format = "Relative Strength Index (RSI) Cross System\r\nRSI (%pr%,%tpr%) = %RSIndex%, RSI LL = %RSILL%, RSI SL = %RSISL%", 
        Description = "Overview\r\n\r\nThis trading system uses the Relative Strength Index (RSI) indicator to generate signals for potential trading opportunities.\r\n\r\nThe signals are generated using the following logic:\r\n\r\nLong Signal = RSI crosses above its Long Entry Level\r\n\r\nShort Signal = RSI crosses below its Short Entry Level\r\n\r\nYou can choose to have the trading system generate all of its potential trading signals or to only generate signals like an \"always in the market\" system.\r\n\r\nNote: This system`s Auto-Trade mode will always attempt to request orders based on the \"always in the market\" method of generating signals to help ensure that only one position is open at any given time even if the option to \"Alert for ALL Signals\" is in use.\r\n")]
    public class RelativeStrengthIndexCrossSystem : ExtendedTradingSystem
	{

        #region Fields

            /// <summary>
            /// Set in OnInitialize. RSIndex reads through it, so the outputs only work after
            /// initialization.
            /// </summary>
            private RelativeStrengthIndexIndicator _indicator;

        #endregion
       



		#region Parameters

            [Parameter("RSI Price", ParameterType.Enumeration,
            DefaultValue = DataSeriesType.Close)]
            public DataSeriesType pr { get; set; }

            [Parameter("RSI Periods", ParameterType.Integer, DefaultValue = 14,
                MinValue = 1, MaxValue = 9999)]
            public int tpr { get; set; }

            /// <summary>
            /// The long level ranges from 50 to 100 and the short level from 0 to 50, and both
            /// default to 50. With the defaults, the two setups test the same line from opposite
            /// directions.
            /// </summary>
            [Parameter("RSI Long Entry Level", ParameterType.Integer,
                DefaultValue = 50, MinValue = 50, MaxValue = 100)]
            public int RSILL { get; set; }

            [Parameter("RSI Short Entry Level", ParameterType.Integer, 
                DefaultValue = 50, MinValue = 0, MaxValue = 50)]
            public int RSISL { get; set; }

            [Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = AlertMethod.AlertForAllSignals)]
            public AlertMethod SDS { get; set; }

			#endregion
			
        #region Outputs

            [Output("RSI", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Aqua)]
            public IIndicatorDataSeries RSIndex { get { return _indicator.RsIndex; } }

            [Output("RSI Long Entry Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Blue)]
            public IDataSeries RSILLevel { get; private set; }

            [Output("RSI Short Entry Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Blue)]
            public IDataSeries RSISLevel { get; private set; }

            [Output("RSI OB Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
            public IDataSeries RSIOBLevel { get; private set; }

            [Output("RSI Mid Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Grey)]
            public IDataSeries RSIMidLevel { get; private set; }

        [Output("RSI OS Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
			public IDataSeries RSIOSLevel { get; private set; }

		#endregion

        #region Triggers

            public ITriggerDataSeries LongSetup { get; set; }
            public ITriggerDataSeries ShortSetup { get; set; }

        #endregion

		protected override void OnInitialize()
		{
            base.OnInitialize();

            _indicator = CreateIndicator<RelativeStrengthIndexIndicator>(indicator =>
            {
                indicator.Price = pr;
                indicator.Tpr = tpr;
            });
 
			// These three lines are fixed at 70, 30 and 50 and serve only as outputs. No signal in
			// OnCalculate compares against them.
			RSIOBLevel = CreateConstantSeries(70.0);
			RSIOSLevel = CreateConstantSeries(30.0);
			RSIMidLevel = CreateConstantSeries(50.0);
			RSILLevel = CreateConstantSeries(RSILL);	
			RSISLevel = CreateConstantSeries(RSISL);
		}
		
		protected override void OnCalculate(int index)
		{
			// LongSetup passes RSIndex first and ShortSetup passes the level first, so the two
			// setups test crosses in opposite directions.
			LongSetup[index] = All.Cross(RSIndex, RSILLevel, index);
			ShortSetup[index] = All.Cross(RSISLevel, RSIndex, index);

            // Any SDS value other than AlertForAllSignals sends the setups through
            // All.SignalRemove, with the argument order swapped between the long and short calls.
            // Both setups must already be written for this index.
            LongSignal[index] = (SDS == AlertMethod.AlertForAllSignals) ? LongSetup[index] : All.SignalRemove(LongSetup, ShortSetup, index);
            ShortSignal[index] = (SDS == AlertMethod.AlertForAllSignals) ? ShortSetup[index] : All.SignalRemove(ShortSetup, LongSetup, index);

            // Runs last so that it sees both signals for this index.
            SetBuySellTriggers(index);
        }
	}
}
