using Prism.Logging;
using IxneDor.Logging;
using GALVENO.UI;

namespace GALVENO.UI.Core
{
	/// <summary>
	/// This is an adapter to route Prism logging into the application logger.
	/// </summary>
	public class PrismLoggerAdapter : ILoggerFacade
	{
		private readonly ILogger _logger;

		public PrismLoggerAdapter(ILogger logger)
		{
			_logger = logger;
		}

		#region Implementation of ILoggerFacade

		/// <summary>
		/// Log a message
		/// </summary>
		public void Log(string message, Category category, Priority priority)
		{
			switch (category)
			{
				case Category.Debug:
					_logger.Debug(message);
					break;
				case Category.Exception:
					_logger.Error(message);
					break;
				case Category.Info:
					_logger.Info(message);
					break;
				case Category.Warn:
					_logger.Warning(message);
					break;
				default:
					_logger.Info(message);
					break;
			}
		}

		#endregion
	}
}
