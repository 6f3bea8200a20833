/*
 * Product kinds with display labels. Unknown is 0 and displays as "All".
 */
using System.ComponentModel;

namespace SolnoTix.Enums
{
	public enum ProductType
	{
		[Description("All")]
        Unknown = 0,
		[Description("Spread")]
        SpreadBetting = 1,
		[Description("CFD")]
        ContractForDifference = 2,
		[Description("Cash Equity")]
        CashEquities = 3
    }
}
