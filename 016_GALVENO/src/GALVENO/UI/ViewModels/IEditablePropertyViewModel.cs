/*
 * Property model with edit and restore-defaults commands and a RestoreDefault method returning
 * bool.
 */
using GALVENO.UI.Interfaces;

namespace GALVENO.UI.ViewModels
{
	public interface IEditablePropertyViewModel
	{
		IDelegateCommand EditCommand { get; }
		IDelegateCommand RestoreDefaultsCommand { get; }
		bool RestoreDefault();
	}
}
