/*
 * Write side of session handling. Status and the logon account are set-only, and its methods log
 * in, set the user type and active account, apply server settings from name-value pairs, and save
 * or reset state held in a non-generic dictionary.
 */
using System.Collections;
using System.Collections.Generic;
using IxneDor.Core;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.SessionManagement;
using SolnoTix.TerminalModule.Business.Services.DataObjects;

namespace SolnoTix.Services.Interfaces
{
	public interface ISessionManager
	{
		SessionStatus Status { set; }

		AccountInformationResponseDTO LogonClientAccount { set; }

		void SetClientAccountId(int id);

		IDictionary State { get; }

		NameStringValuePair[] UserKvp { get; set; }

		void SaveState();

		void Reset();

		void Login(string userName, string sessionId);

		void SetUserType(AuthenticationUserType userType);

		void SetActiveClientAccount(TradingAccountDTO tradingAccount);

		void ApplyServerSettings(INameValuePair<string>[] pairs);
	}
}
