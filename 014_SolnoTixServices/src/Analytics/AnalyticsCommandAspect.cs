/*
 * Command aspect that, before a command runs, publishes an IAnalytics object through the event
 * aggregator's AnalyticsHappenedEvent. It either reuses one fixed instance or builds a new one on
 * each call from a type whose constructor takes the command parameter.
 */
using System;
using Prism.Events;
using IxneDor.Logging;
using GALVENO.UI.Commands;
using GALVENO.UI.Events;
using GALVENO.UI.Interfaces;
using IxneDor.Monads;

namespace SolnoTix.Services.Analytics
{
	public class AnalyticsCommandAspect : CommandAspectBase
	{
		private readonly IEventAggregator _eventAggregator;
		/// <summary>
		/// Each constructor sets only one of _type and _analytics and leaves the other null.
		/// </summary>
		private readonly Type _type;
		private readonly IAnalytics _analytics;

		public AnalyticsCommandAspect(IEventAggregator eventAggregator, ILogger logger, Type type)
			: base(logger)
		{
			_eventAggregator = eventAggregator;
			_type = type;
		}

		public AnalyticsCommandAspect(IEventAggregator eventAggregator, ILogger logger, IAnalytics analytics)
			: base(logger)
		{
			_eventAggregator = eventAggregator;
			_analytics = analytics;
		}

		public override void Before(object parameter)
		{
			base.Before(parameter);

			// The fixed instance wins when present. Otherwise the type is instantiated with the
			// parameter, and Activator throws if no constructor accepts it.
			MaybeObjects.Do(
				_analytics ?? (Activator.CreateInstance(_type, new[] { parameter }) as IAnalytics),
					e => _eventAggregator.GetEvent<AnalyticsHappenedEvent>().Publish(e));
		}
	}
}
