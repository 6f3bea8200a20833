/*
 * Chains aspects: With appends at the tail by recursing through _next, and Before, After and Error
 * pass each call to the next link via helpers that skip a null link and log its exceptions.
 */
using IxneDor.Logging;

namespace GALVENO.UI.Commands
{
	public abstract class CommandAspectBase : ICommandAspect
	{
		private ICommandAspect _next;

		protected ILogger Logger { get; }

		protected CommandAspectBase(ILogger logger)
		{
			Logger = logger;
		}

		public virtual void Before(object parameter)
		{
			_next.DoBefore(Logger, parameter);
		}

		public virtual void After(object parameter)
		{
			_next.DoAfter(Logger, parameter);
		}

		public virtual void Error(object parameter)
		{
			_next.DoError(Logger, parameter);
		}

		public ICommandAspect With(ICommandAspect aspect)
		{
			if (_next == null)
			{
				_next = aspect;
			}
			else
			{
				_next.With(aspect);
			}
			return this;
		}
	}
}
