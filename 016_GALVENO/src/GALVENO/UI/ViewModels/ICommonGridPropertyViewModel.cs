/*
 * Edits grid header and text fonts and row colors. It restores a grid's state through a
 * caller-supplied SetDefaultGridState delegate, which receives a grid state and the grid view.
 */
using GALVENO.UI.GridView;
using GALVENO.UI.ViewModels.Properties;
using GALVENO.UI.Workspaces;
using SolnoTix.Controls;
using SolnoTix.UI.ViewModels.Properties;

namespace GALVENO.UI.ViewModels
{
	public interface ICommonGridPropertyViewModel: IEditablePropertyViewModel
	{
		FontModel HeaderFont { get; set; }
		FontModel TextFont { get; set; }
		ColorModel AlternateColor { get; set; }
		ColorModel RowColor { get; set; }

		void Restore(IGridAware gridAware, IGridView gridView, SetDefaultGridState setDefaultGridState);
	}

	public delegate void SetDefaultGridState(GridState state, IGridView grid);
}
