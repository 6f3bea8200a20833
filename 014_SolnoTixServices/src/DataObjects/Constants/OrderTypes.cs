/*
 * Order type names. The Trader member holds the string "Trade".
 */
namespace SolnoTix.Services.DataObjects.Constants
{
	internal static class OrderTypes
	{
		public static readonly string Trader = "Trade";
		public static readonly string Limit = "Limit";
		public static readonly string Stop = "Stop";
	}
}
