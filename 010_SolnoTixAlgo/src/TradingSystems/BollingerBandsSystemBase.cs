/*
 * Shared base for the Bollinger Bands systems. Each bar it computes the middle, upper and lower
 * bands from the chosen price, then lets a subclass set LongSetup and ShortSetup in
 * IntermediateCalculations. It then turns those setups into signals and triggers. Subclasses read
 * C, H, L and the band series, which are filled before their hook runs.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
	public class BollingerBandsSystemBase : ExtendedTradingSystem
	{
		private IDataSeries _price;
		
		/// <summary>
		/// Close, high and low series for subclasses, independent of the Price parameter that
		/// drives the bands.
		/// </summary>
		protected IDataSeries C, H, L;
		
		[Parameter("Bollinger Bands Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
		public DataSeriesType Price { get; set; }

		[Parameter("Bollinger Bands Periods", ParameterType.Integer, MinValue = 1, DefaultValue = 20, MaxValue = 100)]
		public int Period { get; set; }

		[Parameter("Bollinger Bands MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
		public MovingAverageType MAType { get; set; }

		[Parameter("Bollinger Bands Std. Deviations", ParameterType.Double, MinValue = 0.0001, DefaultValue = 2, MaxValue = 10.0)]
		public double StandardDeviations { get; set; }

		[Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlertForAll)]
		public SignalMethod SDS { get; set; }
		
		[Output("B-Bands Middle Band", Color = OutputColor.Aqua, Style = LineStyle.Dash)]
		public IIndicatorDataSeries MB { get; set; }
		
		[Output("B-Bands Upper Band", Color = OutputColor.Aqua, Style = LineStyle.Solid)]
		public IIndicatorDataSeries UB { get; set; }
		
		[Output("B-Bands Lower Band", Color = OutputColor.Aqua, Style = LineStyle.Solid)]
		public IIndicatorDataSeries LB { get; set; }
		
		public ITriggerDataSeries LongSetup { get; set; }
		public ITriggerDataSeries ShortSetup { get; set; }
		
		protected override void OnInitialize()
		{
			base.OnInitialize();
			
			_price = CreateSeries(Price);
			
			C = CreateSeries(DataSeriesType.Close);
			H = CreateSeries(DataSeriesType.High);
			L = CreateSeries(DataSeriesType.Low);
		}

		protected override void OnCalculate(int index)
		{
			MB[index] = All.Mov(index, _price, Period, MAType);
			// The last argument selects the band: 0 fills UB and 1 fills LB.
			UB[index] = All.BBands(index, _price, Period, MAType, StandardDeviations, 0);
			LB[index] = All.BBands(index, _price, Period, MAType, StandardDeviations, 1);
			
			// This call must come after the bands are written and before the setups are read
			// below.
			IntermediateCalculations(index);
			
			// AlertForAll passes every setup straight through; any other method filters it against
			// the opposite setup, with the arguments swapped for the short side.
			LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], AnalysisTools.SignalRemove(LongSetup, ShortSetup, index));
			ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], AnalysisTools.SignalRemove(ShortSetup, LongSetup, index));
			
			SetBuySellTriggers(index);
		}
		
		protected virtual void IntermediateCalculations(int index)
		{
		}
	}
}
