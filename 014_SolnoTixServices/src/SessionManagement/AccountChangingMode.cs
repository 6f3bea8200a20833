/*
 * Two-value enum separating a client account from a trading account.
 */
namespace SolnoTix.Services.SessionManagement
{
	public enum AccountChangingMode
	{
		ClientAccount,
		TradingAccount
	}
}
