/*
 * Nav is 1, so the later members are 2 to 4, and the last two have no description.
 */
using System.ComponentModel;

namespace SolnoTix.Services.Enums
{
	public enum ProfileType
	{
		[Description("NAV")]
		Nav = 1,
		[Description("Assisted Trading")]
		AssistedTrading,
		MultiAccount,
		CitWithTradeServer
	}
}
