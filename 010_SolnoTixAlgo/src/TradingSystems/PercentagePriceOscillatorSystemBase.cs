/*
 * Shared base for the PPO line-cross systems. It exposes the PPO, signal line and histogram from
 * the indicator held by the base class as outputs, and adds a constant zero line. It also declares
 * the long and short trend triggers and the signal triggers with their arrows and alerts. It
 * declares no OnCalculate, so subclasses fill LongSignal, ShortSignal and both trend series on
 * each bar; OnInitialize must run first so the zero line exists.
 */
#region Imports

using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;


#endregion

namespace SolnoTix.Algo.TradingSystems
{
	public class PercentagePriceOscillatorSystemBase : PercentagePriceOscillatorBase
	{

		#region Outputs

		/// <summary>
		/// Read-through properties: each access returns a series from Indicator, with no storage in
		/// this class.
		/// </summary>
		[Output("PPO", 
                Style = LineStyle.Solid, 
                Thickness = 1, 
                Color = OutputColor.DarkBlue)]		
		public IIndicatorDataSeries PPO { get { return Indicator.Ppo; } }

		[Output("PPO (Signal Line)", 
                Style = LineStyle.Solid, 
                Thickness = 1, 
                Color = OutputColor.DarkRed)]		
		public IIndicatorDataSeries PPO_Signal { get { return Indicator.PpoSignal; } }
		
		[Output("PPO (Histogram)", 
                Style = LineStyle.Histogram, 
                Thickness = 1, 
                Color = OutputColor.Aqua)]		
		public IIndicatorDataSeries PPO_Histogram { get { return Indicator.PpoHistogram; } }
		
		/// <summary>
		/// Constant zero series created once in OnInitialize; the private setter keeps subclasses
		/// from replacing it, and the zero-cross system compares PPO with it.
		/// </summary>
		[Output("PPO (Zero Line)",  
                Style = LineStyle.Dash, 
                Thickness = 1, 
                Color = OutputColor.Black)]
		public IDataSeries PPO_ZeroLine { get; private set; }
	
		#endregion




		#region Triggers

		/// <summary>
		/// Trend flags set each bar by subclasses; what they compare depends on the subclass, PPO
		/// against its signal line or against zero.
		/// </summary>
		[Trigger("PPO Long Trend")]
		[Trend(Symbol.ArrowUp, 
               OutputColor.DarkBlue)]		                   
        public ITriggerDataSeries PpoSignalLongTrend { get; set; }

		[Trend(Symbol.ArrowDown, 
               OutputColor.DarkRed)]		                   
		[Trigger("PPO Short Trend")]
        public ITriggerDataSeries PpoSignalShortTrend { get; set; }

		/// <summary>
		/// This override only attaches the arrow and alert attributes; storage stays in the base
		/// property.
		/// </summary>
		[Trigger("Long Signal"),
         Graphics(Symbol.ArrowUp,
                  OutputColor.DarkBlue, 
                  SymbolLocation.Below),
         Alert( "Long signal detected!",
               "others")]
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
         Graphics(Symbol.ArrowDown,
                  OutputColor.DarkRed, 
                  SymbolLocation.Above),         
         Alert( "Short signal detected!",
               "others")]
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

		/// <summary>
		/// Base initialization comes first, then the zero line is created.
		/// </summary>
		protected override void OnInitialize()
		{
			base.OnInitialize();
			PPO_ZeroLine = CreateConstantSeries(0);
		}
	}
}
