/*
 * Status codes for DMA orders as one-character strings. The values skip numbers and mix digits
 * with letters, so they are compared as strings, not numbers.
 */
namespace SolnoTix.Services.DataObjects.Constants
{
	internal static class DmaOrderStatuses
	{
		public static readonly string New = "0";
		public static readonly string PartiallyFilled = "1";
		public static readonly string Filled = "2";
		public static readonly string Canceled = "4";
		public static readonly string PendingCancel = "6";
		public static readonly string Rejected = "8";
		public static readonly string PendingNew = "A";
		public static readonly string Expired = "C";
		public static readonly string PendingReplace = "E";
	}
}
