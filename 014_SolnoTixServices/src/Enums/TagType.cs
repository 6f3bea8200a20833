namespace SolnoTix.Services.Enums
{
	/// <summary>
	///   TagType status
	/// </summary>
	public enum TagType
	{
		/// <summary>
		/// Starts at 1. Zero is not defined.
		/// </summary>
		Primary = 1,
		Secondary = 2
	}
}
