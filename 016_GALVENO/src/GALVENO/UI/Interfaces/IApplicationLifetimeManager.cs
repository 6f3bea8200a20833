namespace GALVENO.UI.Interfaces
{
	public interface IApplicationLifetimeManager
	{
		/// <summary>
		/// Closes the application. This could close the application completly or it just activates
		/// the login window. Depending if the application is in health state.
		/// </summary>
		bool Shutdown();

		/// <summary>
		/// Starts the application's lifetime handling.
		/// </summary>
		void Start();

		void SafeShutdown();
	}
}
