/*
 * A view that can be reset through a single Clear call.
 */
namespace GALVENO.UI.Docking
{
	public interface IClearableView
	{
		void Clear();
	}
}
