/*
 * Gathers the open trading accounts of the logon client account, its linked client accounts and
 * its other client accounts, and activates a chosen one through the session manager's
 * client-account switch. The base Init builds its list from GetAccounts, and selecting an entry
 * calls Activate and then Init again.
 */
using System.Linq;
using SolnoTix.TerminalModule.Business.Services.DataObjects;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Interfaces;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.TradingAccountSelector
{
    /// <summary>
    /// For a login with several client accounts: lists the open trading accounts of all of them,
    /// and switching to one also switches to its client account.
    /// </summary>
    public class G2TradingAccountSelector : TradingAccountSelectorBase
    {
        public G2TradingAccountSelector(ISession session, SolnoTix.Services.ISessionManager sessionManager, IEventAggregator eventAggregator)
            : base(session, sessionManager, eventAggregator)
        {
        }

        /// <inheritdoc />
        protected override TradingAccountDTO[] GetAccounts()
        {
            var logon = Session.LogonClientAccount;
            // With no logon account the sequence holds only null, which the Where drops, so the
            // list comes out empty.
            var clientAccounts = new[] { logon }
                .Concat(logon?.LinkedClientAccounts ?? new AccountInformationResponseDTO[0])
                .Concat(logon?.ClientAccounts ?? new AccountInformationResponseDTO[0])
                .Where(e => e != null);
            // An account reached through two client accounts is listed once: the copy found first
            // wins, in the order logon, linked, other.
            return clientAccounts
                .SelectMany(e => e.TradingAccounts ?? new TradingAccountDTO[0])
                .Where(e => e.TradingAccountStatus == TradingAccountStatus.Open)
                .GroupBy(e => e.TradingAccountId)
                .Select(e => e.First())
                .ToArray();
        }

        /// <inheritdoc />
        protected override void Activate(TradingAccountDTO account)
        {
            // Uses SetActiveClientAccount rather than the base's SetActiveTradingAccount, because
            // the account may belong to a client account other than the active one.
            SessionManager.SetActiveClientAccount(account);
        }
    }
}
