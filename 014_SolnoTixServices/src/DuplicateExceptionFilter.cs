/*
 * A log4net filter that drops repeated exceptions while the streamer is failing to restart. Decide
 * records each logged exception by type and stack trace, using the message instead for
 * PushConnException. After a failed StreamerRestartedEvent it denies any exception already
 * recorded, and a successful restart clears the records and lets everything through again.
 */
using System;
using System.Collections.Generic;
using GALVENO.Services.Logging;
using SolnoTix.Services.Events;
using log4net.Filter;
using Lightstreamer.DotNet.Client;
using Prism.Events;
using log4net.Core;
using Microsoft.Practices.ServiceLocation;

namespace SolnoTix.Services
{
	public class DuplicateExceptionFilter : FilterSkeleton
	{
		private readonly Dictionary<Type, List<string>> _dictionary = new Dictionary<Type, List<string>>();
		private bool _ignoreDuplicates;

		public bool ActivateOnlyStreamerShotdowned { get; set; }

		private static IEventAggregator EventAggregator
			=> ServiceLocator.Current.GetInstance<IEventAggregator>();

		public override FilterDecision Decide(LoggingEvent loggingEvent)
		{
			if (loggingEvent == null)
				return FilterDecision.Neutral;

			// Only with this flag set do the marker messages subscribe or unsubscribe, so without
			// it _ignoreDuplicates never becomes true.
			if (ActivateOnlyStreamerShotdowned)
			{
				if (loggingEvent.MessageObject is InitializeMarker)
				{
					EventAggregator
						.GetEvent<StreamerRestartedEvent>()
						.Subscribe(OnStreamerRestartedEvent);

					return FilterDecision.Neutral;
				}

				if (loggingEvent.MessageObject is FinishMarker)
				{
					EventAggregator
						.GetEvent<StreamerRestartedEvent>()
						.Unsubscribe(OnStreamerRestartedEvent);

					return FilterDecision.Neutral;
				}
			}

			if (loggingEvent.ExceptionObject == null)
				return FilterDecision.Neutral;

			var exc = loggingEvent.ExceptionObject;
			var exceptionType = exc.GetType();
			var stackTrace = exceptionType == typeof(PushConnException) ? exc.Message : exc.StackTrace;

			List<string> messages;
			if (_dictionary.TryGetValue(exceptionType, out messages))
			{
				// Example: X is logged and recorded, then a restart fails, and the same X logged
				// again returns Deny.
				if (_ignoreDuplicates && messages.Contains(stackTrace))
					return FilterDecision.Deny;

				messages.Add(stackTrace);
			}
			else
			{
				_dictionary[exceptionType] = new List<string> { stackTrace };
			}

			// Neutral leaves the decision to later filters.
			return FilterDecision.Neutral;
		}

		private void OnStreamerRestartedEvent(StreamerRestartedEventArgs args)
		{
			if (args.Succeed)
			{
				_ignoreDuplicates = false;
				_dictionary.Clear();
			}
			else
			{
				_ignoreDuplicates = true;
			}
		}
	}
}
