/*
 * A view with a Close method, for windowed views.
 */
namespace GALVENO.UI.Interfaces
{
	public interface IWindowView : IView
	{
		void Close();
	}
}
