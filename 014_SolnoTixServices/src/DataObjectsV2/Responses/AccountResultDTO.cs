/*
 * Data contract for an account lookup result that maps camel-case wire names to arrays of parties,
 * holders, client and trading accounts, operators, contracts and restrictions.
 */
using System.Runtime.Serialization;
using SolnoTix.Services.DataObjects.Responses;

namespace SolnoTix.Services.DataObjectsV2.Responses
{
	[DataContract]
	public class AccountResult
	{
		[DataMember(Name = "logonUser")]
		public LogonUserDTO LogonUser { get; set; }

		[DataMember(Name = "legalParties")]
		public PartyDTO[] LegalParties { get; set; }

		[DataMember(Name = "accountHolders")]
		public AccountHolderDTO[] AccountHolders { get; set; }

		[DataMember(Name = "clientAccounts")]
		public ClientAccountDTO[] ClientAccounts { get; set; }

		[DataMember(Name = "tradingAccounts")]
		public TradingAccountDTOv2[] TradingAccounts { get; set; }

		[DataMember(Name = "accountOperators")]
		public AccountOperatorDTO[] AccountOperators { get; set; }

		[DataMember(Name = "contracts")]
		public ContractDTO[] Contracts { get; set; }

		[DataMember(Name = "restrictions")]
		public ClientAccountRestrictionsDTO[] Restrictions { get; set; }
	}

	/// <summary>
	/// Linked entries are of the base type, so they carry no further linked accounts, and nesting
	/// stops at one level.
	/// </summary>
	[DataContract]
	public class AccountResultDTO : AccountResult
	{
		[DataMember(Name = "linkedClientAccounts")]
		public AccountResult[] LinkedClientAccounts { get; set; }
	}
}
