/*
 * Generates breakout signals from the PPO histogram supplied by
 * PercentagePriceOscillatorHistogramBase. On each bar OnCalculate writes the histogram's highest
 * and lowest values over the LBP bars before the current one. It flags a long breakout when the
 * histogram crosses above that high and a short one when it crosses below that low. If
 * PriceConfirmation is Yes, the breakout is held back until Close crosses the breakout bar's High
 * or Low within a short window. The setups become LongSignal and ShortSignal according to SDS, and
 * SetBuySellTriggers runs last on the finished values.
 */
#region Imports

using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

#endregion

namespace SolnoTix.Algo.TradingSystems
{
	[TradingSystem("Percentage Price Oscillator Histogram High / Low Breakout System", 
                   "{E6EA9CBA-E665-4481-9756-C6384AC195D7}",
                   Format = "PPO Histogram High / Low Breakout System\r\n" + 
                   	        "PPO = %PPO%, Signal = %PPO_Signal%, Histogram = %PPO_Histogram%\r\n" +
                   	        "PPO HHV (%LBP%) = %PPOHHV%, PPO LLV (%LBP%) = %PPOLLV%",
                   IsOverlay = true,
                   Description = @"
Overview

This trading system uses the Percentage Price Oscillator (PPO) to generate trading signals.

Long Signal = PPO Histogram crosses above its highest high value of the previous n-bars; an optional price confirmation setting is available - if used the Close price must cross above the High price of the breakout bar within the following 2 bars

Short Signal = PPO Histogram crosses below its lowest low value of the previous n-bars; an optional price confirmation setting is available - if used the Close price must cross below the Low price of the breakout bar within the following 2 bars

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.

")]
   	public class PercentagePriceOscillatorHistogramHighLowBreakoutSystem : PercentagePriceOscillatorHistogramBase
	{

		#region Parameters

		// Number of earlier bars scanned for the histogram's highest and lowest values; with the
		// default 20, the HHV at a bar covers the 20 bars before it, not the bar itself.
		[Parameter("PPO High/Low Lookback Periods", 
        		   ParameterType.Integer,
                   Order = 10,
        		   DefaultValue = 20,
        		   MinValue = 1,
        		   MaxValue = 9999)]
		public int LBP { get; set; }

		// When No, the histogram breakout alone is the setup; when Yes, a setup also needs Close
		// to cross the breakout bar's High (long) or Low (short) while the confirmation window is
		// still open.
		[Parameter("Require Price Confirmation of Breakout?", 
        		   ParameterType.Enumeration,
                   Order = 11,
        		   DefaultValue = YesNo.No)]
		public YesNo PriceConfirmation { get; set; }

		#endregion

		#region Triggers

		[Trigger("Long Signal"),
         Alert("Long signal detected! PPO Histogram has broken out above its HHV.",
               "others"),         
         Graphics(Symbol.ArrowUp,
                  OutputColor.DarkGreen, 
                  SymbolLocation.Below)]
		public override ITriggerDataSeries LongSignal
		{
			get
			{
				return base.LongSignal;
			}
			set
			{
				base.LongSignal = value;
			}
		}

		[Trigger("Short Signal"),
         Alert("Short signal detected! PPO Histogram has broken out below its LLV.",
               "others"),         
         Graphics(Symbol.ArrowDown,
                  OutputColor.DarkPink, 
                  SymbolLocation.Above)]
		public override ITriggerDataSeries ShortSignal
		{
			get
			{
				return base.ShortSignal;
			}
			set
			{
				base.ShortSignal = value;
			}
		}

		#endregion

		#region Outputs

		// Each value is the level the histogram must cross on that bar, drawn dashed in group Fr1
		// with the histogram.
		[Output("PPO Histogram HHV", 
                GroupName = "Fr1",
                Style = LineStyle.Dash, 
                Thickness = 1, 
                Color = OutputColor.Blue)]		
		public IIndicatorDataSeries PPOHHV { get; set; }

		[Output("PPO Histogram LLV", 
                GroupName = "Fr1",
                Style = LineStyle.Dash, 
                Thickness = 1, 
                Color = OutputColor.Red)]		
		public IIndicatorDataSeries PPOLLV { get; set; }

		#endregion

		#region Price Confirmation Series	

		// Holds the breakout bar's High only while a confirmation window is open and confirmation
		// is on, and NaN otherwise, so it draws only around recent breakouts; it is the line Close
		// must cross for a long setup.
		[Output("Long Signal PCL", 
                Style = LineStyle.Solid, 
                Thickness = 2, 
                Color = OutputColor.DarkGreen)]		
		public IIndicatorDataSeries LongEntryCond3_PCL { get; set; }

		[Output("Short Signal PCL", 
                Style = LineStyle.Points, 
                Thickness = 2, 
                Color = OutputColor.DarkPink)]		
		public IIndicatorDataSeries ShortEntryCond3_PCL { get; set; }
	
		#endregion

		#region Internal Dataseries (not exposed as Outputs)

		// Price series for confirmation, created in OnInitialize, so OnCalculate depends on that
		// having run first.
		private IDataSeries _c;
		private IDataSeries _h;
		private IDataSeries _l;
		// Raw histogram breakout flags before any price confirmation, kept as series so BarsSince
		// and ValueWhen can look back to the latest breakout.
		public ITriggerDataSeries LongEntryCond1 { get; set; }
        public ITriggerDataSeries ShortEntryCond1 { get; set; }
		
		#endregion		

		// Base initialization runs first, then the High, Close and Low series are created for the
		// confirmation checks.
		protected override void OnInitialize()
		{
			base.OnInitialize();
			_h = CreateSeries(DataSeriesType.High);
			_c = CreateSeries(DataSeriesType.Close);
			_l = CreateSeries(DataSeriesType.Low);
		}

		protected override void OnCalculate(int index)
		{
			// The HHV written here is taken from index + 1, so the histogram is compared with the
			// highest value of the n bars before this one. Including the current bar would mean a
			// cross above it could never happen.
			PPOHHV[index] = All.HHV(PPO_Histogram, index + 1, LBP);
			
			// Mirror of the HHV step: the lowest histogram value of the LBP bars before this one.
			PPOLLV[index] = All.LLV(PPO_Histogram, index + 1, LBP);

			// Long breakout: the histogram crosses above the prior-bars HHV on this bar.
			LongEntryCond1[index] = All.Cross(PPO_Histogram, PPOHHV, index);
			// True while All.BarsSince reports at most 2 bars since the latest long breakout flag;
			// this bounds the confirmation window.
			var barCountLong = All.BarsSince(LongEntryCond1, index) <= 2;
			// Inside the window with confirmation on, the level is the High at the most recent bar
			// where LongEntryCond1 was true, found by ValueWhen; otherwise NaN leaves a gap in the
			// line.
			LongEntryCond3_PCL[index] =	If(barCountLong && PriceConfirmation == YesNo.Yes,
                                       All.ValueWhen(_h, index, 1, i => LongEntryCond1[i]),
                                       double.NaN);
			// Close crossing above that level is the price confirmation.
			var LongEntryCond3 = All.Cross(_c, LongEntryCond3_PCL, index);
			// With confirmation off, the raw breakout is the setup; with it on, the setup needs
			// both an open window and the Close cross, so a breakout whose window passes without a
			// cross never becomes a setup.
			LongSetup[index] = If(PriceConfirmation == YesNo.No, LongEntryCond1[index],
			                      (barCountLong == false ? false : LongEntryCond3));
			
			// Arguments are swapped relative to the long case, making this the histogram crossing
			// below the prior-bars LLV; the short side then repeats the window, the Low level and
			// the Close-below-Low confirmation.
			ShortEntryCond1[index] = All.Cross(PPOLLV, PPO_Histogram, index);
			var barCountShort = All.BarsSince(ShortEntryCond1, index) <= 2;
			ShortEntryCond3_PCL[index] = If(barCountShort && PriceConfirmation == YesNo.Yes,
                                        All.ValueWhen(_l, index, 1, i => ShortEntryCond1[i]),
                                        double.NaN);
			var ShortEntryCond3 = All.Cross(ShortEntryCond3_PCL, _c, index);
			ShortSetup[index] = If(PriceConfirmation == YesNo.No, ShortEntryCond1[index],
			                       (barCountShort == false ? false : ShortEntryCond3));
			
			// AlertForAll passes each setup straight through; any other SDS value filters the long
			// setup through All.SignalRemove against the short setup series, and the next line
			// does the reverse.
			LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], All.SignalRemove(LongSetup, ShortSetup, index));
			ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], All.SignalRemove(ShortSetup, LongSetup, index));

			// Runs after both signals for this index are written, so it reads this bar's final
			// values.
			SetBuySellTriggers(index);
		}
	}
}
