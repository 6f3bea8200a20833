/*
 * Endpoint behavior that makes a client add custom HTTP headers to every request. It keeps a map
 * of header names to value factories. When applied to a client runtime, it installs a
 * SessionInjector that evaluates those factories on each send; the service-side, binding and
 * validation hooks are empty.
 */
namespace SolnoTix.Services.Server.Behaviors
{
	using System;
	using System.Collections.Generic;
	using System.ServiceModel.Channels;
	using System.ServiceModel.Description;
	using System.ServiceModel.Dispatcher;

	public class SessionHeadersBehavior : IEndpointBehavior
	{
		private readonly IDictionary<string, Func<string>> _customHttpHeaders;

		public SessionHeadersBehavior(IDictionary<string, Func<string>> customHttpHeaders)
		{
			_customHttpHeaders = customHttpHeaders;
		}

		public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
		{
			var injector = new SessionInjector(_customHttpHeaders);
			clientRuntime.MessageInspectors.Add(injector);
		}

		public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
		{
		}

		public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
		{
		}

		public void Validate(ServiceEndpoint endpoint)
		{
		}
	}
}
