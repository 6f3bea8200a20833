/*
 * Returns bars for a chart view model directly, or PriceBar arrays asynchronously for a market,
 * period, price type and date range; Unsubscribe takes a chart model.
 */
using IxneDor.Algo;
using SolnoTix.Enums;
using IxneDor.Algo.Interfaces;
using IxneDor.DateTimeManagement;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Enums;
using System.Threading.Tasks;

namespace SolnoTix.UI.Business.BarData
{
    public interface IDataSeriesService
    {
        IDataBar[] GetSeries(IInstrumentChartViewModel model);

        Task<PriceBar[]> GetSeries(int marketId, PeriodType period, PriceType priceType, DateRange dateRange);

        void Unsubscribe(IInstrumentChartViewModel model);
    }
}
