/*
 * Marks swing highs and lows and links them into a zigzag, working in two passes from an older
 * start bar down to index 0. The first pass flags, in HighSeries and LowSeries, each bar that
 * holds a new Depth-bar extreme within Deviation points, pruning weaker flags up to Backstep bars
 * older. The second pass walks those flags, alternating between high points and low points, and
 * moves a point when a more extreme one of the same kind follows. When earlier zigzag points
 * exist, work restarts from an anchor point instead of the whole history.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using System;

namespace SolnoTix.Algo.Indicators
{
	[Indicator("ZigZag", "{07F5011C-6BE3-463D-AF92-AEDB78DD74DF}",
		IsOverlay = true,
		Format = "ZigZag (%Depth%) = %Zigzag%",
		Description = "\r\nZigZag\r\n\r\nOverview\r\n\r\nThe ZigZag filters out smaller price movements.\r\nA ZigZag set at 5 points (Deviation (points) = 5) will ignore all price movements less than 5 points. Only price movements greater than 5 points will be shown.\r\n\r\nZigZag can be configured with the help of the following parameters:\r\n• Depth – the time in terms of bars to the left that the swing high or swing low must break.\r\n• Deviation (points) – the minimum price change in points that the swing must make.\r\n• Backstep – the minimum number of bars between maximums/minimums.\r\n")]
	public class ZigZagIndicator : Indicator
	{
		private IDataSeries _low, _high;
		/// <summary>
		/// The number of recent zigzag points sought before recalculating; everything newer than
		/// the last one found is cleared and rebuilt.
		/// </summary>
		private const int ExtLevel = 3;
		
		[Parameter("Depth", ParameterType.Integer, DefaultValue = 12, MinValue = 1, MaxValue = 100)]
        public int Depth { get; set; }
		[Parameter("Deviation (points)", ParameterType.Integer, DefaultValue = 5, MinValue = 1, MaxValue = 100)]
        public int Deviation { get; set; }
		[Parameter("Backstep", ParameterType.Integer, DefaultValue = 3, MinValue = 1, MaxValue = 100)]
        public int Backstep { get; set; }
		[Output("ZigZag", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red, NoGapsOnNaNValues = true)]
        public IIndicatorDataSeries Zigzag { get; set; }
		/// <summary>
		/// Candidate swing highs and lows from the first pass, NaN where a bar is not a candidate.
		/// </summary>
		public IIndicatorDataSeries HighSeries { get; set; }
		public IIndicatorDataSeries LowSeries { get; set; }

		private int BarsCount { get { return _low.Count; } }

		protected override void OnInitialize()
		{
			_high = CreateSeries(DataSeriesType.High);
			_low = CreateSeries(DataSeriesType.Low);
			InitializeAll();
		}

		/// <summary>
		/// Clears all three series and returns BarsCount - Depth as the start bar for a full pass;
		/// 500 bars with a Depth of 12 give 488.
		/// </summary>
		private int InitializeAll()
		{
			Zigzag.Clear();
			HighSeries.Clear();
			LowSeries.Clear();
			return BarsCount - Depth;
		}

		protected override void OnCalculate(int index)
		{
			// With fewer than Depth bars, or a Backstep not below Depth, the method returns and
			// the series keep their earlier values.
			if (BarsCount < Depth || Backstep >= Depth)
				return;

			int shift;
			int ExtremumSearch = 0;
			int i = 0;
			int lastHighCounter = 0;
			int lastLowCounter = 0;
			double lastLowValue = double.NaN;
			double lastHighValue = double.NaN;
			double prevLow = double.NaN;
			double prevHigh = double.NaN;
			// The size of one point in price units; Deviation is multiplied by it, so 5 points at
			// a point size of 0.0001 is 0.0005.
			double Min_Pt = All.SymbolPoint();
			int counter = 0;
			// Scans from bar 0 for up to 100 bars. When the third point is found, i ends one past
			// it: points at 2, 7 and 15 leave i at 16, so shift is 15. With only one or two points
			// found, shift becomes 99.
			for (; counter < ExtLevel && i < 100; i++)
			{
				if (!Double.IsNaN(Zigzag[i]))
					counter++;
			}
			if (counter == 0)
				shift = InitializeAll();
			else
			{
				shift = i - 1;
				// A low at the anchor resumes the search in state 1, which follows lows; otherwise
				// the search resumes in state -1, which follows highs.
				if (!Double.IsNaN(LowSeries[shift]))
				{
					lastLowValue = LowSeries[shift];
					ExtremumSearch = 1;
				}
				else
				{
					lastHighValue = HighSeries[shift];
					ExtremumSearch = -1;
				}
				i = shift - 1;
				// Everything newer than the anchor is wiped so that both passes can rebuild it.
				for (i = shift - 1; i >= 0; i--)
				{
					Zigzag[i] = double.NaN;
					LowSeries[i] = double.NaN;
					HighSeries[i] = double.NaN;
				}
			}

			i = shift;
			for (i = shift; i >= 0; i--)
			{
				double value = All.MinPrice(_low, i, Depth, false);

				// The same window minimum as on the previous bar does not count as a new swing
				// low.
				if (value == prevLow)
					value = double.NaN;
				else
				{
					prevLow = value;
					// Rejected when this bar's low sits more than the deviation above the window
					// minimum.
					if (_low[i] - value > Deviation * Min_Pt)
						value = double.NaN;
					else
					{
						// Drops older candidates within Backstep bars whose low is higher than the
						// new minimum.
						for (int back = 1; back <= Backstep; back++)
						{
							int offset = i + back;
							if (!double.IsNaN(LowSeries[offset]) && LowSeries[offset] > value)
								LowSeries[offset] = double.NaN;
						}
					}
				}
				// Only the bar that actually holds the minimum is flagged.
				LowSeries[i] = _low[i] == value ? value : double.NaN;

				value = All.MaxPrice(_high, i, Depth, false);
				if (value == prevHigh)
					value = double.NaN;
				else
				{
					prevHigh = value;
					if (value - _high[i] > Deviation * Min_Pt)
						value = double.NaN;
					else
					{
						for (int back = 1; back <= Backstep; back++)
						{
							int offset = i + back;
							if (!double.IsNaN(HighSeries[offset]) && HighSeries[offset] < value)
								HighSeries[offset] = double.NaN;
						}
					}						
				}
				HighSeries[i] = _high[i] == value ? value : double.NaN;
			}

			if (ExtremumSearch == 0)
			{
				prevLow = double.NaN;
				prevHigh = double.NaN;
			}
			else
			{
				// On a continuing pass, the comparisons resume from the anchor's stored low or
				// high.
				prevLow = lastLowValue;
				prevHigh = lastHighValue;
			}

			i = shift;
			for (i = shift; i >= 0; i--)
			{
				switch (ExtremumSearch)
				{
					case 0:
						if (!double.IsNaN(prevLow) || !double.IsNaN(prevHigh))
							continue;
						
						// The first flagged bar sets the direction. If a bar is flagged both high
						// and low, the low is handled second and wins.
						if (!double.IsNaN(HighSeries[i]))
						{
							prevHigh = _high[i];
							lastHighCounter = i;
							ExtremumSearch = -1;
							Zigzag[i] = prevHigh;
						}

						if (!double.IsNaN(LowSeries[i]))
						{
							prevLow = _low[i];
							lastLowCounter = i;
							ExtremumSearch = 1;
							Zigzag[i] = prevLow;
						}
						continue;
					case 1:
						// A lower low replaces the current low point and erases the old one. A bar
						// flagged only as high then adds a high point and switches to state -1. A
						// bar flagged both ways is skipped.
						if (!Double.IsNaN(LowSeries[i]) && LowSeries[i] < prevLow && Double.IsNaN(HighSeries[i]))
						{
							Zigzag[lastLowCounter] = double.NaN;
							lastLowCounter = i;
							prevLow = LowSeries[i];
							Zigzag[i] = prevLow;
						}
						if (!Double.IsNaN(HighSeries[i]) && Double.IsNaN(LowSeries[i]))
						{
							prevHigh = HighSeries[i];
							lastHighCounter = i;
							Zigzag[i] = prevHigh;
							ExtremumSearch = -1;
						}
						continue;
					case -1:
						// Mirror of state 1: a higher high moves the high point, and a bar flagged
						// only as low adds a low point and switches to state 1.
						if (!Double.IsNaN(HighSeries[i]) && HighSeries[i] > prevHigh && Double.IsNaN(LowSeries[i]))
						{
							Zigzag[lastHighCounter] = double.NaN;
							lastHighCounter = i;
							prevHigh = HighSeries[i];
							Zigzag[i] = prevHigh;
						}
						if (!double.IsNaN(LowSeries[i]) && Double.IsNaN(HighSeries[i]))
						{
							prevLow = LowSeries[i];
							lastLowCounter = i;
							Zigzag[i] = prevLow;
							ExtremumSearch = 1;
						}
						break;
				}
			}
		}
	}
}
