/*
 * Enumerates the bars currently visible on the chart, pairing each with its position inside the
 * visible window and its absolute bar index. The collection only holds the two services, and each
 * GetEnumerator call builds a new enumerator. That enumerator's Reset asks the x-transformation
 * service for the start index and visible count, normalizes the start through the bar service, and
 * copies the selected bars into an array. MoveNext then walks that array, updating one shared
 * BarData instance instead of creating new ones.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Algo.Interfaces;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.Helpers
{
    public class BarData
    {
        public IDataBar Bar { get; set; }
        public int Index { get; set; }
        public int BarIndex { get; set; }
    }

    public class BarsCollection : IEnumerable<BarData>
    {
        private readonly IBarService _barService;
        private readonly IXTransformationService _xTransformationService;

        public BarsCollection(IBarService barService, IXTransformationService xTransformationService)
        {
            _barService = barService;
            _xTransformationService = xTransformationService;
        }

        public IEnumerator<BarData> GetEnumerator()
        {
            return new BarEnumerator(_barService, _xTransformationService);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Constructing the enumerator already runs Reset, so the window and bar snapshot are taken
        /// when GetEnumerator is called, not when iteration begins.
        /// </summary>
        private class BarEnumerator : IEnumerator<BarData>
        {
            private IBarService _barService;
            private IXTransformationService _xTransformationService;
            private IDataBar[] _bars;
            private int _i;
            private int _itemsCount;
            private int _startIndex;            

            public BarEnumerator(IBarService barService, IXTransformationService xTransformationService)
            {
                _barService = barService;
                _xTransformationService = xTransformationService;
                Reset();
            }

            /// <summary>
            /// Drops the service and bar references; a later Reset or MoveNext on this instance has
            /// nothing to work with.
            /// </summary>
            public void Dispose()
            {
                _barService = null;
                _xTransformationService = null;
                _bars = null;
            }

            public bool MoveNext()
            {
                // Stops at whichever is smaller, the visible count or the snapshot length, so the
                // array is never indexed past its end even when fewer bars were selected than the
                // count.
                if (_i < _itemsCount && _i < _bars.Length)
                {
                    SetCurrent();
                    _i++;
                    return true;
                }
                else
                {
                    // After the last bar, Current becomes null rather than keeping the final bar.
                    Current = null;
                    return false;
                }
            }

            public void Reset()
            {
                // One BarData object is reused for every step, so a caller that keeps Current
                // across MoveNext calls sees it change; copy the values if they must persist.
                Current = new BarData();
                _startIndex = _barService.NormalizeIndex(_xTransformationService.GetStartItemIndex());
                _itemsCount = _xTransformationService.GetVisibleItemCount();
                _bars = _barService.SelectBars(_startIndex, _itemsCount).ToArray();
                _i = 0;
            }

            private void SetCurrent()
            {
                Current.Bar = _bars[_i];
                // BarIndex is absolute and Index is relative to the window: with a normalized
                // start of 100 and _i at 3, BarIndex is 103 and Index is 3.
                Current.BarIndex = _i + _startIndex;
                Current.Index = _i;
            }

            public BarData Current { get; private set; }

            object IEnumerator.Current
            {
                get { return Current; }
            }
        }
    }
}
