/*
 * Intercepts each proxied call, runs the real method, and logs one DebugInvocationInfo per call at
 * Debug level, whether the call returned or threw.
 */
using IxneDor.Logging;
using GALVENO.Services.Logging;
using LightInject.Interception;
using System;

namespace SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Interception
{
    public class DebuggerInterceptor : IInterceptor
    {
        private readonly IxneDor.Logging.ILogger _logger;

        public DebuggerInterceptor(IDebugLogger logger)
        {
            _logger = logger;
        }

        public object Invoke(IInvocationInfo invocationInfo)
        {
            var info = new DebugInvocationInfo(invocationInfo);

            object result;
            try
            {
                result = invocationInfo.Proceed();
                info.Result = result;
            }
            catch (Exception e)
            {
                info.Exception = e;
                // Rethrown with throw; so the caller sees the original exception and stack trace,
                // while the finally block still logs it.
                throw;
            }
            finally
            {
                _logger.Debug(info);
            }

            return result;
        }
    }
}
