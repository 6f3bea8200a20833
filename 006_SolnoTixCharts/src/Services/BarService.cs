/*
 * Holds the chart's bar series as an array and answers index-clamped lookups, windowed selections
 * and the min/max value range over a window of bars. Callers use
 * ValueRangeServiceBase.GetMinMaxValue, which caches by start and count and calls ComputeMinMax
 * here on a miss. ComputeMinMax scans the bars and, unless the appearance template limits
 * auto-sizing to price, combines that range with the one from the injected indicator range
 * service. SetBars and FromXml replace the whole array, and most accessors need at least one bar
 * to be present.
 */
using System.Collections.Generic;
using System.Linq;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Interfaces;
using SolnoTix.Charts.Interfaces;
using IxneDor.Collections;
using Prism.Events;

namespace SolnoTix.Charts.Services
{
    public class BarService : ValueRangeServiceBase, IBarService, IValueRangeService
    {
        /// <summary>
        /// Range returned for an empty bar series, so ComputeMinMax never indexes into an empty
        /// array.
        /// </summary>
        internal static readonly MinMax DefaultMinMax = new MinMax(0, 0);
        private IDataBar[] _bars = new IDataBar[0];
        private readonly ITemplateService _templateService;
        private readonly IValueRangeService _indicatorValueRangeService;

        public BarService(IEventAggregator eventAggregator, ITemplateService templateService, IValueRangeService indicatorValueRangeService)
            : base(eventAggregator)
        {
            _templateService = templateService;
            _indicatorValueRangeService = indicatorValueRangeService;
        }

        /// <summary>
        /// Skip treats a negative start as zero and Take yields nothing for a non-positive count,
        /// so this is true only when the window overlaps the bars.
        /// </summary>
        public bool HasData(int startIndex, int itemCount)
        {
            return _bars.Skip(startIndex).Take(itemCount).Any();
        }

        public void SetBars(IEnumerable<IDataBar> bars)
        {
            if (bars == null)
            {
                throw new System.ArgumentNullException("bars");
            }
            // ToArray snapshots the sequence, so later changes to the caller's collection do not
            // reach the chart.
            _bars = bars.ToArray();
        }

        public System.DateTime GetFirstDate()
        {
            return _bars[0].Date;
        }

        public System.DateTime GetDate(int index)
        {
            return GetBar(index).Date;
        }

        public IDataBar GetBar(int index)
        {
            // Out-of-range indexes are clamped to the first or last bar rather than throwing, as
            // long as at least one bar exists.
            return _bars[NormalizeIndex(index)];
        }

        public int IndexOf(IDataBar bar)
        {
            return System.Array.IndexOf(_bars, bar);
        }

        public System.DateTime GetLastDate()
        {
            return _bars[_bars.Length - 1].Date;
        }

        public int GetCount()
        {
            return _bars.Length;
        }

        public IEnumerable<IDataBar> SelectBars(int startIndex, int itemCount)
        {
            itemCount = NormalizeCount(startIndex, itemCount);
            startIndex = NormalizeIndex(startIndex);
            return _bars.Skip(startIndex).Take(itemCount);
        }

        /// <summary>
        /// With bars present the result stays in 0..Length-1; with no bars, a non-negative input
        /// yields -1.
        /// </summary>
        public int NormalizeIndex(int estimatedStartIndex)
        {
            return estimatedStartIndex < 0 ? 0 : estimatedStartIndex >= _bars.Length ? _bars.Length - 1 : estimatedStartIndex;
        }

        public IDatePoint[] GetAllDates()
        {
            return _bars.ToArray<IDatePoint>();
        }

        protected override MinMax ComputeMinMax(int startIndex, int itemCount)
        {
            if (_bars.IsEmpty())
            {
                return DefaultMinMax;
            }
            var barsSeftyEdge = GetBarsMinMax(startIndex, itemCount);
            // When auto-size is set to price, indicators are ignored and the bars alone set the
            // vertical range.
            if (_templateService.GetAppearanceTemplate().Miscellaneous.AutoSizeYMinMaxBounds == SolnoTix.Charts.Templates.Interfaces.AutoSizeYMinMaxBounds.Price) 
            {
                return barsSeftyEdge;
            }
            var indicatorsSeftyEdge = _indicatorValueRangeService.GetMinMaxValue(startIndex, itemCount);                
            return new MinMax(barsSeftyEdge, indicatorsSeftyEdge);
        }

        /// <summary>
        /// The scan starts from the clamped start bar, so even a count of zero yields that one
        /// bar's range; with bars 0..4, start 3 and count 10, the count becomes 2 and bars 3 and 4
        /// are scanned.
        /// </summary>
        private MinMax GetBarsMinMax(int startIndex, int itemCount)
        {
            int count = NormalizeCount(startIndex, itemCount);
            int index = NormalizeIndex(startIndex);
            decimal minValue = _bars[index].Min;
            decimal maxValue = _bars[index].Max;
            for (int i = index + 1; i < _bars.Length && i < index + count; i++)
            {
                if (minValue > _bars[i].Min)
                {
                    minValue = _bars[i].Min;
                }
                if (maxValue < _bars[i].Max)
                {
                    maxValue = _bars[i].Max;
                }
            }            
            return new MinMax(minValue, maxValue);
        }

        /// <summary>
        /// Shrinks the count by how far the start was clamped, then trims it to the bars left. With
        /// 5 bars, start -3 and count 10 give 10 - 3 = 7, trimmed to 5; start 7 and count 4 give
        /// start 4 and count 4 + 3 = 7, trimmed to 1.
        /// </summary>
        private int NormalizeCount(int index, int count)
        {
            if (count < 0)
            {
                return 0;
            }
            int newIndex = NormalizeIndex(index);
            count -= newIndex - index;
            return (newIndex + count) > _bars.Length ? (_bars.Length - newIndex) : count;
        }

        internal void FromXml(string xml)
        {
            _bars = IxneDor.Helpers.XmlSerialaizerHelper.ToObject<PriceBar[]>(xml).OfType<IDataBar>().ToArray();
        }

        internal string GetXml()
        {
            // Only PriceBar instances pass OfType, so bars of any other IDataBar type are left out
            // of the XML.
            return IxneDor.Helpers.XmlSerialaizerHelper.ToXml(_bars.OfType<PriceBar>().ToArray());
        }
    }
}
