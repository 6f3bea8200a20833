using System.Collections;
using System.Collections.Generic;
using IxneDor.Core;
using SolnoTix.Services.SessionManagement;
using SolnoTix.TerminalModule.Business.Services.DataObjects;
using SolnoTix.TerminalModule.Business.Services.SessionManagement;
using SolnoTix.Services.Settings;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Responses;

namespace SolnoTix.Services
{
	/// <summary>
	/// Holds the logged-in user's session, credentials and active accounts. Reset returns it to the
	/// logged-out state.
	/// </summary>
	public interface ISessionManager
	{
		#region members


		/// <summary>
		/// Per object type colection of state
		/// </summary>
		IDictionary State { get; }

		/// <summary>
		/// Session id returned from the server
		/// </summary>
		/// <value>The session id.</value>
		string SessionId { get; set; }

		/// <summary>
		/// user name used for logon if remembered
		/// </summary>
		/// <value>The name of the log on user.</value>
		string LogonUserName { get; set; }

		/// <summary>
		/// Thje user name used during logon process
		/// </summary>
		/// <value>The name of the user.</value>
		string UserName { get; set; }

		/// <summary>
		/// The password used during logon process
		/// </summary>
		/// <value>The password.</value>
		string Password { get; set; }

		/// <summary>
		/// Current session status. It is settable so that login and logout code can move it between
		/// states.
		/// </summary>
		SessionStatus Status { get; set; }

		/// <summary>
		/// Null when no trading account is active.
		/// </summary>
		int? TradingAccountId { get; }

		AccountInformationResponseDTO ActiveClientAccount { get; }

		/// <summary>
		/// The account returned at login. ActiveClientAccount can differ from it when another
		/// account is selected.
		/// </summary>
		AccountInformationResponseDTO LogonClientAccount { get; set; }

		TradingAccountDTO ActiveTradingAccount { get; }

		SolnoTix.Services.Settings.IServerSettings ServerSettings { get; }


		/// <summary>
		/// Key-value pairs specific to the user.
		/// </summary>
		INameValuePair<string>[] UserKvp { get; set; }

		/// <summary>
		/// Applies raw server name-value pairs to ServerSettings.
		/// </summary>
		void ApplyServerSettings(INameValuePair<string>[] pairs);

		#endregion


		bool IsTradingAdvisorAccount { get; }

		void Reset();

        /// <summary>
        /// Returns the account id to use when trading the given market.
        /// </summary>
        int GetAccountId(ApiMarketInformationDTO market);

        /// <summary>
        /// onLogin marks a call made during the login sequence, as opposed to a later switch by the
        /// user.
        /// </summary>
        void SetActiveTradingAccount(TradingAccountDTO account, bool onLogin);


        void SetActiveClientAccount(TradingAccountDTO tradingAccount);
	}
}
