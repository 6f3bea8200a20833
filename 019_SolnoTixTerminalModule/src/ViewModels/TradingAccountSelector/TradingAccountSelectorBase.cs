using System.Linq;
using GALVENO.UI.ViewModels;
using SolnoTix.TerminalModule.Business.Services.DataObjects;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Interfaces;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.TradingAccountSelector
{
    /// <summary>
    /// Lets the user switch between the open trading accounts of the client account logged in.
    /// </summary>
    public class TradingAccountSelectorBase : ViewModelBase, ITradingAccountSelector
    {
        private TradingAccountInfo[] _tradingAccounts = new TradingAccountInfo[0];

        public TradingAccountSelectorBase(ISession session, SolnoTix.Services.ISessionManager sessionManager, IEventAggregator eventAggregator)
            : base(null, eventAggregator)
        {
            Session = session;
            SessionManager = sessionManager;
        }

        protected ISession Session { get; }

        protected SolnoTix.Services.ISessionManager SessionManager { get; }

        /// <inheritdoc />
        public TradingAccountDTO ActiveAccount => Session.ActiveTradingAccount;

        /// <inheritdoc />
        public TradingAccountInfo[] TradingAccounts
        {
            get { return _tradingAccounts; }
            private set { Set(ref _tradingAccounts, value, nameof(TradingAccounts), nameof(TradingAccountsEnabled)); }
        }

        /// <inheritdoc />
        public bool TradingAccountsEnabled => TradingAccounts.Length > 1;

        /// <summary>
        /// Lists the accounts; call it again after a switch.
        /// </summary>
        public void Init()
        {
            var active = ActiveAccount?.TradingAccountId;
            TradingAccounts = GetAccounts()
                .Select(e => new TradingAccountInfo(e, e.TradingAccountId == active, Select))
                .ToArray();
            OnPropertyChanged(nameof(ActiveAccount));
        }

        /// <summary>
        /// Gets the open trading accounts of the active client account.
        /// </summary>
        protected virtual TradingAccountDTO[] GetAccounts()
        {
            return (Session.ActiveClientAccount?.TradingAccounts ?? new TradingAccountDTO[0])
                .Where(e => e.TradingAccountStatus == TradingAccountStatus.Open)
                .ToArray();
        }

        /// <summary>
        /// Makes <paramref name="account"/> the active trading account.
        /// </summary>
        protected virtual void Activate(TradingAccountDTO account)
        {
            SessionManager.SetActiveTradingAccount(account, false);
        }

        private void Select(TradingAccountDTO account)
        {
            Activate(account);
            Init();
        }
    }
}
