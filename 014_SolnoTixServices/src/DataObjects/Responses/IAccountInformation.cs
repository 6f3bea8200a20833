using IxneDor.Core;
using IxneDor.Extensions;
using IxneDor.Monads;
using SolnoTix.Services.DataObjectsV2.Responses;

namespace SolnoTix.Services.DataObjects.Responses
{
	/// <summary>
	/// Enumerates the possible client types
	/// </summary>
	public enum ClientType
	{
		/// <summary>
		/// Undefined is zero and is the default value, even though it is listed last.
		/// </summary>
		TradingClient = 1,
		HedgingClient = 2,
		TradingAdvisor = 3,
		Undefined = 0
	}

	/// <summary>
	/// Enumerates the possible authentication user types
	/// </summary>
	public enum AuthenticationUserType
	{
		/// <summary>
		/// Live is zero, so an unset value reads as Live.
		/// </summary>
		Live,
		Demo,
		Test,
		Web,
	}

	/// <summary>
	/// Supplies the two values used in the logon analytics label.
	/// </summary>
	public interface IAccountInformation
	{
		AuthenticationUserType AccountType { get; }

		int AccountOperatorId { get; }
	}
}
