using GALVENO.UI.ViewModels;
using SolnoTix.TerminalModule.Business.Services.DataObjects;
using SolnoTix.Services.Interfaces;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.TradingAccountSelector
{
    /// <summary>
    /// The selector while no one is logged in: it shows the session's account, if any, and offers
    /// no switch.
    /// </summary>
    public class OfflineTradingAccountSelector : ViewModelBase, ITradingAccountSelector
    {
        private readonly ISession _session;

        public OfflineTradingAccountSelector(ISession session, IEventAggregator eventAggregator)
            : base(null, eventAggregator)
        {
            _session = session;
        }

        /// <inheritdoc />
        public TradingAccountDTO ActiveAccount => _session.ActiveTradingAccount;

        /// <inheritdoc />
        public TradingAccountInfo[] TradingAccounts { get; } = new TradingAccountInfo[0];

        /// <inheritdoc />
        public bool TradingAccountsEnabled => false;

        /// <inheritdoc />
        public void Init()
        {
            OnPropertyChanged(nameof(ActiveAccount));
        }
    }
}
