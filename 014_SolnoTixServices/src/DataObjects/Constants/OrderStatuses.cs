/*
 * Order status names as plain strings, compared by their text.
 */
namespace SolnoTix.Services.DataObjects.Constants
{
	internal static class OrderStatuses
	{
		public static readonly string Pending = "Pending";
		public static readonly string Accepted = "Accepted";
		public static readonly string Open = "Open";
		public static readonly string Cancelled = "Cancelled";
		public static readonly string Rejected = "Rejected";
		public static readonly string Suspended = "Suspended";
		/// <summary>
		/// Yellow and red card statuses each have two spellings, with and without a space, so
		/// matching either form needs both constants.
		/// </summary>
		public static readonly string YellowCard = "YellowCard";
		public static readonly string YellowCardWithSpace = "Yellow Card";
		public static readonly string Closed = "Closed";
		public static readonly string RedCard = "RedCard";
		public static readonly string RedCardWithSpace = "Red Card";

		public static readonly string Triggered = "Triggered";
	}
}
