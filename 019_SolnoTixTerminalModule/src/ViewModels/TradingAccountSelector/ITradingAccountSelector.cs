using SolnoTix.Services.DataObjects;

namespace SolnoTix.TerminalModule.ViewModels.TradingAccountSelector
{
    /// <summary>
    /// Call Init before reading the accounts.
    /// </summary>
    public interface ITradingAccountSelector
    {
        TradingAccountDTO ActiveAccount { get; }

        TradingAccountInfo[] TradingAccounts { get; }

        bool TradingAccountsEnabled { get; }

        void Init();
    }
}
