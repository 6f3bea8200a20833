using System;
using IxneDor.Logging;

namespace SolnoTix.Services.AppCenter
{
	/// <summary>
	/// Error reporting client: writes each tracked error to the log together with the contact info
	/// of the logged-in user and the description the loader gives at that moment.
	/// </summary>
	public class AppCenterClient : IAppCenterClient
	{
		private readonly ILogger _logger;
		private string _user;
		private string _email;
		private Func<string> _descriptionLoader;

		public AppCenterClient(ILogger logger)
		{
			this._logger = logger;
		}

		/// <summary>
		/// Null values clear the contact info (after logout).
		/// </summary>
		public void SetContactInfo(string user, string email)
		{
			this._user = user;
			this._email = email;
		}

		/// <summary>
		/// The loader is called for each tracked error, so the description is current.
		/// </summary>
		public void SetExceptionDescriptionLoader(Func<string> descriptionLoader)
		{
			this._descriptionLoader = descriptionLoader;
		}

		/// <summary>
		/// Writes the error with the user, email and description; a failing loader leaves the
		/// description out rather than losing the error.
		/// </summary>
		public void TrackError(Exception exception)
		{
			string description;
			try
			{
				description = this._descriptionLoader?.Invoke();
			}
			catch (Exception loaderException)
			{
				description = "description unavailable: " + loaderException.Message;
			}

			this._logger.Error(string.Format("Error report. User: {0}; email: {1}; description: {2}", this._user, this._email, description), exception);
		}
	}
}
