/*
 * Maps order duration names to the one-character string codes used for DMA orders.
 */
namespace SolnoTix.Services.DataObjects.Constants
{
	internal static class DmaOrderApplicabilities
	{
		public static readonly string GoodForDay = "0";
		public static readonly string GoodTillDate = "6";
		public static readonly string GoodTillCancelled = "1";

	}
}
