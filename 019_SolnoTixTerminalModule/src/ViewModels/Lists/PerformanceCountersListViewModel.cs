/*
 * Lists performance counter categories as rows, each summarising that category's recorded hits. A
 * row computes its statistics once when built, so it never changes afterwards; the view model
 * builds all rows in its constructor and rebuilds them whenever RefreshCommand runs.
 */
using System.Collections.Generic;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using SolnoTix.Services.Performance;
using Prism.Events;
using SolnoTix.Services.Performance.Counters;

namespace SolnoTix.TerminalModule.ViewModels.Lists
{
    public class PerformanceCountersDataRow
    {
        public string TypeValue { get; }

        public string CategoryValue { get; }

        public int HitsCount { get; private set; }

        public long LastHit { get; private set; }

        public long AverageHit { get; private set; }

        public long MaxHit { get; private set; }

        public long MinHit { get; private set; }

        public PerformanceCountersDataRow(IPerformanceCategory counter)
        {
            // Type and category are kept as text for display.
            TypeValue = counter.Type.ToString();
            CategoryValue = counter.Category.ToString();
            FillHits(counter.GetHits());
        }

        private void FillHits(ICollection<long> hits)
        {
            // The count is recorded even when there are no hits; the other statistics then stay at
            // 0.
            HitsCount = hits.Count;

            if (!hits.Any())
            {
                return;
            }

            // Last follows the collection's order; the long cast truncates the average, so hits of
            // 3 and 4 give 3.
            LastHit = hits.Last();
            MaxHit = hits.Max();
            MinHit = hits.Min();
            AverageHit = (long)hits.Average();
        }
    }

    public class PerformanceCountersListViewModel : ListViewModel<PerformanceCountersDataRow>
    {
        private readonly IPerformanceService _performanceService;

        public IDelegateCommand RefreshCommand { get; }

        public PerformanceCountersListViewModel(
            ILocalizationRegistry localizationRegistry,
            IEventAggregator aggregator,
            IPerformanceService performanceService)
            : base(localizationRegistry, aggregator)
        {
            _performanceService = performanceService;
            // Filled before RefreshCommand exists, so the list is populated as soon as the view
            // model is created.
            FillData();
            RefreshCommand = new DelegateCommandEx(FillData);
        }

        private void FillData()
        {
            // Each refresh replaces every row with new ones built from the service's current
            // categories.
            Items.Fill(_performanceService.GetCategories().Select(e => new PerformanceCountersDataRow(e)));
        }
    }
}
