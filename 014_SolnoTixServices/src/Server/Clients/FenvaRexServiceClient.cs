namespace SolnoTix.Services.Server.Clients
{
	using System;
	using System.Collections.Generic;
	using System.ServiceModel;
	using System.ServiceModel.Description;

	using SolnoTix.Services.Server.Behaviors;
	using SolnoTix.Services.Server.Contracts;

	/// <summary>
	/// Makes channels of the trading API contract for the queued requests: one channel per
	/// request, disposed by the request when its call ends.
	/// </summary>
	public static class FenvaRexServiceClient
	{
		/// <summary>
		/// Creates a channel to the trading API at <paramref name="serverUrl"/>. The user name and
		/// session of <paramref name="sessionManager"/> are read and sent as headers on each call.
		/// </summary>
		public static IFenvaRexService Create(string serverUrl, TimeSpan timeout, ISessionManager sessionManager)
		{
			var endpoint = new EndpointAddress(serverUrl);
			var binding = BindingFactory.Create(endpoint.Uri, timeout);
			binding.MaxReceivedMessageSize = int.MaxValue;

			var factory = new ChannelFactory<IFenvaRexService>(binding, endpoint);
			var credentials = new Dictionary<string, Func<string>>
			{
				{"UserName", () => sessionManager.UserName},
				{"Session", () => sessionManager.SessionId}
			};

			factory.Endpoint.Behaviors.Add(new NullableWebHttpBehavior());
			factory.Endpoint.Behaviors.Add(new SessionHeadersBehavior(credentials));
			factory.AddPerformanceTrackerBehavior();

			foreach (var operation in factory.Endpoint.Contract.Operations)
			{
				// Mono adds no serializer behavior to the operations; the framework's own default applies there.
				if (operation.Behaviors.Find<DataContractSerializerOperationBehavior>() is DataContractSerializerOperationBehavior serializer)
				{
					serializer.MaxItemsInObjectGraph = int.MaxValue;
				}
			}

			return factory.CreateChannel();
		}
	}
}
