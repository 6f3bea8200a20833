/*
 * Alert expiry choices with display text. The values do not follow declaration order:
 * GoodTillCancelled is 1, and there is no zero member.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace SolnoTix.Services.Enums
{
	/// <summary>
	///   Enumerates alert expiry properties.
	/// </summary>
	[SuppressMessage("Microsoft.Design", "CA1008:EnumsShouldHaveZeroValue")]
	public enum AlertExpiry
	{
		[Description("Good Till Date")]
		GoodTillDate = 2,

		[Description("Good Till Cancelled")]
		GoodTillCancelled = 1,

		[Description("Good For Day")]
		GoodForDay = 3
	}
}
