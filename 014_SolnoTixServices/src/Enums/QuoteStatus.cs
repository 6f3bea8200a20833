namespace SolnoTix.Services.Enums
{
	/// <summary>
	///   Quote status
	/// </summary>
	public enum QuoteStatus
	{
		/// <summary>
		/// Starts at 1. Zero is not defined.
		/// </summary>
		Pending = 1,
		Accepted = 2,
		Rejected = 3,
		Closed = 4,
		Error = 5,
		RedCard = 6,
	}
}
