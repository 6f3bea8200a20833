/*
 * A view model that reports whether its pane is floating.
 */
using GALVENO.UI.Interfaces;

namespace GALVENO.UI.ViewModels.Panels
{
	public interface IDockableViewModel : IViewModelBase
	{
		bool IsFloating { get; }
	}
}
