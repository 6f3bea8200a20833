/*
 * Signals from the Polarized Fractal Efficiency indicator crossing fixed entry levels.
 * OnInitialize creates the indicator from the Price, Length and Smooth parameters and builds
 * constant series for the zero mid level and the two entry levels. OnCalculate then sets a long
 * setup when Pfe crosses above the long level and a short setup when it crosses below the short
 * level. It turns the setups into signals according to SDS, flags trend by the sign of Pfe and
 * finally calls SetBuySellTriggers. The Pfe output reads through the indicator field, so nothing
 * may be calculated before OnInitialize has run.
 */
#region Imports

using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

#endregion

namespace SolnoTix.Algo.TradingSystems
{
	[TradingSystem("Polarized Fractal Efficiency Cross System",
                   "{90AB3B27-3BD0-4E26-9D32-E9C38DCF1AF9}",
                   Format = "Polarized Fractal Efficiency Cross System\r\n" + 
                            "PFE (%Price%,%length%,%smooth%) = %Pfe%, PFE LL = %PFELL%, PFE SL = %PFESL%", 
                   IsOverlay = false,
                   Description = @"
Overview

This trading system uses the Polarized Fractal Efficiency indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = Polarized Fractal Efficiency crosses above its Long Entry Level

Short Signal = Polarized Fractal Efficiency crosses below its Short Entry Level

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.

")]
    public class PolarizedFractalEfficiencyCrossSystem : ExtendedTradingSystem
    {	

		#region Parameters
	
		/// <summary>
		/// Copied into the indicator in OnInitialize, like the two period counts below.
		/// </summary>
		[Parameter("PFE Price",
                   ParameterType.Enumeration,
				   DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        [Parameter("PFE Periods",
                   ParameterType.Integer,
				   DefaultValue = 10)]
        public int Length { get; set; }

        [Parameter("PFE Smoothing Periods",
                   ParameterType.Integer,
				   DefaultValue = 5)]
        public int Smooth { get; set; }

		/// <summary>
		/// Long level, limited to 0 to 100; with PFELL = 20, Pfe rising from 15 on one bar to 25 on
		/// the next crosses the level and sets a long setup.
		/// </summary>
		[Parameter("PFE Long Entry Level",
                   ParameterType.Integer,
				   DefaultValue = 0,
				   MinValue = 0,
				   MaxValue = 100)]
        public int PFELL { get; set; }

		/// <summary>
		/// Short level, limited to -100 to 0; with both levels at their default of 0, the long and
		/// short setups both test crossings of the zero line.
		/// </summary>
		[Parameter("PFE Short Entry Level", 
                   ParameterType.Integer,
				   DefaultValue = 0,
				   MinValue = -100,
				   MaxValue = 0)]
        public int PFESL { get; set; }

		/// <summary>
		/// With the default AlertForAll, every setup passes through as a signal; other values
		/// filter each setup through All.SignalRemove against the opposite setup.
		/// </summary>
		[Parameter("Method for Generating Signals",  
                   ParameterType.Enumeration,
				   DefaultValue = SignalMethod.AlertForAll)]
        public SignalMethod SDS { get; set; }

		#endregion

		
		#region Indicator

		/// <summary>
		/// Created in OnInitialize; the Pfe property dereferences it on each access.
		/// </summary>
		private PolarizedFractalEfficiencyIndicator _indicator;

				
		#endregion


		#region Outputs

		[Output("PFE", 
                Style = LineStyle.Solid, 
                Thickness = 1, 
                Color = OutputColor.DarkBlue)]
		public IIndicatorDataSeries Pfe { get { return _indicator.Pfe; } }

        /// <summary>
        /// Constant 0, used only for the trend flags.
        /// </summary>
        [Output("PFE Mid Level", 
                Style = LineStyle.Dash, 
                Thickness = 1, 
                Color = OutputColor.Black)]
        public IDataSeries PfeMidLevel { get; private set; }

		/// <summary>
		/// Built from PFELL once in OnInitialize, so the line holds the value the parameter had
		/// then.
		/// </summary>
		[Output("PFE Long Entry Level",
                Style = LineStyle.Dash,
                Thickness = 1,
                Color = OutputColor.Blue)]
		public IDataSeries PFELLevel { get; private set; }
		
		
		[Output("PFE Short Entry Level", 
                Style = LineStyle.Dash, 
                Thickness = 1, 
                Color = OutputColor.Blue)]
		public IDataSeries PFESLevel { get; private set; }

		#endregion


		#region Triggers
		
		[Trigger("PFE Long Trend")]
		[Trend(Symbol.ArrowUp, OutputColor.Blue)]		                   
        public ITriggerDataSeries PfeLongTrend { get; set; }

		[Trend(Symbol.ArrowDown, OutputColor.Red)]		                   
		[Trigger("PFE Short Trend")]
        public ITriggerDataSeries PfeShortTrend { get; set; }


		#endregion


		#region Internal Dataseries (not exposed as Outputs)
			
		/// <summary>
		/// Raw cross setups, kept as series because All.SignalRemove takes whole series rather than
		/// single values.
		/// </summary>
		public ITriggerDataSeries LongSetup { get; set; }
		
		public ITriggerDataSeries ShortSetup { get; set; }
		
		#endregion


        /// <summary>
        /// Base initialization runs first, then the indicator and the three constant lines are
        /// created; OnCalculate reads all of them.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();

		   //
		   // Create the PFE indicator instance.
           // Assign it's parameters using an an anonymous lamda.
		   //

			_indicator = CreateIndicator<PolarizedFractalEfficiencyIndicator>(i =>
			{
				// Parameters are copied once, at creation.
				i.Price = Price;
				i.Length = Length;
				i.Smooth = Smooth;
			});

			PfeMidLevel    = CreateConstantSeries(0);

			PFELLevel      = CreateConstantSeries(PFELL);

			PFESLevel      = CreateConstantSeries(PFESL);
        }

        protected override void OnCalculate(int index)
        {
			// Initial Setup Signals
			LongSetup[index]   = All.Cross(Pfe, PFELLevel, index);
			// Arguments are reversed from the long test, so this is Pfe crossing below the short
			// level.
			ShortSetup[index]  = All.Cross(PFESLevel, Pfe, index);

			// The setups for this index must already be written before this step reads them.
			LongSignal[index] = If(SDS == SignalMethod.AlertForAll,
			                       LongSetup[index], 
			                       All.SignalRemove(LongSetup, ShortSetup, index));

			ShortSignal[index] = If(SDS == SignalMethod.AlertForAll,
			                        ShortSetup[index], 
			                        All.SignalRemove(ShortSetup, LongSetup, index));

			// Trend follows Pfe's sign against the mid level, independent of the entry levels; a
			// value of exactly 0 sets neither flag.
			PfeLongTrend[index] = Pfe[index] > PfeMidLevel[index];
			PfeShortTrend[index] = Pfe[index] < PfeMidLevel[index];

        	// Runs last, so it sees this bar's signals and trend flags.
        	SetBuySellTriggers(index);
        }
    }
}
