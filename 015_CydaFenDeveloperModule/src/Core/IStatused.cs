
/*
 * Exposes read-only status text for whatever implements it.
 */
namespace CydaFen.DeveloperModule.Core
{
	public interface IStatused
	{
		string StatusText { get; }
	}
}
