/*
 * Trading account state, Open or Closed; an unset value reads Open.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
	public enum TradingAccountStatus
	{
		Open,
		Closed
	}
}
