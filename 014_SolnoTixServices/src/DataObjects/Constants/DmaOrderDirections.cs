/*
 * Buy and sell side codes for DMA orders, held as strings.
 */
namespace SolnoTix.Services.DataObjects.Constants
{
	internal static class DmaOrderDirections
	{
		public static readonly string Buy = "1";
		public static readonly string Sell = "2";
	}
}
