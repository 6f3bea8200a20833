/*
 * Three-letter string codes for order durations, named like their DMA counterparts.
 */
namespace SolnoTix.Services.DataObjects.Constants
{
	internal static class OrderApplicabilities
	{
		public static readonly string GoodTillCancelled = "GTC";
		public static readonly string GoodForDay = "GFD";
		public static readonly string GoodTillDate = "GTD";
	}
}
