/*
 * Attaches a PerformanceTracker to client channel factories, but only when the configuration
 * reports debug mode. The behavior resolves the performance service from the service locator when
 * it is constructed and gives a new tracker to each client runtime it is applied to. Its other
 * endpoint hooks do nothing.
 */
using SolnoTix.Services.Performance;
using SolnoTix.Services.Performance.Counters;
using SolnoTix.Services.Server.ServerChecker;
using LightInject;
using Microsoft.Practices.ServiceLocation;

namespace SolnoTix.Services.Server.Behaviors
{
	using System.ServiceModel.Channels;
	using System.ServiceModel.Description;
	using System.ServiceModel.Dispatcher;

	public class PerformanceTrackerBehavior : IEndpointBehavior
	{
        private readonly IPerformanceService _performanceService = ServiceLocator.Current.GetInstance<IPerformanceService>();

        public void Validate(ServiceEndpoint endpoint)
		{
		}

		public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
		{
		}

		public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
		{
			
		}

		public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
		{
		    var tracker = new PerformanceTracker(_performanceService);
			clientRuntime.MessageInspectors.Add(tracker);
		}
	}

	public static class PerformanceTrackerBehaviorHelper
	{
        private static bool NeedTrackPerformance { get; }

        static PerformanceTrackerBehaviorHelper()
        {
            // Read once when the helper type initializes; a missing Config.Default counts as not
            // debug, and later config changes are not picked up.
            NeedTrackPerformance = Config.Default?.IsDebugMode ?? false;
        }

        public static void AddPerformanceTrackerBehavior<TChannel>(this TChannel channel) where TChannel : System.ServiceModel.ChannelFactory
        {
            if (NeedTrackPerformance)
            {
                channel.Endpoint.Behaviors.Add(new PerformanceTrackerBehavior());
            }
        }
    }
}
