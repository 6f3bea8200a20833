using IxneDor.Algo;
using SolnoTix.Enums;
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
	///  <see cref="DetrendedPriceOscillatorCrossSystem"/> trading system.
	/// </summary>
	/// <remarks>	
	/// <para><b>Overview</b></para>
	///<para>This trading system uses the Detrended Price Oscillator (DPO) to generate signals for potential trading opportunities.</para>
	///<para>The signals are generated using the following logic:</para> 
	///<para>Long Entry = DPO crosses above zero</para>
	///<para>Long Exit = DPO crosses below zero</para>
	///<para>Short Entry = DPO crosses below zero</para>
	///<para>Short Exit = DPO crosses above zero</para>
	///		
	/// </remarks>
	[TradingSystem("Detrended Price Oscillator (DPO) Cross System", "{9BD43B73-1BC8-4C43-A242-F878D9AC0D35}", IsOverlay = false, Description = @"
Overview

This trading system uses the Detrended Price Oscillator (DPO) to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = DPO crosses above zero

Long Exit = DPO crosses below zero

Short Entry = DPO crosses below zero

Short Exit = DPO crosses above zero

", Format = @"Detrended Price Oscillator (DPO) Cross System
DPO (%PriceType%,%Period%) = %DPOsc%")]
	[LevelLine(0, Style = LineStyle.DashDot, Color = OutputColor.Black)]
	public class DetrendedPriceOscillatorCrossSystem : ExtendedTradingSystem
	{
		#region Fields
		private DetrendedPriceOscillatorIndicator _indicator;
		private IDataSeries DpoZero;
		#endregion

		#region Parameters

		[Parameter("DPO Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
		public DataSeriesType PriceType { get; set; }

		[Parameter("DPO Periods", ParameterType.Integer, MinValue = 1, DefaultValue = 20)]
		public int Period { get; set; }
		#endregion

		#region Outputs 
		[Output("Osc", Style = LineStyle.Solid, Color = OutputColor.Blue, Thickness = 1)]
		public IIndicatorDataSeries DPOsc
		{
			get { return _indicator.DPOsc; }
		}

		#endregion

		#region Triggers
		[Trigger("BopLongTrend")]
		public ITriggerDataSeries DpoLongTrend { get; set; }

		[Trigger("BopShortTrend")]
		public ITriggerDataSeries DpoShortTrend { get; set; }

		#endregion

		#region Methods

		protected override void OnInitialize()
		{
			base.OnInitialize();

			_indicator = CreateIndicator<DetrendedPriceOscillatorIndicator>(e =>
			{
				e.Period = Period;
				e.PriceType = PriceType;
			});

			// A constant zero series lets All.Cross test zero-line crossings the same way as any
			// other pair of series.
			DpoZero = CreateConstantSeries(0);

		}

		protected override void OnCalculate(int index)
		{
			// DPO PURE SIGNALS
			LongSignal[index] = All.Cross(DPOsc, DpoZero, index);
			// Swapping the operands detects a cross below zero.
			ShortSignal[index] = All.Cross(DpoZero, DPOsc, index);

			// Zero counts as the long trend, so these two triggers cover every bar and never hold
			// at the same time.
			DpoLongTrend[index] = (DPOsc[index] >= 0);
			DpoShortTrend[index] = (DPOsc[index] < 0);
            
			// Called after both signals are written for this index, because it reads them.
			SetBuySellTriggers(index);

		}

		#endregion
	}
	}
