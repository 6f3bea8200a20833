/*
 * Computes the date marks for the time axis over the visible window of bar indices. GetMarks
 * refills four shared lists on each call. Bar marks go wherever the truncated date changes within
 * loaded bars and are extrapolated one period per step for indices outside them. Each bar mark
 * then takes the difference period to its successor. Minor marks pick regular dates at a spacing
 * widened until an item is at least a label wide. Major marks are interpolated at period
 * boundaries between bar marks. Last, the marks are kept by priority so that no two drawn marks
 * are closer than one label width.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.Layers.Drawing.Dates
{
	public class MarkCalculator : IMarkCalculator
	{
		public class PeriodTypeComparer : IComparer<PeriodType>
		{
			/// <summary>
			/// Orders periods by their underlying enum values.
			/// </summary>
			public int Compare(PeriodType x, PeriodType y)
			{
				return x - y;
			}
		}


		/// <summary>
		/// Only sample text, measured to size one date label.
		/// </summary>
		private const string DateLabelFormat = "######";

		/// <summary>
		/// For each period, the coarser period to try next when items are too narrow, and the
		/// factor by which item width and step grow; for example Min moves to MinX5 with factor 5.
		/// </summary>
		private static readonly Dictionary<PeriodType, ZoomingStep> ZoomTransitions = new Dictionary<PeriodType, ZoomingStep>
		{
			{ PeriodType.Tick, new ZoomingStep(PeriodType.Min, 60) },
			{ PeriodType.Min, new ZoomingStep(PeriodType.MinX5, 5) },
			{ PeriodType.MinX2, new ZoomingStep(PeriodType.MinX10, 5) },
			{ PeriodType.MinX3, new ZoomingStep(PeriodType.MinX15, 5) },
			{ PeriodType.MinX5, new ZoomingStep(PeriodType.MinX10, 2) },
			{ PeriodType.MinX10, new ZoomingStep(PeriodType.MinX30, 3) },
			{ PeriodType.MinX15, new ZoomingStep(PeriodType.MinX30, 2) },
			{ PeriodType.MinX30, new ZoomingStep(PeriodType.Hour, 2) },
			{ PeriodType.Hour, new ZoomingStep(PeriodType.HourX2, 2) },
			{ PeriodType.HourX2, new ZoomingStep(PeriodType.HourX4, 2) },
			{ PeriodType.HourX4, new ZoomingStep(PeriodType.HourX8, 2) },
			{ PeriodType.HourX8, new ZoomingStep(PeriodType.HourX12, 1.5M) },
			{ PeriodType.HourX12, new ZoomingStep(PeriodType.Day, 2) },
			{ PeriodType.Day, new ZoomingStep(PeriodType.DayX5, 5) },
			{ PeriodType.DayX5, new ZoomingStep(PeriodType.DayX10, 2) },
			{ PeriodType.Week, new ZoomingStep(PeriodType.Month, 31M / 7M) },
			{ PeriodType.DayX10, new ZoomingStep(PeriodType.Month, 3.1M) },
			{ PeriodType.Month, new ZoomingStep(PeriodType.Year, 12) },
			{ PeriodType.Year, new ZoomingStep(PeriodType.None, 0) },
			{ PeriodType.None, new ZoomingStep(PeriodType.None, 0) }
		};

		private static readonly PeriodTypeComparer Comparer = new PeriodTypeComparer();

		private readonly IBarService _barService;
		private readonly IXTransformationService _xTransformationService;
		private readonly IPeriodService _periodService;
		private readonly IGdiService _gdiService;
		private readonly ITemplateService _templateService;

		/// <summary>
		/// Label width plus two pixels, recomputed on every GetMarks. It is both the minimum item
		/// width sought by minor marks and the minimum gap between drawn marks.
		/// </summary>
		private int _minSpaceBetweenMarks;

		private readonly List<Mark> _barMarks = new List<Mark>();
		/// <summary>
		/// GetMarks returns this very list, so a caller's reference is refilled by the next call.
		/// </summary>
		private readonly List<Mark> _marksToDraw = new List<Mark>();
		private readonly List<Mark> _majorMarks = new List<Mark>();
		private readonly List<Mark> _minorMarks = new List<Mark>();

		private PeriodType Period
		{
			get { return _periodService.GetPeriod(); }
		}


		public MarkCalculator(IGdiService gdiService,
			IBarService barService,
			IXTransformationService xTransformationService,
			IPeriodService periodService,
			ITemplateService templateService)
		{
			_gdiService = gdiService;
			_templateService = templateService;
			_barService = barService;
			_xTransformationService = xTransformationService;
			_periodService = periodService;
		}


		public IEnumerable<IMark> GetMarks()
		{
			if (_barService.GetCount() == 0)
				return Enumerable.Empty<IMark>();

			_minSpaceBetweenMarks = GetMinLabelWidth();
			var start = _xTransformationService.GetStartItemIndex();
			var count = _xTransformationService.GetVisibleItemCount();

			_barMarks.Clear();
			_majorMarks.Clear();
			_marksToDraw.Clear();
			_minorMarks.Clear();

			// Raw bounds may fall outside the loaded bars and drive the extrapolation, while
			// normalized ones clip to them. For start -3, count 10 and 5 bars: normalizedStart 0,
			// end 7, normalizedEnd 5.
			var normalizedStart = NormalizeStart(start);
			var end = start + count;
			var normalizedEnd = NormalizeEnd(end);

			if (normalizedEnd == 0)
				return _marksToDraw;

			if (Period == PeriodType.Tick)
			{
				// In tick mode the bar marks are seconds, extrapolated marks fall on every second
				// index, and no minor marks are made. A bar mark that reaches several of these
				// thresholds gets one identical major mark per threshold, and the spacing filter
				// drops the copies.
				CreateBarMarks(start, normalizedStart, end, normalizedEnd, PeriodType.Second, 2);
				ComputeDifference();

				CreateMajorMarks(PeriodType.Second);
				CreateMajorMarks(PeriodType.SecondX5);
				CreateMajorMarks(PeriodType.SecondX15);
				CreateMajorMarks(PeriodType.SecondX30);
				CreateMajorMarks(PeriodType.Min);
				CreateMajorMarks(PeriodType.MinX2);
				CreateMajorMarks(PeriodType.MinX3);
				CreateMajorMarks(PeriodType.MinX5);
			}
			else
			{
				CreateBarMarks(start, normalizedStart, end, normalizedEnd, Period, 1);
				CreateMinorMarks();
				ComputeDifference();

				if (Period <= PeriodType.Day)
				{
					CreateMajorMarks(PeriodType.Day);
				}

				if (Period <= PeriodType.Year)
				{
					CreateMajorMarks(PeriodType.Month);
				}

				CreateMajorMarks(PeriodType.Year);
			}

			CreateMarksToDraw();

			return _marksToDraw;
		}


		private void CreateBarMarks(int start,
									int normalizedStart,
									int end,
									int normalizedEnd, PeriodType period, int dividor)
		{
			CreateRightMarks(start, normalizedStart, period, dividor);

			CreateMiddleMarks(normalizedStart, normalizedEnd, period);

			CreateLeftMarks(normalizedEnd, end, period, dividor);
		}


		private void CreateRightMarks(int start, int end, PeriodType period, int dividor)
		{
			// For start -3 and end 0 the date begins four periods past the first date, and
			// CreateMarks steps it back, so indices -3, -2 and -1 get first+3, first+2 and
			// first+1.
			var firstBarDate = _barService.GetFirstDate().Truncate(period);
			var date = firstBarDate.AddPeriod(period, (end - start) / dividor + 1);

			CreateMarks(start, end, period, dividor, date);
		}


		private void CreateMiddleMarks(int start, int end, PeriodType period)
		{
			// Starts from the last extrapolated mark, so a loaded bar with that same truncated
			// date adds no mark; only the first bar of each run of equal truncated dates is
			// marked.
			var prevDate = _barMarks.Count > 0 ? _barMarks.Last().Date : DateTime.MinValue;

			for (int i = start; i < end; i++)
			{
				var date = _barService.GetDate(i).Truncate(period);
				if (date != prevDate)
				{
					_barMarks.Add(new Mark(i, _xTransformationService.GetXByIndex(i), date, period));
				}
				prevDate = date;
			}
		}


		private void CreateLeftMarks(int start, int end, PeriodType period, int dividor)
		{
			// Indices past the loaded bars get the last bar's date minus one period, minus two,
			// and so on.
			var lastBarDate = _barService.GetLastDate().Truncate(period);

			CreateMarks(start, end, period, dividor, lastBarDate);
		}


		private void CreateMarks(int start, int end, PeriodType period, int dividor, DateTime date)
		{
			for (int i = start; i < end; i += dividor)
			{
				// The date is stepped before the mark is added, so the first mark is already one
				// period away from the passed date.
				date = date.AddPeriod(period, -1);
				_barMarks.Add(new Mark(i, _xTransformationService.GetXByIndex(i), date, period));
			}
		}


		private void ComputeDifference()
		{
			// The last mark has no successor and keeps the period it was created with.
			for (int i = 0; i < _barMarks.Count - 1; i++)
			{
				var mark = _barMarks[i];

				mark.Period = _barMarks[i + 1].Date.GetMaxDifference(mark.Date);
			}
		}



		private void CreateMajorMarks(PeriodType absorbPeriod)
		{
			for (int i = 0; i < _barMarks.Count - 1; i++)
			{
				var mark = _barMarks[i];

				if (mark.Period >= absorbPeriod)
				{
					// A mark qualifies when its difference period reaches the threshold; the last
					// bar mark is never tested.
					_majorMarks.Add(CreateMajorMark(i, _barMarks[i + 1].Date, mark.Date, mark.Period));
				}
			}
		}


		private Mark CreateMajorMark(int markIndex, DateTime firstDate, DateTime secondDate, PeriodType period)
		{
			// Fields finer than the period are reset (month and day to 1, time to zero), giving
			// the boundary that lies between the two marks.
			var month = period < PeriodType.Year ? secondDate.Month : 1;
			var day = period < PeriodType.Month ? secondDate.Day : 1;
			var hour = period < PeriodType.Day ? secondDate.Hour : 0;
			var minute = period < PeriodType.Hour ? secondDate.Minute : 0;
			var second = period < PeriodType.Min ? secondDate.Second : 0;

			var date = new DateTime(secondDate.Year, month, day, hour, minute, second);

			var totalMilliseconds = (secondDate - firstDate).TotalMilliseconds;
			var deltaMilliseconds = (secondDate - date).TotalMilliseconds;

			var barStartX = _xTransformationService.GetXByIndex(_barMarks[markIndex + 1].BarIndex);
			var barEndX = _xTransformationService.GetXByIndex(_barMarks[markIndex].BarIndex);
			// Interpolates linearly by time between the two marks. With the next mark at 23:00 and
			// x 100, this one at 01:00 and x 120, and a boundary at midnight: total 2 h, delta 1
			// h, so x = 120 - 20 * 0.5 = 110.
			var x = barEndX - (barEndX - barStartX) * deltaMilliseconds / totalMilliseconds;
		

			return new Mark(0, x, date, period, true);
		}


		private void CreateMinorMarks()
		{
			var effectiveWidth = (int)_xTransformationService.GetEffectiveItemWidth();

			var period = Period;
			var step = 1;

			// For example, with item width 8, minimum space 40 and period Min, one step to MinX5
			// gives width 40 and step 5, and the loop stops.
			while (effectiveWidth < _minSpaceBetweenMarks && period < PeriodType.Year)
			{
				var transition = ZoomTransitions[period];

				effectiveWidth = (int)(effectiveWidth * transition.TransitionFactor);
				// Both are truncated to whole numbers at each step, so a step of 1 times 1.5 stays
				// 1, while a step of 2 would become 3.
				step = (int)(step * transition.TransitionFactor);
				period = transition.NextPeriod;
			}

			var i = 0;

			// Takes the first mark on a multiple of the chosen period, skips step marks, then
			// resumes the search one mark at a time.
			while (i < _barMarks.Count)
			{
				if (_barMarks[i].Date.IsMultipleOf(period))
				{
					var item = _barMarks[i];
					_minorMarks.Add(new Mark(item.BarIndex, item.X, item.Date, period));
					i += step;
				}
				else
				{
					i++;
				}
			}
		}


		private void CreateMarksToDraw()
		{
			// Coarser periods come first, then left to right. A mark is kept only if every mark
			// kept so far lies at least the minimum space away, so coarser marks win any crowding.
			var sortedMarkList = _minorMarks.Concat(_majorMarks)
											.OrderByDescending(item => item.Period, Comparer)
											.ThenBy(item => item.X)
											.ToArray();

			foreach (var mark in sortedMarkList)
			{
				if (_marksToDraw.Any(p => Math.Abs(p.X - mark.X) < _minSpaceBetweenMarks))
					continue;

				_marksToDraw.Add(mark);
			}
		}

	

		private static int NormalizeStart(int start)
		{
			return start >= 0 ? start : 0;
		}


		private int NormalizeEnd(int count)
		{
			// Only clips at the bar count; negative values pass through.
			return count <= _barService.GetCount() ? count : _barService.GetCount();
		}


		private int GetMinLabelWidth()
		{
			var font = _gdiService.CreateFont(_templateService.GetRulerTemplate().Font);
			// Width in pixels of the sample text in the ruler template's font.
			var size = TextRenderer.MeasureText(DateLabelFormat, font).Width;

			return size + 2;
		}
	}
}
