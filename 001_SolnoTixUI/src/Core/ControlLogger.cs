/*
 * Lets controls log errors without having a logger injected. The ILogger is resolved from the
 * service locator on first use and cached, and any exception from resolving or logging is
 * swallowed so a logging problem never reaches the caller.
 */
using System;
using IxneDor.Logging;
using Microsoft.Practices.ServiceLocation;

namespace SolnoTix.UI.Core
{
    public static class ControlLogger
    {
        private static ILogger _logger;

        /// <summary>
        /// If resolution throws, _logger stays null and the next call tries again.
        /// </summary>
        private static ILogger Current => _logger ?? (_logger = ServiceLocator.Current.GetInstance<ILogger>());

        public static void Error(string message)
        {
            try
            {
                Current.Error(message);
            }
            catch (Exception)
            {
            }
        }

        public static void Error(string formatString, params object[] arguments)
        {
            try
            {
                Current.Error(formatString, arguments);
            }
            catch (Exception)
            {
            }
        }
    }
}
