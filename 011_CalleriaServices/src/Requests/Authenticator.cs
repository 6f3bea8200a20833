/*
 * Keeps one process-wide token response and the authorization value built from it, which the news
 * requests send with each call. SetToken fills both, and IsExpired tells callers when a new token
 * is needed.
 */
using Calleria.Services.NewsServiceReference;
using Calleria.Services.TokenManagementServiceReference;

namespace Calleria.Services.Requests
{
    internal static class Authenticator
    {
        internal const string ApplicationId = "YOUR_APPLICATION_ID";
        internal const string UserName = "newsfeed@mail.example";
        internal const string Password = "YOUR_PASSWORD";

        private static CreateToken_Response _tokenResponse;

        internal static void SetToken(CreateToken_Response response)
        {
            // A null response leaves the previous token and Authorization in place.
            if (response == null)
                return;

            _tokenResponse = response;

            Authorization = new AuthorizationType
            {
                ApplicationID = ApplicationId,
                Token = response.Token
            };
        }

        internal static AuthorizationType Authorization { get; private set; }

        internal static bool IsExpired
        {
            get
            {
                // True before the first token is set, and once UTC time passes its Expiration.
                return _tokenResponse == null || System.DateTime.UtcNow > _tokenResponse.Expiration;
            }
        }
    }
}
