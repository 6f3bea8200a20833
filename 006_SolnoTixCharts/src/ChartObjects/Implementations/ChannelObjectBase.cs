/*
 * Fits a straight line through price bars between two dates and returns it in screen coordinates.
 * GetLine first snaps both dates to bar x positions and selects the bars between them. It then
 * runs a least-squares fit on each bar's screen x and the screen y of the chosen price source,
 * evaluates the fit at the snapped ends, and optionally extends the result to the chart size.
 */
using IxneDor.Algo.Interfaces;
using SolnoTix.Charts.ChartObjects.Implementations.Enums;
using SolnoTix.Charts.ChartObjects.Visitors.Helpers;
using SolnoTix.Charts.Interfaces;
using System;
using System.Linq;
using System.Xml.Serialization;

namespace SolnoTix.Charts.ChartObjects.Implementations
{
	public abstract class ChannelObjectBase : ChartLine
	{
		private readonly ChartObjectPart _startPointPart;
		private readonly ChartObjectPart _endPointPart;

		[XmlIgnore]
		public IChartObjectPart StartPointPart { get { return _startPointPart; } }
		[XmlIgnore]
		public IChartObjectPart EndPointPart { get { return _endPointPart; } }
		public DateTime StartDate { get; set; }
		public DateTime EndDate { get; set; }
		public LineSources? LineSource { get; set; }
		[XmlIgnore]
		public bool IsBorderVisible { get; set; }

		/// <summary>
		/// new DateTime() leaves both anchor dates at DateTime.MinValue until they are set.
		/// </summary>
		protected ChannelObjectBase()
		{
			_endPointPart = new ChartObjectPart(this);
			_startPointPart = new ChartObjectPart(this);
			StartDate = new DateTime();
			EndDate = new DateTime();
		}

		public override bool HasCustomProperties
		{
			get
			{
				// A null LineSource means the caller's default source is used, so any explicit
				// source counts as a custom property.
				return base.HasCustomProperties || LineSource.HasValue;
			}
		}

		public Line GetLine(IXTransformationService xTransformationService, IYTransformationService yTransformationService, IBarService barService, ISizeService sizeService, LineSources defaultLineSource)
		{
			return GetLine(xTransformationService, yTransformationService, barService, sizeService, defaultLineSource, LineExtendings.None);
		}

		public Line GetLine(IXTransformationService xTransformationService, IYTransformationService yTransformationService, IBarService barService, ISizeService sizeService, LineSources defaultLineSource, LineExtendings extending)
		{
			int x0 = ToBarCenterX(xTransformationService, barService, StartDate);
			int x1 = ToBarCenterX(xTransformationService, barService, EndDate);

			//vertical line with incorrect coefficients
			if (x0 == x1)
			{
				return new Line(x0, 0, x1, 0);
			}

			var bars = GetBars(x0, x1, xTransformationService, barService);
			var coefs = CalcCoefs(xTransformationService, yTransformationService, bars, defaultLineSource);
			// Null when the fit is undefined, for example when no bars were selected.
			if (coefs == null)
			{
				return null;
			}

			var y0 = coefs.Item1 + x0 * coefs.Item2;
			var y1 = coefs.Item1 + x1 * coefs.Item2;
			var result = new Line((float)x0, (float)y0, (float)x1, (float)y1);
			result.Extend(extending, sizeService.GetWidth(), sizeService.GetHeight());
			return result;
		}

		/// <summary>
		/// Returns (intercept, slope) of y = b + a*x. Example: points (0,10) and (10,20) give a = 1
		/// and b = 10. The x sums are accumulated as doubles.
		/// </summary>
		protected Tuple<double, double> CalcCoefs(IXTransformationService xTransformationService, IYTransformationService yTransformationService, IPriceBar[] bars, LineSources defaultLineSource)
		{
			int n = 0;
			double xSum = 0;
			double ySum = 0;
			double xySum = 0;
			double x2Sum = 0;

			// An explicit LineSource on the object overrides the caller's default.
			var lineSource = LineSource ?? defaultLineSource;
			foreach (var bar in bars)
			{
				var x = xTransformationService.GetScreenXByDate(bar.Date);
				var y = (double)yTransformationService.GetYByValue(GetValue(bar, lineSource));
				n++;
				xSum += x;
				ySum += y;
				xySum += x * y;
				x2Sum += (double)x * x;
			}

			// Zero bars also make the denominator zero, so either condition returns null before
			// any division.
			if (n * x2Sum - xSum * xSum == 0 || n == 0)
			{
				return null;
			}

			var a = (n * xySum - xSum * ySum) / (n * x2Sum - xSum * xSum);
			var b = (ySum - a * xSum) / n;
			return new Tuple<double, double>(b, a);
		}

		protected IPriceBar[] GetBars(float startX, float endX, IXTransformationService xTransformationService, IBarService barService)
		{
			var startIndex = xTransformationService.GetIndexByScreenX((int)startX);
			var endIndex = xTransformationService.GetIndexByScreenX((int)endX);
			// Screen x positions are mapped back to bar indices. Indices 14 and 10 select 5 bars
			// starting at 10, in either drag direction; equal indices select none.
			var diff = Math.Abs(endIndex - startIndex) + 1;
			if (startIndex != endIndex)
			{
				var bars = barService.SelectBars(Math.Min(startIndex, endIndex), diff);
				// Bars that are not IPriceBar are dropped, so n in the fit can be smaller than
				// diff.
				return bars.OfType<IPriceBar>().ToArray();
			}
			return new IPriceBar[0];
		}

		/// <summary>
		/// The round trip date to x, x to index, index to bar date and back to x snaps an arbitrary
		/// date to the x of the bar containing it.
		/// </summary>
		protected static int ToBarCenterX(IXTransformationService xTransformationService, IBarService barService, DateTime date)
		{
			var x = xTransformationService.GetScreenXByDate(date);
			var index = xTransformationService.GetIndexByScreenX(x);
			var normalizedDate = barService.GetDate(index);
			return xTransformationService.GetScreenXByDate(normalizedDate);
		}

		/// <summary>
		/// With High 12, Low 8 and Close 10, Typical gives (10+12+8)/3 = 10 and Median gives
		/// (12+8)/2 = 10; any source not listed yields 0.
		/// </summary>
		protected static decimal GetValue(IPriceBar bar, LineSources lineSource)
		{
			var result = default(decimal);

			switch (lineSource)
			{
				case LineSources.Close:
					result = bar.Close;
					break;

				case LineSources.Open:
					result = bar.Open;
					break;

				case LineSources.High:
					result = bar.High;
					break;

				case LineSources.Low:
					result = bar.Low;
					break;

				case LineSources.Typical:
					result = (bar.Close + bar.High + bar.Low) / 3;
					break;

				case LineSources.Median:
					result = (bar.High + bar.Low) / 2;
					break;

				case LineSources.HaClose:
					result = bar.HaClose;
					break;

				case LineSources.HaOpen:
					result = bar.HaOpen;
					break;

				case LineSources.HaHigh:
					result = bar.HaHigh;
					break;

				case LineSources.HaLow:
					result = bar.HaLow;
					break;
			}

			return result;
		}
	}
}
