/*
 * Holds one trading account's share in an allocation profile: ids, name, code, risk multiplier and
 * allocation ratio. It is built either from a saved profile entry or from a plain TradingAccount.
 */
using SolnoTix.Services.DataObjects;

namespace SolnoTix.Services.TradingAdvisor
{
	public class AllocatedAccount
	{
		public string AccountName { get; private set; }
		public string Account { get; private set; }
		public int RiskMultiplier { get; private set; }
		public int AllocationRatio { get; private set; }
		public int? Id { get; private set; }
		public int TradingAccountId { get; private set; }
		public AllocatedAccount(ProfileTradingAccountDTO dto)
			: this(dto.Id, dto.TradingAccountId, dto.TradingAccountName, dto.TradingAccountCode, dto.RiskMultiplier, dto.AllocationRatio)
		{ }

		/// <summary>
		/// From a plain account, Id stays null and both the risk multiplier and the allocation
		/// ratio default to 1. SaveProfile sends these values unchanged.
		/// </summary>
		public AllocatedAccount(TradingAccount account)
		: this(null, account.TradingAccountId, account.TradingAccountName, account.TradingAccountCode, 1, 1)
		{ }

		public AllocatedAccount(int? id, int tradingAccountId, string accountName, string account, int riskMultiplier, int allocationRatio)
		{
			Id = id;
			TradingAccountId = tradingAccountId;
			AccountName = accountName;
			Account = account;
			RiskMultiplier = riskMultiplier;
			AllocationRatio = allocationRatio;
		}
	}
}
