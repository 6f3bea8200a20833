namespace GALVENO.UI.Interfaces
{
	/// <summary>
	/// Controls the running process of the application.
	/// </summary>
	public interface ICurrentProcessManager
	{
		/// <summary>
		/// Ends the running process at once, without shutting the application down.
		/// </summary>
		void Kill();
	}
}
