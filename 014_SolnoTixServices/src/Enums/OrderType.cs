namespace SolnoTix.Services.Enums
{
	/// <summary>
	///   Order type
	/// </summary>
	public enum OrderType
	{
		/// <summary>
		/// Undefined is zero, so it is the default value.
		/// </summary>
		Undefined,
		Trade,
		Stop,
		Limit,
	}
}
