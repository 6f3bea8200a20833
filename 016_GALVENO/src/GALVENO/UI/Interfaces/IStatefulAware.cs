/*
 * Saves and restores state under a key; the action says why the state is taken.
 */
namespace GALVENO.UI.Interfaces
{
	public interface IStatefulAware
	{
		string Key { get; }
		void RestoreState(object state);
		object GetCurrentState(GetStateAction action);
	}
}
