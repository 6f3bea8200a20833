/*
 * Builds a WebHttpBinding for a URI. It uses transport security only when the scheme is "https"
 * and none otherwise, and sets the open, send, receive and close timeouts all to the given value.
 */
using System;
using System.ServiceModel;

namespace SolnoTix.Services.Server.Clients
{
    public static class BindingFactory
    {
        public static WebHttpBinding Create(Uri uri, TimeSpan timeout)
        {
            var binding = new WebHttpBinding(uri.Scheme == "https" ? WebHttpSecurityMode.Transport : WebHttpSecurityMode.None)
                {
                    OpenTimeout = timeout,
                    SendTimeout = timeout,
                    ReceiveTimeout = timeout,
                    CloseTimeout = timeout
                };

            return binding;
        }
    }
}
