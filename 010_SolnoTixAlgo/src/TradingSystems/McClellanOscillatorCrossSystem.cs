/*
 * Signals McClellan Oscillator zero crossings. OnInitialize builds the oscillator indicator from
 * the four parameters and creates a constant zero series. Each OnCalculate compares the oscillator
 * with zero to set the inherited LongSignal and ShortSignal and the two trend flags, then calls
 * SetBuySellTriggers.
 */
using System;
using System.ComponentModel;
using SolnoTix;
using SolnoTix.Algo;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using System.Runtime.CompilerServices;
using Color = SolnoTix.Algo.Attributes.Color;
using Bar = SolnoTix.IBar;

namespace SolnoTix.Algo.TradingSystems
{

    [TradingSystem("McClellan Oscillator Cross System", "{86B05E53-90C4-4A65-BF08-166E0F12553D}",
        Format = "McClellan Oscillator Cross System\r\nMcClellan Osc. (%Pr%,%Sh%,%Lg%,%Mat%) = %McClOsc%",
        IsOverlay = false,
        Description = "\r\nOverview\r\n\r\nThis trading system uses the McClellan Oscillator to generate signals for potential trading opportunities.\r\n\r\nThe signals are generated using the following logic:\r\n\r\nLong Entry = McClellan Oscillator crosses above zero\r\n\r\nLong Exit = McClellan Oscillator crosses below zero\r\n\r\nShort Entry = McClellan Oscillator crosses below zero\r\n\r\nShort Exit = McClellan Oscillator crosses above zero\r\n")]

	public class McClellanOscillatorCrossSystem : ExtendedTradingSystem
	{
		/// <summary>
		/// Assigned only in OnInitialize. McClOsc dereferences it, so that property can be read
		/// only after initialization.
		/// </summary>
		private Indicators.McClellanOscillatorIndicator _indicator;

		[Parameter("McClellan Osc. Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
		public DataSeriesType Pr { get; set; }

        /// <summary>
        /// The short and long periods each range from 1 to 9999 and are handed to the indicator
        /// exactly as set.
        /// </summary>
        [Parameter("McClellan Osc. Short MA Periods", ParameterType.Integer, DefaultValue = 19, MinValue = 1, MaxValue = 9999)]
		public int Sh { get; set; }

        [Parameter("McClellan Osc. Long MA Periods", ParameterType.Integer, DefaultValue = 39, MinValue = 1, MaxValue = 9999)]
		public int Lg { get; set; }

		[Parameter("McClellan Osc. MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
		public MovingAverageType Mat { get; set; }

		[Output("McClellan Osc.", Style = LineStyle.Histogram, Thickness = 1, Color = OutputColor.Blue)]
		public IIndicatorDataSeries McClOsc
		{
			get { return _indicator.McClOsc; }
		}

		[Output("McClellan Osc. Zero Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Black)]
		public IDataSeries McClOscZero { get; private set; }

		[Trigger("McClellan Osc. Long Trend")]
		[Trend(Algo.Enums.Symbol.ArrowUp, Algo.Enums.OutputColor.Blue)]
		public ITriggerDataSeries McClOscLongTrend { get; set; }

		[Trend(Algo.Enums.Symbol.ArrowDown, Algo.Enums.OutputColor.Red)]
		[Trigger("McClellan Osc. Short Trend")]
		public ITriggerDataSeries McClOscShortTrend { get; set; }

		protected override void OnInitialize()
		{
			base.OnInitialize();

			// The parameter values are copied into the indicator once, at creation, so the
			// oscillator uses the values they had at initialization.
			_indicator = CreateIndicator<SolnoTix.Algo.Indicators.McClellanOscillatorIndicator>(i =>
				{
					i.LongPeriod = Lg;
					i.ShortPeriod = Sh;
					i.PriceType = Pr;
					i.MAType = Mat;
				});

			McClOscZero = CreateConstantSeries(0);
		}

		protected override void OnCalculate(int index)
		{
			// Oscillator crossing above zero. The next line reverses the arguments to catch the
			// crossing below zero.
			LongSignal[index] = All.Cross(McClOsc, McClOscZero, index);	
			ShortSignal[index] = All.Cross(McClOscZero, McClOsc, index);

            // The comparisons are strict, so on a bar where the oscillator is exactly 0, neither
            // trend flag is set.
            McClOscLongTrend[index] = McClOsc[index] > McClOscZero[index];
            McClOscShortTrend[index] = McClOsc[index] < McClOscZero[index];
	
			SetBuySellTriggers(index);
		}
	}
}
