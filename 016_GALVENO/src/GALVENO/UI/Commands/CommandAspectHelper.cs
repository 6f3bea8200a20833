/*
 * Calls one aspect hook without letting it fail the caller: a null aspect is skipped, and any
 * exception is caught and logged as a warning, or dropped if the logger is null.
 */
using IxneDor.Logging;

namespace GALVENO.UI.Commands
{
	public static class CommandAspectHelper
	{
		public static void DoAfter(this ICommandAspect aspect, ILogger logger, object parameter)
		{
			try
			{
				aspect?.After(parameter);
			}
			catch (System.Exception ex)
			{
				logger?.Warning(ex);
			}
		}

		public static void DoBefore(this ICommandAspect aspect, ILogger logger, object parameter)
		{
			try
			{
				aspect?.Before(parameter);
			}
			catch (System.Exception ex)
			{
				logger?.Warning(ex);
			}
		}

		public static void DoError(this ICommandAspect aspect, ILogger logger, object parameter)
		{
			try
			{
				aspect?.Error(parameter);
			}
			catch (System.Exception ex)
			{
				logger?.Warning(ex);
			}
		}
	}
}
