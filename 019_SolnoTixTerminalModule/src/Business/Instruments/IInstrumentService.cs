/*
 * Builds instrument view models from an already loaded market DTO or from a market id, and stores
 * per-market trade size and price tolerance settings keyed by market id. Both settings are
 * nullable when saved and when read.
 */
using System;
using System.Threading.Tasks;
using SolnoTix.Services.DataObjects;

namespace SolnoTix.TerminalModule.Business.Instruments
{
    public interface IInstrumentService
    {
        IInstrumentViewModel GetModel(ApiMarketInformationDTO market);
        /// <summary>
        /// Callback variant: it returns nothing and reports either the model or an ErrorDTO through
        /// the two delegates.
        /// </summary>
        void GetModel(int marketId, Action<IInstrumentViewModel> onSuccess, Action<ErrorDTO> onError);

        /// <summary>
        /// Task-based variant of the id lookup; the caller awaits the model.
        /// </summary>
        Task<IInstrumentViewModel> GetModelAsync(int marketId);

        void SaveTradeSize(int marketId, decimal? tradeSize);
        decimal? GetTradeSize(int marketId);
        void SavePriceTolerance(int marketId, int? priceTolerance);
        int? GetPriceTolerance(int marketId);
    }
}
