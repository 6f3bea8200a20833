/*
 * Read view of the session: ids, user names, user type, active and logon client accounts, trading
 * account, status, server settings and client flags. ClientAccountId is the only settable member.
 */
using SolnoTix.Interfaces;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.SessionManagement;
using SolnoTix.Services.Settings;
using SolnoTix.TerminalModule.Business.Services.DataObjects;

namespace SolnoTix.Services.Interfaces
{
	public interface ISession
	{
		string SessionId { get; }

		string LogOnUserName { get; }

		string UserName { get; }

		AuthenticationUserType UserType { get; }

		AccountInformationResponseDTO ActiveClientAccount { get; }

		TradingAccountDTO ActiveTradingAccount { get; }

        /// <summary>
        /// This is the client account that was used at login
        /// </summary>
	    AccountInformationResponseDTO LogonClientAccount { get; }

		SessionStatus Status { get; }

		IServerSettings ServerSettings { get; }

		bool IsTradingAdvisorAccount { get; }

		bool IsNfaEnabledClient { get; }

		bool IsDmaClient { get; }
		
		/// <summary>
		/// Nullable, unlike ClientAccountId, so callers must handle a missing value.
		/// </summary>
		int? TradingAccountId { get; }

		int GetAccountId(IMarket market);

		int ClientAccountId { get; set; }
	}
}
