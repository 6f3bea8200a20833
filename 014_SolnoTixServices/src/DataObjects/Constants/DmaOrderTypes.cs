/*
 * String codes for the two DMA order types, limit and stop.
 */
namespace SolnoTix.Services.DataObjects.Constants
{
	internal static class DmaOrderTypes
	{
		public static readonly string Limit = "2";
		public static readonly string Stop = "3";
	}
}
