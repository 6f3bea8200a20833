namespace GALVENO.UI.Interfaces
{
	/// <summary>
	/// Tells a stateful component why its state is being requested.
	/// </summary>
	public enum GetStateAction
	{
		SaveWorkspace,
		CloseWindow,

		/// <summary>
		/// The state is taken for an exported layout.
		/// </summary>
		Export
	}
}
