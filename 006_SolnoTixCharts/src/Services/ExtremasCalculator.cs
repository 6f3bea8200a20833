/*
 * Computes high/low zones: for each domain period visible on the chart it finds the minimum and
 * maximum bar value and turns them into screen rectangles. Results are cached per drawing pass;
 * the PrepareForDrawingRequestedEvent handler clears them and reads the bar width, and zones are
 * rebuilt lazily the next time Areas, GetMinMax or CreateAreas is used. GetMinMax reports the
 * range of the last zone built, the one whose period reaches the start item index.
 */
using IxneDor.Helpers;
using SolnoTix.Charts.Events;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Enums;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace SolnoTix.Charts.Services
{
	internal class ExtremasCalculator : IExtremasCalculator
	{
		private struct Area
		{
			public int Start
			{
				get; set;
			}
			public int End
			{
				get; set;
			}
			public MinMax Extr
			{
				get; set;
			}
		}

		private readonly IDomainPeriodService _domainPeriodService;
		private readonly IXTransformationService _xTransformationService;
		private readonly IBarService _barService;
		private readonly IPeriodService _periodService;
		private readonly ILayerVisibilityService _layerVisibilityService;
		private readonly List<Area> _storage = new List<Area>();
		private Rectangle[] _areas = null;
		private MinMax _minMax;
		private int _barWidth;

		/// <summary>
		/// An empty list triggers a rebuild, so when zones are hidden or no bars exist the
		/// computation is retried on every access.
		/// </summary>
		private List<Area> Areas
		{
			get
			{
				if (_storage.Count == 0)
					ComputeAreas();
				return _storage;
			}
		}

		public ExtremasCalculator(IBarService barService, IDomainPeriodService domainPeriodService, IXTransformationService xTransformationService, IEventAggregator eventAggregator
			, IPeriodService periodService, ILayerVisibilityService layerVisibilityService)
		{
			_barService = barService;
			_domainPeriodService = domainPeriodService;
			_xTransformationService = xTransformationService;
			_periodService = periodService;
			_layerVisibilityService = layerVisibilityService;
			eventAggregator.GetEvent<PrepareForDrawingRequestedEvent>().Subscribe(OnPrepareForDrawing);
		}

		public MinMax GetMinMax()
		{
			if (_minMax == MinMax.Empty && _periodService.GetPeriod() != PeriodType.None)
				ComputeAreas();
			return _minMax;
		}

		private void OnPrepareForDrawing(long obj)
		{
			_areas = null;
			_minMax = MinMax.Empty;
			_storage.Clear();
			_barWidth = (int)_xTransformationService.GetEffectiveItemWidth();
		}
		public Rectangle[] CreateAreas(IYTransformationService yTransformationService)
		{
			// Rectangles are cached on the first call of a pass, so later calls in the same pass
			// reuse them whatever y transformation they pass.
			return _areas ?? (_areas = Areas.Select((area, i) => CreateRect(yTransformationService, area, i)).ToArray());
		}

		private void ComputeAreas()
		{
			PeriodType prevPeriod = _domainPeriodService.GetDomainPeriod();
			if (!_layerVisibilityService.IsHighLowZoneVisible() || prevPeriod == PeriodType.None || _barService.GetCount() == 0)
				return;
			int stopIndex = _barService.NormalizeIndex(_xTransformationService.GetStartItemIndex()); ;
			// Walks period by period from the period holding the end item to the start item,
			// adding one area per period; the do-while always adds at least one, so Last() below
			// has an element.
			DateTime prevDate = _barService.GetDate(_xTransformationService.GetEndItemIndex()).Truncate(prevPeriod);
			int startIndex = (int)_xTransformationService.GetIndexByDate(prevDate).Value;
			int nextIndex;
			do
			{
				DateTime nextDate = prevDate.AddPeriod(prevPeriod, 1);
				nextIndex = (int)_xTransformationService.GetIndexByDate(nextDate).Value;
				// fix is true when the bar found for the next period boundary still belongs to the
				// earlier period. Example: startIndex 50, nextIndex 30, fix false gives an area
				// from 31 to 50 and the next area ends at 30; with fix true the area runs 30 to 50
				// and the next ends at 29.
				bool fix = _barService.GetDate(nextIndex).Truncate(prevPeriod) < nextDate;
				_storage.Add(CreateArea(nextIndex + (fix ? 0 : 1), startIndex));
				startIndex = nextIndex + (fix ? -1 : 0);
				prevDate = nextDate;
			}
			while (nextIndex > stopIndex);
			_minMax = _storage.Last().Extr;
		}
		private Area CreateArea(int startIndex, int stopIndex)
		{
			return new Area
			{
				Start = startIndex,
				End = stopIndex,
				Extr = _barService.GetMinMaxValue(startIndex, stopIndex - startIndex + 1)
			};
		}

		private Rectangle CreateRect(IYTransformationService yTransformationService, Area area, int index)
		{
			// The last area stretches to the start item and the first to the left edge; the extra
			// bar width and one pixel make both edges inclusive.
			int right = _xTransformationService.GetXByIndex(index == Areas.Count - 1 ? _xTransformationService.GetStartItemIndex() : area.Start);
			int left = index == 0 ? 0 : _xTransformationService.GetXByIndex(area.End);
			int top = yTransformationService.GetYByValue(area.Extr.Max).ToInt();
			int bottom = yTransformationService.GetYByValue(area.Extr.Min).ToInt();
			return new Rectangle(left, top, right - left + _barWidth + 1, bottom - top + 1);
		}
	}
}
