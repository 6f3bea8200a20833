using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Data.TradingSystems
{
	/// <summary>
	///  <see cref="DarvasBoxBreakoutSystem"/> trading system.
	/// </summary>
	/// <remarks>	
	/// <para><b>Overview</b></para>
	///<para>This trading system uses the Darvas Box to generate signals for potential trading opportunities.</para>
	///<para>The signals are generated using the following logic:</para>
	///<para>Long Signal = Price breaks out above the Top Darvas Box; an optional price confirmation setting is
	///available - if used the Close price must cross above the High price of the breakout bar within the following 2 bars</para>
	///<para>Short Signal = Price breaks out below the Bottom Darvas Box; an optional price confirmation setting is
	/// available - if used the Close price must cross below the Low price of the breakout bar within the following 2 bars</para>
	///<para>You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an "always in the market" system.</para>
	/// 	<para>Note: This system`s Auto-Trade mode will always attempt to request orders based on the "always in the market" method of generating signals to help ensure that only one position is open at any given time even if the option to "Alert for ALL Signals" is in use.</para>
	///	
	/// </remarks>
	[TradingSystem("Darvas Box Breakout System", "{29266755-1B2F-4125-81BD-34564D417E06}", IsOverlay = true, Description = @"
Overview

This trading system uses the Darvas Box to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = Price breaks out above the Top Darvas Box; an optional price confirmation setting is available - if used the Close price must cross above the High price of the breakout bar within the following 2 bars

Short Signal = Price breaks out below the Bottom Darvas Box; an optional price confirmation setting is available - if used the Close price must cross below the Low price of the breakout bar within the following 2 bars

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.
	
", Format = @"Darvas Box Breakout System
Darvas Box Top / Bottom (%Period%) = %TopBox% / %BottomBox%")]
	public class DarvasBoxBreakoutSystem : ExtendedTradingSystem
	{
		#region Fields
        private DarvasBoxIndicator _indicator;
		private IDataSeries _h;
		private IDataSeries _c;
		private IDataSeries _l;
		#endregion

		#region Parameters
		/// <summary>
		/// Also sets the Darvas box lookback passed to the indicator in OnInitialize.
		/// </summary>
		[Parameter("Darvas Box Periods", ParameterType.Integer, MinValue = 1, DefaultValue = 20)]		
		public int Period { get; set; }

		[Parameter("Require Price Confirmation of Breakout?", ParameterType.Enumeration, DefaultValue = YesNo.No)]
		public YesNo PriceConfirmation { get; set; }

		[Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlwaysInTheMarket)]
		public SignalMethod SDS { get; set; }
		#endregion

		#region Outputs 
			[Output("Top Box", Style = LineStyle.Solid, Color = OutputColor.Blue, Thickness = 2)]
			public IIndicatorDataSeries TopBox
			{
				get { return _indicator.TopBox; }
			}

			[Output("Bottom Box", Style = LineStyle.Solid, Color = OutputColor.Red, Thickness = 2)]
			public IIndicatorDataSeries BottomBox
			{
				get { return _indicator.BottomBox; }
			}

			/// <summary>
			/// Plotted only while a confirmation level is active, and NaN elsewhere.
			/// </summary>
			[Output("Long Signal PCL", Style = LineStyle.Points, Color = OutputColor.Green, Thickness = 2)]
			public IIndicatorDataSeries LongEntryCond3_PCL { get; set; }

			[Output("Short Signal PCL", Style = LineStyle.Points, Color = OutputColor.Orange, Thickness = 2)]
			public IIndicatorDataSeries ShortEntryCond3_PCL { get; set; }
		#endregion
		
		#region Triggers
		
			/// <summary>
			/// Overrides the base signal series to attach an alert to each signal.
			/// </summary>
			[Trigger("Long Signal")]
			[Alert("Long signal detected!", "others")]  
			public override ITriggerDataSeries LongSignal { get; set; }

			[Trigger("Short Signal")]
			[Alert("Short signal detected!", "others")]  
			public override ITriggerDataSeries ShortSignal { get; set; }

			public ITriggerDataSeries LongEntryCond1 { get; set; }

			public ITriggerDataSeries ShortEntryCond1 { get; set; }

			public ITriggerDataSeries LongSetup { get; set; }
			
			public ITriggerDataSeries ShortSetup { get; set; }
		#endregion	

		#region Methods

		protected override void OnInitialize()
		{
			base.OnInitialize();

            _indicator = CreateIndicator<DarvasBoxIndicator>(e =>
            {
				e.Period = Period;
            });
			
			// Price series are created once here so that OnCalculate can index them per bar.
			_h = CreateSeries(DataSeriesType.High);
			_l = CreateSeries(DataSeriesType.Low);
			_c = CreateSeries(DataSeriesType.Close);

		}

		protected override void OnCalculate(int index)
		{
			// A breakout is the bar where the close crosses the top box, not a bar that merely
			// closes above it.
			LongEntryCond1[index] = All.Cross(_c, TopBox, index);

			// True on the breakout bar (0 bars since) and on the next two bars (1 and 2), giving a
			// three-bar confirmation window.
			var isInLongConfirmationWindow = All.BarsSince(LongEntryCond1, index) <= 2;

			// Takes the high of the most recent breakout bar as the confirmation level. Outside
			// the window, or when confirmation is off, the value is NaN, so no line is plotted and
			// no cross can occur against it.
			LongEntryCond3_PCL[index] = If((isInLongConfirmationWindow) && (PriceConfirmation == YesNo.Yes), All.ValueWhen(_h, index, 1, (i => LongEntryCond1[i])), double.NaN);

			//long condition price confirm - close above high price of breakout bar
			var closeCrossedAboveBreakoutHigh = All.Cross(_c, LongEntryCond3_PCL, index);

			// Without confirmation the raw breakout is the setup. With confirmation the breakout
			// bar alone is not enough, and the close must also cross the breakout high within the
			// window.
			LongSetup[index] = If(PriceConfirmation == YesNo.No, LongEntryCond1[index], isInLongConfirmationWindow && closeCrossedAboveBreakoutHigh);


			// Arguments are reversed relative to the long side, so this detects the close crossing
			// below the bottom box.
			ShortEntryCond1[index] = All.Cross(BottomBox, _c, index);

			// short condition: within 2 bars since the close crossed under the bottom box
			var isInShortConfirmationWindow = All.BarsSince(ShortEntryCond1, index) <= 2;

			// short condition price confirm - low price of breakout bar
			ShortEntryCond3_PCL[index] = If((isInShortConfirmationWindow) && (PriceConfirmation == YesNo.Yes), All.ValueWhen(_l, index, 1, (i => ShortEntryCond1[i])), double.NaN);

			//short condition price confirm
			var closeCrossedBelowBreakoutLow = All.Cross(ShortEntryCond3_PCL, _c, index);

			// Mirrors the long setup so both sides apply the same confirmation rule.
			ShortSetup[index] = If(PriceConfirmation == YesNo.No, ShortEntryCond1[index], isInShortConfirmationWindow && closeCrossedBelowBreakoutLow);
		

			// Same signal-method handling as the other systems: pass setups through, or filter
			// them with All.SignalRemove.
			LongSignal[index] = If(SDS == SignalMethod.AlwaysInTheMarket, All.SignalRemove(LongSetup, ShortSetup, index), LongSetup[index]);

			ShortSignal[index] = If(SDS == SignalMethod.AlwaysInTheMarket, All.SignalRemove(ShortSetup, LongSetup, index), ShortSetup[index]);
		
			// apply buy / sell triggers
			SetBuySellTriggers(index);

		}

		#endregion
	}
}
