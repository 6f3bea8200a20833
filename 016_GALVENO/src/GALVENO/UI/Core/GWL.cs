/*
 * Index values passed to GetWindowLong and SetWindowLong to pick a window's stored value.
 */
namespace GALVENO.UI.Core
{
	public enum GWL
	{
		UserData = -21,
		ExStyle = -20,
		Style = -16,
		Id = -12,
		HwndParent = -8,
		HINSTANCE = -6,
		WNDPROC = -4,
	}
}
