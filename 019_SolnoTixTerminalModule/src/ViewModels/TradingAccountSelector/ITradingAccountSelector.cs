/*
 * Exposes the active trading account, the list of trading accounts and whether trading accounts
 * are enabled, plus an Init method.
 */
using SolnoTix.Services.DataObjects;
using SolnoTix.TerminalModule.Business.Services.DataObjects;

namespace SolnoTix.TerminalModule.ViewModels.TradingAccountSelector
{
    public interface ITradingAccountSelector
    {
        TradingAccountDTO ActiveAccount { get; }

        TradingAccountInfo[] TradingAccounts { get; }

        bool TradingAccountsEnabled { get; }

        void Init();
    }
}
