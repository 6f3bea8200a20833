/*
 * Application contract that also exposes brand configuration and a broker name.
 */
using GALVENO.UI.Interfaces;

namespace SolnoTix.Services.Interfaces
{
	public interface IBrandedApplication : IApplication
	{
		IConfiguration Configuration { get; }

		string Broker { get; }
	}
}
