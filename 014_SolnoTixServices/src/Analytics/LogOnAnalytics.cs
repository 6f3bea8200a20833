/*
 * Log-on analytics event filed under the custom dimension category on the home screen. Its label
 * joins account type and operator id, so Demo with id 42 gives "Demo - 42".
 */
using IxneDor.Core;
using GALVENO.UI.Interfaces;
using SolnoTix.Services.DataObjects.Responses;

namespace SolnoTix.Services.Analytics
{
	public class LogOnAnalytics : EventAnalytics
	{
		internal const string LogonAction = "Account Type - Account Operator";
		public AuthenticationUserType AccountType { get; }

		public int AccountOperatorId { get; }

		/// <summary>
		/// accountInformation is read before the base call, so a null argument throws there.
		/// </summary>
		public LogOnAnalytics(IAccountInformation accountInformation)
			: base(LogonAction, $"{accountInformation.AccountType} - {accountInformation.AccountOperatorId}", AnalyticsCategory.CustomDimension, AnalyticsScreen.Home)
		{
			AccountType = accountInformation.AccountType;
			AccountOperatorId = accountInformation.AccountOperatorId;
		}
	}
}
