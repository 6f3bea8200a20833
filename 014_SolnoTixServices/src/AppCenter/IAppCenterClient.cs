/*
 * Contract for setting contact details, supplying a lazy exception description and tracking
 * errors.
 */
using System;

namespace SolnoTix.Services.AppCenter
{
	public interface IAppCenterClient
	{
		void SetContactInfo(string user, string email);
		void SetExceptionDescriptionLoader(Func<string> descriptionLoader);
		void TrackError(Exception exception);
	}
}
