/*
 * Fetches news headlines and single stories from the news service through WCF clients built from
 * named endpoint configurations, after making sure a service token is held. Both public methods
 * first await EnsureTokenAsync, then build a request, open a new client for that call alone, send
 * it with a pass-through cache header and Authenticator.Authorization, and dispose the client
 * afterwards. The token lives in Authenticator, so all calls share it. EnsureTokenAsync refreshes
 * it under a one-slot semaphore, so callers arriving together cause a single token request. Any
 * behavior from the optional factory is added to each endpoint before its first call.
 */
using System;
using System.Linq;
using System.ServiceModel.Description;
using System.Threading;
using System.Threading.Tasks;
using Calleria.Services.NewsServiceReference;
using Calleria.Services.Requests;
using Calleria.Services.TokenManagementServiceReference;

namespace Calleria.Services
{
    /// <summary>
    /// Calls the news service over the endpoints configured for the application. A service token
    /// is obtained first, and again whenever it has expired.
    /// </summary>
    public class CalleriaClient : ICalleriaClient
    {
        /// <summary>
        /// Endpoint configuration names; the WCF client constructors look these up in the
        /// application's configuration, so they must match the entries there.
        /// </summary>
        private const string NewsEndpointName = "HttpAndRKDToken_INews_1_HttpAndRKDToken";
        private const string TokenEndpointName = "HttpsAndAnonymous_ITokenManagement_1_HttpsAndAnonymous";

        private readonly Func<IEndpointBehavior> _endpointBehaviorFactory;
        /// <summary>
        /// One slot makes this an async mutex; a plain lock statement cannot span the await on the
        /// token call.
        /// </summary>
        private readonly SemaphoreSlim _tokenLock = new SemaphoreSlim(1, 1);

        /// <param name="endpointBehaviorFactory">Makes a behavior added to every endpoint (for
        /// instance performance tracking); null adds none.</param>
        public CalleriaClient(Func<IEndpointBehavior> endpointBehaviorFactory)
        {
            // Null is kept as is; AddBehavior then adds nothing.
            _endpointBehaviorFactory = endpointBehaviorFactory;
        }

        /// <inheritdoc/>
        public async Task<HeadlineMLTypeHL[]> GetNewsAsync(int maxCount, Filter[] filters)
        {
            // The token must be valid before Authenticator.Authorization is read for the header
            // below.
            await EnsureTokenAsync().ConfigureAwait(false);
            var request = new RetrieveHeadlineML_Request_1
            {
                HeadlineMLRequest = new NewsRequest { Filter = filters, MaxCount = (uint)maxCount }
            };

            // A new client per call, closed by the using block once the reply has arrived.
            using (var client = CreateNewsClient())
            {
                // The async operation is reached through the interface cast because News_1Client
                // implements it explicitly.
                var response = await ((INews_1)client).RetrieveHeadlineML_1Async(
                    new RetrieveHeadlineML_1_RequestMessage(new NewsServiceReference.PassThroughCacheRequest(), Authenticator.Authorization, request))
                    .ConfigureAwait(false);
                // A reply missing any level gives an empty array, so callers get an array rather
                // than null.
                return response.RetrieveHeadlineML_Response_1?.HeadlineMLResponse?.HEADLINEML ?? new HeadlineMLTypeHL[0];
            }
        }

        /// <summary>
        /// Null when the service returns no story of that id.
        /// </summary>
        public async Task<HeadlineMLTypeHL> GetNewsDetailAsync(string storyId)
        {
            await EnsureTokenAsync().ConfigureAwait(false);
            var request = new RetrieveStoryML_Request_1
            {
                StoryMLRequest = new StoryRequest { StoryId = new[] { storyId } }
            };

            using (var client = CreateNewsClient())
            {
                var response = await ((INews_1)client).RetrieveStoryML_1Async(
                    new RetrieveStoryML_1_RequestMessage(new NewsServiceReference.PassThroughCacheRequest(), Authenticator.Authorization, request))
                    .ConfigureAwait(false);
                // Only the first story is returned; a reply with no stories, or with any level
                // missing, gives null.
                return response.RetrieveStoryML_Response_1?.StoryMLResponse?.STORYML?.FirstOrDefault();
            }
        }

        /// <summary>
        /// The behavior is added before the client's first call, while the endpoint can still be
        /// changed.
        /// </summary>
        private News_1Client CreateNewsClient()
        {
            var client = new News_1Client(NewsEndpointName);
            AddBehavior(client.Endpoint);
            return client;
        }

        private void AddBehavior(ServiceEndpoint endpoint)
        {
            // The factory runs once per endpoint, so each client gets what it returns at that
            // moment; a null factory or null result adds nothing.
            var behavior = _endpointBehaviorFactory?.Invoke();
            if (behavior != null)
            {
                endpoint.EndpointBehaviors.Add(behavior);
            }
        }

        /// <summary>
        /// One token request at a time; callers waiting meanwhile use the token it obtains.
        /// </summary>
        private async Task EnsureTokenAsync()
        {
            // Fast path: a valid token skips the semaphore entirely.
            if (!Authenticator.IsExpired)
            {
                return;
            }

            await _tokenLock.WaitAsync().ConfigureAwait(false);
            try
            {
                // Checked again because another caller may have refreshed the token while this one
                // waited.
                if (!Authenticator.IsExpired)
                {
                    return;
                }

                // The token service has its own endpoint, which gets the same optional behavior.
                using (var client = new TokenManagement_1Client(TokenEndpointName))
                {
                    AddBehavior(client.Endpoint);
                    var response = await ((ITokenManagement_1)client).CreateServiceToken_1Async(
                        new CreateServiceToken_1_RequestMessage(
                            new TokenManagementServiceReference.PassThroughCacheRequest(),
                            new CreateServiceToken_Request_1
                            {
                                ApplicationID = Authenticator.ApplicationId,
                                Username = Authenticator.UserName,
                                Password = Authenticator.Password
                            }))
                        .ConfigureAwait(false);
                    // If the call above throws, no token is stored and the next caller tries
                    // again.
                    Authenticator.SetToken(response.CreateToken_Response);
                }
            }
            finally
            {
                // Released in finally so a failed token request does not leave later callers
                // waiting forever.
                _tokenLock.Release();
            }
        }
    }
}
