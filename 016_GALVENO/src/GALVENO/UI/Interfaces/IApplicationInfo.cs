/*
 * Describes an app to start by its startup path and key.
 */
namespace GALVENO.UI.Interfaces
{
	public interface IApplicationInfo
	{
		string StartupPath { get; }
		string AppKey { get; }
	}
}
