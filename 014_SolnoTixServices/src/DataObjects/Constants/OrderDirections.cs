/*
 * Lower-case direction strings for orders, separate from the numeric DMA codes.
 */
namespace SolnoTix.Services.DataObjects.Constants
{
	internal static class OrderDirections
	{
		public static readonly string Buy = "buy";
		public static readonly string Sell = "sell";
	}
}
