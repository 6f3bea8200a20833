/*
 * Attaches an action that runs after a command through a fluent DoAfter extension, which appends
 * the aspect to the command's chain and returns the same command. The logger comes from the
 * service locator on first use and is then cached.
 */
using System;
using IxneDor;
using IxneDor.Logging;

namespace GALVENO.UI.Commands
{
	public class DoAfterCommandAspect : CommandAspectBase
	{
		private readonly Action _action;

		public DoAfterCommandAspect(ILogger logger, Action action) : base(logger)
		{
			_action = action;
		}

		public override void After(object parameter)
		{
			// The rest of the chain gets After first; the action runs only afterwards.
			base.After(parameter);
			_action?.Invoke();
		}
	}

	public static class DoAfterCommandAspectExtension
	{
		private static ILogger _logger;
		private static ILogger Logger => _logger ?? (_logger = ServiceLocator.GetInstance<ILogger>());

		public static TCommand DoAfter<TCommand>(this TCommand command, Action action) where TCommand : GALVENO.UI.Interfaces.ICommandBase
		{
			command.With(new DoAfterCommandAspect(Logger, action));
			return command;
		}
	}
}
