/*
 * Maps between bar indices, screen X coordinates and dates for one chart. OnPrepareForDrawing
 * snapshots width, bar width, zoom, center offset, period and right margin once per drawing
 * version and derives the visible index range; later conversions use those snapshots. Index 0 is
 * the first stored date, higher indices lie further left, and with no center offset the negative
 * indices fill the right margin. Dates beyond the stored bars are extrapolated by whole periods.
 * The computed layout can be written to and read from XML attributes.
 */
using IxneDor.Algo.Interfaces;
using SolnoTix.Interfaces;
using SolnoTix.Charts.Events;
using SolnoTix.Charts.Helpers;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Enums;
using JetBrains.Annotations;
using Prism.Events;
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace SolnoTix.Charts.Services
{
    public sealed class XTransformationService : IXTransformationService, IXmlSerializable
    {
        private readonly IBarService _dataService;
        private readonly IDisplaySettingsService _displaySettingsService;
        private readonly IPeriodService _periodService;
        private readonly ISizeService _sizeService;
        private readonly ITemplateService _templateService;

        /// <summary>
        /// Last version processed. A repeated call with the same version does nothing, so the Y
        /// service can call OnPrepareForDrawing directly without recomputing.
        /// </summary>
        private long _currentVersion;

        private decimal _barWidth;
        private decimal _centerOffsetX;
        private decimal _effectiveItemWidth;

        private decimal _effectiveWidth;
        private decimal _margin;
        private PeriodType _period;
        private int _startItemIndex;
        private int _visibleItemCount;
        private decimal _width;
        private decimal _zoomX;
        private int _endItemIndex;

        public XTransformationService(IBarService dataService,
            IPeriodService periodService,
            IDisplaySettingsService displaySettingsService,
            [NotNull] ISizeService sizeService,
            IEventAggregator eventAggregator,
            ITemplateService templateService)
        {
            if (dataService == null)
            {
                throw new ArgumentNullException("dataService");
            }

            if (periodService == null)
            {
                throw new ArgumentNullException("periodService");
            }

            if (templateService == null)
            {
                throw new ArgumentNullException("templateService");
            }

            _dataService = dataService;
            _periodService = periodService;
            _displaySettingsService = displaySettingsService;
            _sizeService = sizeService;
            _templateService = templateService;

            // Without an aggregator there is no subscription, and the layout only changes when
            // OnPrepareForDrawing is called directly.
            if (eventAggregator != null)
            {
                eventAggregator.GetEvent<PrepareForDrawingRequestedEvent>()
                    .Subscribe(OnPrepareForDrawing);
            }
        }

        #region ZoomPeriodPan

        /// <summary>
        /// Example: width 800, bar width 8, zoom 1, center offset 0 and RightMargin 4 give item
        /// width 8, margin (4 + 1) * 8 = 40, start index floor(-40 / 8) = -5, effective width 760,
        /// visible count ceil(808 / 8) = 101 and end index 95. The count is one more than
        /// ceil(width / item width), to cover a partial bar. A width of zero or less gives zero
        /// visible items and zero effective width.
        /// </summary>
        public void OnPrepareForDrawing(long version)
        {
            if (_currentVersion == version)
            {
                return;
            }

            _width = _sizeService.GetWidth();
            _barWidth = _displaySettingsService.GetItemWidth();
            _zoomX = _displaySettingsService.GetZoomX();
            _centerOffsetX = _displaySettingsService.GetCenterOffsetX();
            _period = _periodService.GetPeriod();
            _effectiveItemWidth = _barWidth * _zoomX;
            _margin = (decimal)(_templateService.GetAppearanceTemplate().Miscellaneous.RightMargin + 1) * _effectiveItemWidth;
            _startItemIndex = (int)Math.Floor((-_centerOffsetX * _zoomX - _margin) / (_effectiveItemWidth));
            _effectiveWidth = _width > 0
                ? _width - _margin
                : 0;
            _visibleItemCount = _width > 0
                ? (int)Math.Ceiling((_width + _effectiveItemWidth) / _effectiveItemWidth)
                : 0;

            _endItemIndex = _startItemIndex + _visibleItemCount - 1;
            _currentVersion = version;
        }

        /// <summary>
        /// Finds the bar under x, then adds the fraction of a bar between that bar's X and x as the
        /// same fraction of a period. With effective width 760, zoom 1, offset 0 and bar width 8, x
        /// = 755 gives index 1 at X 752, so the result is bar 1's date plus 0.375 of a period.
        /// </summary>
        public DateTime GetDateByScreenX(double x)
        {
            var itemIndex = GetIndexByScreenX((int)x);
            var xByIndex = GetXByIndex(itemIndex);
            var difference = (x - xByIndex) / (double)_effectiveItemWidth;

            DateTime previous = GetBarDate(itemIndex, _period);
            var milliSeconds = _period.TotalMilliseconds() * difference;

            return previous.AddMilliseconds(milliSeconds);
        }

        public long? GetIndexByDate(DateTime date)
        {
            return GetDateIndex(date, _period);
        }

        /// <summary>
        /// A date with no index resolves to index 0 through GetValueOrDefault. The offset from that
        /// bar's date, counted in periods by Diff, is scaled to pixels and added to the bar's exact
        /// X before rounding.
        /// </summary>
        public int GetScreenXByDate(DateTime date)
        {
            long index = GetDateIndex(date, _period).GetValueOrDefault();
            DateTime coverage = GetBarDate(index, _period);
            decimal difference = (decimal)date.Diff(coverage, _period) * _effectiveItemWidth;

            return ((long)decimal.Round(GetDecimalXByIndex(index) + difference)).Normalize();
        }

        public int GetStartItemIndex()
        {
            return _startItemIndex;
        }

        public int GetEndItemIndex()
        {
            return _endItemIndex;
        }

        public int GetVisibleItemCount()
        {
            return _visibleItemCount;
        }

        public decimal GetEffectiveItemWidth()
        {
            return _effectiveItemWidth;
        }

        public int GetXByIndex(long index)
        {
            return ((long)decimal.Round(GetDecimalXByIndex(index))).Normalize();
        }

        /// <summary>
        /// Inverse of GetDecimalXByIndex rounded up. With effective width 760, zoom 1, offset 0 and
        /// bar width 8, x = 760 gives 0, x = 755 and 752 give 1, and x = 751 gives 2.
        /// </summary>
        public int GetIndexByScreenX(int x)
        {
            return (int)
                Math.Ceiling(((_effectiveWidth - x) / _zoomX - _centerOffsetX) / _barWidth);
        }

        /// <summary>
        /// Needs at least one stored date, as allDates[0] is read first. Below 0 the date steps
        /// from the first date, so index -3 calls AddPeriod(period, 3). At or past the end it steps
        /// from the last date: with 100 dates, index 102 gives endCount 100 - 102 - 1 = -3.
        /// </summary>
        private DateTime GetBarDate(long estimatedIndex, PeriodType period)
        {
            IDatePoint[] allDates = _dataService.GetAllDates();
            DateTime firstBarTime = allDates[0].Date;

            if (estimatedIndex < 0)
            {
                // this item is before real data - we must calculate its time
                return firstBarTime.AddPeriod(period, -estimatedIndex);
            }

            DateTime lastBarTime = allDates[allDates.Length - 1].Date;

            if (estimatedIndex >= allDates.Length)
            {
                // this item is after real data - we must calculate its time
                int endCount = (int)(allDates.Length - estimatedIndex - 1);
                return lastBarTime.AddPeriod(period, endCount);
            }

            return allDates[estimatedIndex].Date;
        }

        /// <summary>
        /// Tries both ends first: dates at or after the first stored date get -Diff from it, and
        /// dates before the last get Diff from the last plus the bar count. Otherwise it scans for
        /// all[i] &gt; date &gt;= all[i + 1] and returns i + 1: for 10:15, 10:10, 10:05 and 10:12
        /// the result is 1. Null when no pair matches.
        /// </summary>
        private long? GetDateIndex(DateTime date, PeriodType period)
        {
            DateTime first = _dataService.GetFirstDate();

            if (date >= first)
            {
                return -(long)date.Diff(first, period);
            }

            DateTime last = _dataService.GetLastDate();

            if (date < last)
            {
                return (long)last.Diff(date, period) + _dataService.GetCount();
            }

            IDatePoint[] all = _dataService.GetAllDates();

            for (int i = 0; i < all.Length - 1; ++i)
            {
                DateTime current = all[i].Date;
                DateTime next = all[i + 1].Date;

                if (current > date && next <= date)
                {
                    return i + 1;
                }
            }

            return null;
        }

        /// <summary>
        /// Index 0 lands at effectiveWidth minus the zoomed center offset; each higher index moves
        /// barWidth * zoomX pixels left.
        /// </summary>
        private decimal GetDecimalXByIndex(long index)
        {
            return ((-index * _barWidth - _centerOffsetX) * _zoomX + _effectiveWidth);
        }

        #endregion ZoomPeriodPan

        #region serialization

        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        /// <summary>
        /// The period is stored as its integer value, which Enum.Parse accepts. The services and
        /// the current version are not in the XML, so the next OnPrepareForDrawing with a new
        /// version overwrites everything read here. Skip moves the reader past the element.
        /// </summary>
        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            _centerOffsetX = decimal.Parse(reader.GetAttribute("centerOffsetX"), CultureInfo.InvariantCulture);
            _width = decimal.Parse(reader.GetAttribute("width"), CultureInfo.InvariantCulture);
            _margin = decimal.Parse(reader.GetAttribute("margin"), CultureInfo.InvariantCulture);
            _zoomX = decimal.Parse(reader.GetAttribute("zoomX"), CultureInfo.InvariantCulture);
            _barWidth = decimal.Parse(reader.GetAttribute("barWidth"), CultureInfo.InvariantCulture);
            _effectiveItemWidth = decimal.Parse(reader.GetAttribute("effectiveItemWidth"), CultureInfo.InvariantCulture);
            _effectiveWidth = decimal.Parse(reader.GetAttribute("effectiveWidth"), CultureInfo.InvariantCulture);
            _startItemIndex = int.Parse(reader.GetAttribute("startItemIndex"));
            _visibleItemCount = int.Parse(reader.GetAttribute("visibleItemCount"));
            _endItemIndex = int.Parse(reader.GetAttribute("endItemIndex"));
            _period = (PeriodType)Enum.Parse(typeof(PeriodType), reader.GetAttribute("period"));
            reader.Skip();
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("centerOffsetX", _centerOffsetX.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("width", _width.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("margin", _margin.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("zoomX", _zoomX.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("barWidth", _barWidth.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("period", ((int)_period).ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("startItemIndex", _startItemIndex.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("effectiveItemWidth", _effectiveItemWidth.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("effectiveWidth", _effectiveWidth.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("visibleItemCount", _visibleItemCount.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("endItemIndex", _endItemIndex.ToString(CultureInfo.InvariantCulture));
        }

        #endregion serialization
    }
}
