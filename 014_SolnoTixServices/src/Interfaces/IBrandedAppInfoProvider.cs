using GALVENO.Services;
using GALVENO.UI.Interfaces;
using SolnoTix.Enums;

namespace SolnoTix.Services.Interfaces
{
	/// <summary>
	/// Adds to the base app info the per-application info for each branded client app, plus the
	/// brand configuration.
	/// </summary>
	public interface IBrandedAppInfoProvider : IAppInfoProvider
	{
		/// <summary>
		/// Gets the dev studio app info
		/// </summary>
		/// <value>The dev studio app.</value>
		IApplicationInfo DevStudioApp { get; }

		/// <summary>
		/// Gets the terminal app info
		/// </summary>
		/// <value>The terminal app.</value>
		IApplicationInfo TerminalApp { get; }

		/// <summary>
		/// Gets the chart app info
		/// </summary>
		/// <value>The chart app.</value>
		IApplicationInfo ChartApp { get; }
		
		/// <summary>
		/// Gets the marginlive app info
		/// </summary>
		/// <value>The margin live app.</value>
		IApplicationInfo MargineLiveApp { get; }


        /// <summary>
        /// Brand configuration that applies to all of the applications above.
        /// </summary>
        Config Configuration { get; }

	}
}
