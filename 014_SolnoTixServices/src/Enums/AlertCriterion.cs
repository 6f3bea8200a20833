using System.ComponentModel;

namespace SolnoTix.Services.Enums
{
	/// <summary>
	///   Enumerates the alert criterion.
	/// </summary>
	public enum AlertCriterion
	{
		/// <summary>
		/// The Description holds the comparison symbol shown to the user.
		/// </summary>
		[Description(">=")]
		AtOrAbove = 1,

		[Description("<=")]
		AtOrBelow = 2
	}
}
