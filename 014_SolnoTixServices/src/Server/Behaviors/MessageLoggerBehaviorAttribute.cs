/*
 * Logs the start and end of client calls for operations that carry this attribute. On the client
 * side the operation's formatter is replaced by a wrapper that hands all serialization to the
 * previous formatter. The wrapper writes one log line after each request is built and one before
 * each reply is read. One static logger is shared by every wrapper.
 */
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace SolnoTix.Services.Server.Behaviors
{
    using System;

    using IxneDor.Logging;
	using GALVENO.Services.Logging;

    using Microsoft.Practices.ServiceLocation;

	using System.ServiceModel.Channels;

	using JetBrains.Annotations;

	public sealed class MessageLoggerBehaviorAttribute : Attribute, IOperationBehavior
	{
		public void Validate(OperationDescription operationDescription)
		{
		}

		public void ApplyDispatchBehavior(OperationDescription operationDescription, DispatchOperation dispatchOperation)
		{
		}

		public void ApplyClientBehavior(OperationDescription operationDescription, ClientOperation clientOperation)
		{
			// Wraps whatever formatter is already set, so serialization itself is unchanged; the
			// wrapper's constructor throws if that formatter is null.
			clientOperation.Formatter = new MessageLoggerFormatter(clientOperation.Formatter);
		}

		public void AddBindingParameters(OperationDescription operationDescription, BindingParameterCollection bindingParameters)
		{
		}
	}

	class MessageLoggerFormatter : IClientMessageFormatter
	{
		private static readonly ILogger Logger;

		private readonly IClientMessageFormatter _original;

		/// <summary>
		/// Falls back to a NullLogger when creating the "Requests" logger throws
		/// NullReferenceException, so initializing the type does not fail on that exception.
		/// </summary>
		static MessageLoggerFormatter()
		{
			try
			{
				Logger = new LoggerBase("Requests");
			}
			catch (System.NullReferenceException)
			{
				Logger = new NullLogger();
			}
		}

		public MessageLoggerFormatter(IClientMessageFormatter actual)
		{
			if (actual == null)
			{
				throw new ArgumentNullException(nameof(actual));
			}

			this._original = actual;
		}

		public Message SerializeRequest(MessageVersion messageVersion, object[] parameters)
		{
			var request = this._original.SerializeRequest(messageVersion, parameters);

			LogRequestStart(request);

			return request;
		}

		[CanBeNull]
		public object DeserializeReply(Message message, object[] parameters)
		{
			LogRequestEnd();

			return this._original.DeserializeReply(message, parameters);
		}

		private static void LogRequestStart(Message message)
		{
			Logger.Info("Start request to \"{0}\"", message.Headers.To);
		}

		private static void LogRequestEnd()
		{
			Logger.Info("End request.");
		}
	}
}
