/*
 * Client for the WCF REST session contract, covering session creation and deletion and version
 * lookup. Each call returns the channel's task wrapped by WithExceptionWrapping. The base class
 * gets its channel from CreateChannel. CreateChannel calls Create with a 20-second timeout, and
 * Create builds a ChannelFactory with the web binding from BindingFactory, WebHttpBehavior and the
 * performance tracker behavior.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Security;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using GALVENO.Services;
using IxneDor;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Server.Behaviors;
using SolnoTix.Services.Server.Contracts;
using Prism.Events;

namespace SolnoTix.Services.Server.Clients
{
    public class SessionServiceClient : ApiClientBase<ISessionService>, ISessionService
    {
        public SessionServiceClient(IEventAggregator eventAggregator, IServerRegistry serverRegistry) : base(eventAggregator, serverRegistry)
        {
        }

        public Task<ApiLogOnResponseDTO> CreateSession(LogOnRequestDTO info)
        {
            return Channel.CreateSession(info).WithExceptionWrapping(e =>
                {
                    // Only a MessageSecurityException is turned into WrongCredentialsException,
                    // with the original kept as the inner exception. The handler throws nothing
                    // for other exception types.
                    if (e is MessageSecurityException)
                    {
                        throw new WrongCredentialsException("Wrong Credentials Exception", e);
                    }
                });
        }

        public Task<SessionDeletionResponseDTO> DeleteSession(string userName, string session)
        {
            return Channel.DeleteSession(userName, session).WithExceptionWrapping(null);
        }

        public Task<GetVersionInformationResponseDTO> GetVersionInformation(string appKey)
        {
            // The try covers only the call that starts the request. An EndpointNotFoundException
            // thrown before a task exists becomes a ServerException with the same message and the
            // original as inner exception.
            try
            {
                return Channel.GetVersionInformation(appKey).WithExceptionWrapping(null);
            }
            catch (EndpointNotFoundException e)
            {
                throw new ServerException(e.Message, e);
            }
        }

        protected override ISessionService CreateChannel(ServerInfo obj)
        {
            // The 20-second value becomes all four binding timeouts through BindingFactory.
            return Create(obj.RestApiUrl, TimeSpan.FromSeconds(20));
        }

        /// <summary>
        /// Creates a channel of the session contract to <paramref name="serverUrl"/>, for the
        /// queued requests that need no session; the caller disposes it.
        /// </summary>
        public static ISessionService Create(string serverUrl, TimeSpan timeout)
        {
            var endpoint = new EndpointAddress(serverUrl);
            var factory = new ChannelFactory<ISessionService>(BindingFactory.Create(endpoint.Uri, timeout), endpoint)
                {
                    Endpoint =
                        {
                            Behaviors =
                                {
                                    new WebHttpBehavior()
                                }
                        }
                };
            // Behaviors are added before CreateChannel, because WCF opens the factory on the first
            // channel, and behaviors cannot be changed after that.
            factory.AddPerformanceTrackerBehavior();

            return factory.CreateChannel();
        }
    }
}
