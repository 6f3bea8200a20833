using System;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using SolnoTix.TerminalModule.Business.Services.DataObjects;

namespace SolnoTix.TerminalModule.ViewModels.TradingAccountSelector
{
    /// <summary>
    /// One trading account the user can switch to.
    /// </summary>
    public class TradingAccountInfo
    {
        public TradingAccountInfo(TradingAccountDTO account, bool isActive, Action<TradingAccountDTO> select)
        {
            Account = account;
            IsActive = isActive;
            SelectCommand = new DelegateCommandEx(() => select(account), () => !IsActive);
        }

        /// <summary>Gets the account.</summary>
        public TradingAccountDTO Account { get; }

        /// <summary>Gets the name shown for the account.</summary>
        public string Name => Account.TradingAccountCode;

        /// <summary>Gets whether this is the account trading now.</summary>
        public bool IsActive { get; }

        /// <summary>Gets the command that makes this the active account.</summary>
        public IDelegateCommand SelectCommand { get; }
    }
}
