/*
 * Fetches trade history asynchronously for one trading account, with a cap on the number of
 * requests. The attribute only silences a code-analysis design rule.
 */
using System.Collections.Generic;
using SolnoTix.Services.TradingAdvisor;
using System.Threading.Tasks;

namespace SolnoTix.Services.TradingHistory
{
    public interface ITradingHistoryService
    {
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        Task<List<TradeHistory>> GetTradingHistory(TradingAccount selectedAccount, int maxRequestCount);
    }
}
