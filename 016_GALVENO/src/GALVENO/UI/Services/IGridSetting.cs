/*
 * Grid appearance: header and row fonts, plus row and alternating row brushes.
 */
using GALVENO.UI.ViewModels.Properties;
using System.Windows.Media;

namespace GALVENO.UI.Services
{
	public interface IGridSetting
	{
		FontModel HeaderFont { get; }
		FontModel RowFont { get; }
		Brush RowColor { get; }
		Brush AlternatingRowColor { get; }
	}
}
