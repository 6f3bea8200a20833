/*
 * Base for trading API clients that builds the WCF channel for a chosen server and finds the
 * trading account for a market. CreateChannel takes the address from ToEndpoint and raises the
 * message size and object graph limits. It then adds behaviors for nullable query parameters,
 * session headers and, in debug mode only, performance tracking.
 */
namespace SolnoTix.Services.Server.Clients
{
	using System;
	using System.Collections.Generic;
	using System.ServiceModel;
	using System.ServiceModel.Description;
	using System.Threading.Tasks;

	using SolnoTix.Services.DataObjects;
	using SolnoTix.Services.Interfaces;
	using SolnoTix.Services.Markets;
	using SolnoTix.Services.Server.Behaviors;

	using Prism.Events;

	public class TradingApiClientBase<T> : ApiClientBase<T>
		where T : IDisposable
	{
		private readonly Lazy<IMarketsService> _marketService;

		protected ISession Session { get; }

		public TradingApiClientBase(
			ISession session,
			IServerRegistry serverRegistry,
			IEventAggregator eventAggregator,
			Func<IMarketsService> marketService)
			: base(eventAggregator, serverRegistry)
		{
			this.Session = session;
			this._marketService = new Lazy<IMarketsService>(marketService);
		}

		protected virtual EndpointAddress ToEndpoint(ServerInfo info)
		{
			return new EndpointAddress(info.RestApiUrl);
		}

		protected override T CreateChannel(ServerInfo obj)
		{
			var endpoint = this.ToEndpoint(obj);

		    var binding = BindingFactory.Create(endpoint.Uri, TimeSpan.FromSeconds(60));
		    binding.MaxBufferPoolSize = int.MaxValue;
		    binding.MaxReceivedMessageSize = int.MaxValue;

			var factory = new ChannelFactory<T>(binding, endpoint);

			// The lambdas read the session on each request, so a session change made after the
			// channel exists is still sent.
			var credentials = new Dictionary<string, Func<string>>
			{
				{"UserName", () => this.Session.UserName},
				{"Session", () => this.Session.SessionId}
			};

			factory.Endpoint.Behaviors.Add(new NullableWebHttpBehavior());
			factory.Endpoint.Behaviors.Add(new SessionHeadersBehavior(credentials));

			factory.AddPerformanceTrackerBehavior();

			foreach (var operation in factory.Endpoint.Contract.Operations)
			{
				// Lets every operation of the contract serialize object graphs of up to
				// int.MaxValue items.
				operation.Behaviors.Find<DataContractSerializerOperationBehavior>().MaxItemsInObjectGraph = int.MaxValue;
			}

			return factory.CreateChannel();
		}

		protected async Task<int> GetTradingAccount(int marketId)
		{
			// The markets service is created from the factory on first use only and then reused.
			var marketInfo = await this._marketService.Value.GetMarketAsync(marketId);
			
			return this.Session.GetAccountId(marketInfo);
		}
	}
}
