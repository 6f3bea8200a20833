/*
 * Adds an OnClose hook to a view with a data context.
 */
namespace GALVENO.UI.Interfaces
{
	public interface IDockableView : IView
	{
		void OnClose();
	}
}
