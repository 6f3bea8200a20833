/*
 * Computes DeMark's Range Expansion Index. Each bar stores in TD7 the absolute size of its two-bar
 * change in high and in low. It adds the signed changes to TD6 only when setup comparisons between
 * highs, lows and closes at several All.Ref offsets hold and none of those values is NaN. The
 * output is 100 times the Period sum of TD6 divided by the Period sum of TD7.
 */
using IxneDor.Algo;
using SolnoTix.Algo.Attributes;
using System.Linq;
using System;

namespace SolnoTix.Algo.Data.Indicators
{

	[Indicator("DeMark's Range Expansion Index", "{2902C843-EA48-4B36-8CB3-235E293E83CB}", Format = "DeMark's REI (%Period%) = %DMREI%", IsOverlay = false,
		Description = "DeMark's Range Expansion Index\n\nOverview\n\nThe TD Range Expansion Index was created by Tom DeMark and described in, 'DeMark on Day Trading Options' written by T.R. DeMark and T.R. Demark, Jr. (McGraw Hill, 1999). \n\nThe TD REI is a market-timing oscillator that attempts to overcome problems with exponentially calculated oscillators, such as the MACD, by being arithmetically calculated.\n\nThe TD REI typically produces values of -100 to +100; Readings of +45 or higher indicates overbought conditions while readings -45 or lower indicate oversold conditions. \n\nDeMark advises against trading in extreme overbought or oversold conditions indicated by six or more bars above or below the 45 thresholds.")]
	[LevelLine(45, Style = Enums.LineStyle.DashDot, Color = Enums.OutputColor.Red)]
	[LevelLine(0, Style = Enums.LineStyle.DashDot, Color = Enums.OutputColor.Black)]
	[LevelLine(-45, Style = Enums.LineStyle.DashDot, Color = Enums.OutputColor.Red)]
	public class DeMarksRangeExpansionIndexIndicator : Indicator
	{
		[Parameter("Period", DefaultValue = 5, MinValue = 1, MaxValue = 100)]
		public int Period { get; set; }

        [Output("(TDREI)", Style = Enums.LineStyle.Solid, Thickness = 2, Color = Enums.OutputColor.Olive)]
        public SolnoTix.Algo.Interfaces.IIndicatorDataSeries DMREI { get; set; }

        public SolnoTix.Algo.Interfaces.IIndicatorDataSeries TD6 { get; set; }

        public SolnoTix.Algo.Interfaces.IIndicatorDataSeries TD7 { get; set; }

        private SolnoTix.Algo.Interfaces.IDataSeries _h;
        private SolnoTix.Algo.Interfaces.IDataSeries _l;
        private SolnoTix.Algo.Interfaces.IDataSeries _c;

        protected override void OnInitialize()
        {
            _h = CreateSeries(SolnoTix.Algo.DataSeriesType.High);
            _l = CreateSeries(SolnoTix.Algo.DataSeriesType.Low);
            _c = CreateSeries(SolnoTix.Algo.DataSeriesType.Close);
        }

        protected override void OnCalculate(int index)
        {
            var last2High = _h[index] - All.Ref(_h, index, -2);
            var last2Low = _l[index] - All.Ref(_l, index, -2);

            // One of two comparisons must pass: the current high against the lows at offsets -5
            // and -6, or the offset -2 high against the closes at -7 and -8. The non-short-circuit
            // | runs both Valid calls. lowSetup mirrors this test with lows against highs.
            var highSetup = Valid(_h[index] >= All.Ref(_l, index, -5) || _h[index] >= All.Ref(_l, index, -6), _h[index], All.Ref(_l, index, -5), All.Ref(_l, index, -6))
                           | Valid(All.Ref(_h, index, -2) >= All.Ref(_c, index, -7) || All.Ref(_h, index, -2) >= All.Ref(_c, index, -8), All.Ref(_h, index, -2), All.Ref(_c, index, -7), All.Ref(_c, index, -8));

            var lowSetup = Valid(_l[index] <= All.Ref(_h, index, -5) || _l[index] <= All.Ref(_h, index, -6), _l[index], All.Ref(_h, index, -5), All.Ref(_h, index, -6))
                            | Valid(All.Ref(_l, index, -2) <= All.Ref(_c, index, -7) || All.Ref(_l, index, -2) <= All.Ref(_c, index, -8), All.Ref(_l, index, -2), All.Ref(_c, index, -7), All.Ref(_c, index, -8));

            // Both setups must hold and all seven listed values must be present. Otherwise the bar
            // adds 0 to TD6 while still adding its full range to TD7.
            var setupCondition = Valid(highSetup && lowSetup, _h[index], All.Ref(_l, index, -5), All.Ref(_l, index, -6), All.Ref(_h, index, -2), All.Ref(_c, index, -7), All.Ref(_c, index, -8), _l[index]);

            TD6[index] = setupCondition ? last2High + last2Low : 0;
            TD7[index] = Math.Abs(last2High) + Math.Abs(last2Low);

            // Each TD6 value is at most its TD7 in size, so the result lies between -100 and 100.
            // Example: changes of 2 in the high and 1 in the low give TD6 = 3 and TD7 = 3, which
            // is +100 over a single bar.
            DMREI[index] = 100 * All.Sum(TD6, index, Period, true) / All.Sum(TD7, index, Period, true);
        }

		/// <summary>
		/// Returns true only if condition holds and no member is NaN.
		/// </summary>
		private static bool Valid(bool condition, params double[] members)
		{
			return !members.Any(double.IsNaN) && condition;
		}
    }
}
