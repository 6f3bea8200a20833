/*
 * Signals zero crossings of the McClellan Summation Index and follows the same steps as the
 * oscillator system. OnInitialize configures the index indicator and a constant zero series.
 * OnCalculate sets the crossing signals and the above/below-zero trend flags, then calls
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

    [TradingSystem("McClellan Summation Index Cross System", "{7BCF90E5-630B-4ED5-8152-118CEFA5BA71}",
        Format = "McClellan Summation Index Cross System\r\nMcClellan Sum. Index (%Pr%,%Sh%,%Lg%,%Mat%) = %McClSumIndex%",
        IsOverlay = false,
        Description = "\r\nOverview\r\n\r\nThis trading system uses the McClellan Summation Index to generate signals for potential trading opportunities.\r\n\r\nThe signals are generated using the following logic:\r\n\r\nLong Entry = McClellan Summation Index crosses above zero\r\n\r\nLong Exit = McClellan Summation Index crosses below zero\r\n\r\nShort Entry = McClellan Summation Index crosses below zero\r\n\r\nShort Exit = McClellan Summation Index crosses above zero\r\n")]

	public class McClellanSummationIndexCrossSystem : ExtendedTradingSystem
	{
		/// <summary>
		/// Assigned only in OnInitialize. McClSumIndex returns this indicator's series, so reading
		/// that property earlier dereferences null.
		/// </summary>
		private Indicators.McClellanSummationIndexIndicator _indicator;

        [Parameter("McClellan Sum. Index Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
		public DataSeriesType Pr { get; set; }

        [Parameter("McClellan Sum. Index Short MA Periods", ParameterType.Integer, DefaultValue = 19, MinValue = 1, MaxValue = 9999)]
		public int Sh { get; set; }

        [Parameter("McClellan Sum. Index Long MA Periods", ParameterType.Integer, DefaultValue = 39, MinValue = 1, MaxValue = 9999)]
		public int Lg { get; set; }

        [Parameter("McClellan Sum. Index MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
		public MovingAverageType Mat { get; set; }

		[Output("McClellan Sum. Index", Style = LineStyle.Histogram, Thickness = 1, Color = OutputColor.Blue)]
		public IIndicatorDataSeries McClSumIndex
		{
			get { return _indicator.McClSumIndex; }
		}

		/// <summary>
		/// This zero line is drawn as an output and also serves as the second operand of every
		/// crossing and trend comparison below.
		/// </summary>
		[Output("McClellan Sum. Index Zero Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Black)]
		public IDataSeries McClSumIndexZero { get; private set; }

        [Trend(Algo.Enums.Symbol.ArrowUp, Algo.Enums.OutputColor.Blue)]
		[Trigger("McClellan Sum. Index Long Trend")]
		public ITriggerDataSeries McClSumIndexLongTrend { get; set; }

        [Trend(Algo.Enums.Symbol.ArrowDown, Algo.Enums.OutputColor.Red)]
		[Trigger("McClellan Sum. Index Short Trend")]
		public ITriggerDataSeries McClSumIndexShortTrend { get; set; }

		protected override void OnInitialize()
		{
			base.OnInitialize();

			// The periods, price and MA type are all copied from the parameters here. Later
			// parameter changes do not reach this indicator unless OnInitialize runs again.
			_indicator = CreateIndicator<SolnoTix.Algo.Indicators.McClellanSummationIndexIndicator>(i =>
				{
					i.LongPeriod = Lg;
					i.ShortPeriod = Sh;
					i.PriceType = Pr;
					i.MAType = Mat;
				});

			McClSumIndexZero = CreateConstantSeries(0);
		}

		protected override void OnCalculate(int index)
		{
			// The index moving from below zero to above zero gives LongSignal. Swapping the
			// arguments on the next line gives the downward cross for ShortSignal.
			LongSignal[index] = All.Cross(McClSumIndex, McClSumIndexZero, index);	
			ShortSignal[index] = All.Cross(McClSumIndexZero, McClSumIndex, index);

			// Unlike the one-bar crossing signals, these flags stay true on every bar the index
			// remains strictly above or below zero. A value of exactly 0 sets neither flag.
			McClSumIndexLongTrend[index] = McClSumIndex[index] > McClSumIndexZero[index];
			McClSumIndexShortTrend[index] = McClSumIndex[index] < McClSumIndexZero[index];

			SetBuySellTriggers(index);
		}
	}
}
