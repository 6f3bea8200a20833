/*
 * Lists chart bars, each with the names of outputs that have a value and triggers that fire on
 * that bar. Initialize binds the adapter and chart, then fills the list. OnAlgorithmsCalculated
 * and changes to ShowEmpty rebuild it through FillItems, which clears the list until both are
 * bound. GetItems walks the bars by index and asks GetBarInfo for a comma-separated summary of
 * each one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using IxneDor.Algo.Interfaces;
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Localization;
using SolnoTix.Interfaces;
using GALVENO.UI.Core;
using GALVENO.UI.ViewModels.Dialogs;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Interfaces;
using Prism.Events;

namespace SolnoTix.UI.ViewModels.Indicators
{
    public class TradingSystemEventsViewModel : DialogListViewModel<TradingSystemEventsViewModel.DataRow>
    {
        private ITradingSystemAdapter _adapter;
        private IInstrumentChartViewModel _chartModel;
        private readonly IDataFormatter _dataFormatter;
        /// <summary>
        /// Property names of the adapter's trades, captured once at Initialize; triggers with these
        /// names count as trading events.
        /// </summary>
        private string[] _tradingProperties;
        private bool _showEmpty;

        public bool ShowEmpty
        {
            get { return _showEmpty; }
            set { Set(ref _showEmpty, value, FillItems); }
        }

        /// <summary>
        /// GetBarInfo reads this on the next fill; setting it does not rebuild the list by itself.
        /// </summary>
        public bool ShowTradingEvents { get; set; }

        protected override string KeyTitle => "TradingSystemEventsViewModel_Title";

        public override ViewType ViewType => DialogViews.TradingSystemEvents;

        #region Constructors

        public TradingSystemEventsViewModel(ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator, IDataFormatter dataFormatter)
            : base(localizationRegistry, eventAggregator)
        {
            _dataFormatter = dataFormatter;
            ShowTradingEvents = true;
        }

        #endregion

        public void Initialize(ITradingSystemAdapter adapter, IInstrumentChartViewModel chartModel)
        {
            _adapter = adapter;
            _chartModel = chartModel;
            _tradingProperties = _adapter.Trades.Select(e => e.PropertyName).ToArray();
            FillItems();
        }

        public void OnAlgorithmsCalculated()
        {
            FillItems();
        }

        private void FillItems()
        {
            if (_adapter == null || _chartModel == null)
            {
                Items.Clear();
                return;
            }

            Items.Fill(GetItems());
        }

        private IEnumerable<DataRow> GetItems()
        {
            var bars = _chartModel.Bars;
            // Bar index i is also used to index every output and trigger series, so those series
            // are expected to line up with the bars.
            for (var i = 0; i < bars.Count; i++)
            {
                var info = GetBarInfo(i);
                // Bars with nothing to report are skipped unless ShowEmpty is set.
                if (ShowEmpty || info.Length > 0)
                    yield return new DataRow(bars[i], _dataFormatter, info);
            }
        }

        private string GetBarInfo(int i)
        {
            var sb = new StringBuilder();

            foreach (var output in _adapter.Outputs)
                if (!double.IsNaN(output.Series[i]))
                    sb.Append(", " + output.Name);

            // When ShowTradingEvents is false, triggers whose PropertyName belongs to a trade are
            // left out.
            foreach (var trigger in _adapter.Triggers.Where(e => ShowTradingEvents || !_tradingProperties.Contains(e.PropertyName)))
                if (trigger.Series[i])
                    sb.Append(", " + trigger.Name);

            var result = sb.ToString();

            // Every name is prefixed with ", ", so the first two characters are dropped. For
            // example, output A and trigger B give ", A, B", then "A, B". A bar with no hits gives
            // an empty string.
            return result.Length > 0 ? result.Substring(2) : result;
        }

        #region DataRow class

        public class DataRow : LocalizableObject
        {
            private readonly IDataFormatter _formatter;

            public DateTime Date { get; }
            public string DateValue { get; private set; }
            public string Text { get; private set; }

            public DataRow(IDataBar bar, IDataFormatter formatter, string info)
                : base(null)
            {
                _formatter = formatter;

                Date = bar.Date;
                DateValue = _formatter.FormatDate(Date);
                Text = info;
            }

            protected override void OnLocalizationChangedEvent(EventArgs obj)
            {
                base.OnLocalizationChangedEvent(obj);

                // After a localization change, the date string is recomputed and announced so that
                // bound views show the new format.
                DateValue = _formatter.FormatDate(Date);
                OnPropertyChanged(nameof(DateValue));
            }
        }

        #endregion
    }
}
