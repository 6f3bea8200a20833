/*
 * Client message inspector that writes the given custom HTTP headers onto each outgoing message
 * and does nothing with replies.
 */
namespace SolnoTix.Services.Server.Behaviors
{
	using System;
	using System.Collections.Generic;
	using System.ServiceModel;
	using System.ServiceModel.Channels;
	using System.ServiceModel.Dispatcher;

	using IxneDor.Collections;

	public class SessionInjector : IClientMessageInspector
	{
		private readonly IDictionary<string, Func<string>> _customHttpHeaders;

		public SessionInjector(IDictionary<string, Func<string>> customHttpHeaders)
		{
			if (customHttpHeaders == null)
			{
				throw new ArgumentNullException(nameof(customHttpHeaders));
			}

			_customHttpHeaders = customHttpHeaders;
		}

		public object BeforeSendRequest(ref Message request, IClientChannel channel)
		{
			// GetOrCreate is given a factory for an empty HttpRequestMessageProperty under the
			// standard HTTP request name, and the result is cast to that type so headers can be
			// added to it.
			var httpRequestProperty =
				(HttpRequestMessageProperty)
				request.Properties.GetOrCreate(
					HttpRequestMessageProperty.Name, 
					s => new HttpRequestMessageProperty());
			
			foreach (var header in _customHttpHeaders)
			{
				// Each value factory runs on every send, so headers carry the values current at
				// that moment rather than those at construction.
				httpRequestProperty.Headers.Add(header.Key, header.Value());
			}

			// No correlation state is returned, since nothing is done after the reply.
			return null;
		}

		public void AfterReceiveReply(ref Message reply, object correlationState)
		{
		}
	}
}
