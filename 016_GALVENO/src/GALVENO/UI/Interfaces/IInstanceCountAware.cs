/*
 * Tells whether the panel described by the info is already shown.
 */
namespace GALVENO.UI.Interfaces
{
	public interface IInstanceCountAware
	{
		bool IsAlreadyDisplayed(PanelInfo info);
	}
}
