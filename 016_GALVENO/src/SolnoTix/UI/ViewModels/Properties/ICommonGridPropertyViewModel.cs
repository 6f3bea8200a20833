/*
 * Grid appearance settings: header and cell FontModels, plus row and alternate row colors, on top
 * of the editable-property commands.
 */
#region using

using SolnoTix.Controls.ViewModels.Properties;

#endregion

namespace SolnoTix.UI.ViewModels.Properties
{
    public interface ICommonGridPropertyViewModel : IEditablePropertyViewModel
    {
        FontModel HeaderFont { get; set; }
        FontModel TextFont { get; set; }
        ColorModel AlternateColor { get; set; }
        ColorModel RowColor { get; set; }
    }
}
