/*
 * Fluent extensions that attach an AnalyticsCommandAspect to a command and return the same
 * command, so calls can be chained. The logger and event aggregator are resolved from the service
 * locator on first use and then cached in static fields.
 */
using System;
using Prism.Events;
using IxneDor;
using IxneDor.Logging;
using GALVENO.UI.Commands;
using GALVENO.UI.Events;
using GALVENO.UI.Interfaces;

namespace SolnoTix.Services.Analytics
{
	public static class AnalyticsCommandAspectExtension
	{
		private static ILogger _logger;
		private static IEventAggregator _eventAggregator;

		private static ILogger Logger
		{
			get { return _logger ?? (_logger = ServiceLocator.GetInstance<ILogger>()); }
		}

		private static IEventAggregator EventAggregator
		{
			get { return _eventAggregator ?? (_eventAggregator = ServiceLocator.GetInstance<IEventAggregator>()); }
		}

		/// <summary>
		/// Resets only the cached aggregator, so the next aspect resolves it again. The cached
		/// logger is kept.
		/// </summary>
		internal static void Clear()
		{
			_eventAggregator = null;
		}

		/// <summary>
		/// The type must have a public constructor taking the command parameter, because one
		/// instance is created from it on each execution.
		/// </summary>
		public static TCommand WithAnalytics<TCommand>(this TCommand command, Type type) where TCommand : ICommandBase
		{
			command.With(new AnalyticsCommandAspect(EventAggregator, Logger, type));
			return command;
		}

		public static TCommand WithAnalytics<TCommand>(this TCommand command, IAnalytics analytics) where TCommand : ICommandBase
		{
			command.With(new AnalyticsCommandAspect(EventAggregator, Logger, analytics));
			return command;
		}
	}
}
