/*
 * A RadGridView that reports its own look through IGridSetting: the header font, the font of the
 * first visible data cell, and the row and alternate row backgrounds. It gives its cells and
 * header cells implicit styles based on application resources, and it saves the header row and the
 * rows panel from its template. Those saved parts are what the font properties read.
 */
using GALVENO.UI.Services;
using GALVENO.UI.ViewModels.Properties;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SolnoTix.Controls.GridView
{
    public class GridSettings : RadGridView, IGridSetting
    {
        private GridViewVirtualizingPanel _rowsPanel;
        private GridViewHeaderRow _headerRow;

        public GridSettings()
        {
            // Each implicit style is based on the application-level style of that name. If the
            // resource is missing or not a Style, the cast gives null and the new style has no
            // base.
            Style style = Application.Current.Resources["GridViewCellStyle"] as Style;
            Resources.Add(typeof(GridViewCell), new Style(typeof(GridViewCell), style));
            style = Application.Current.Resources["GridViewHeaderCellStyle"] as Style;
            Resources.Add(typeof(GridViewHeaderCell), new Style(typeof(GridViewHeaderCell), style));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Both parts are null until the template is applied. HeaderFont and FirstCell use them
            // directly, so call those only after OnApplyTemplate.
            _headerRow = GetTemplateChild("PART_HeaderRow") as GridViewHeaderRow;
            _rowsPanel = GetTemplateChild("PART_GridViewVirtualizingPanel") as GridViewVirtualizingPanel;
        }

        public FontModel HeaderFont
        {
            get
            {
                // The header row's Foreground must be a SolidColorBrush for this cast to succeed.
                return new FontModel()
                {
                    Color = ((SolidColorBrush)_headerRow.Foreground).Color,
                    Size = _headerRow.FontSize,
                    Family = _headerRow.FontFamily,
                    Stretch = _headerRow.FontStretch,
                    Style = _headerRow.FontStyle,
                    Weight = _headerRow.FontWeight,
                };
            }
        }

        public FontModel RowFont
        {
            get
            {
                var firstCell = FirstCell;
                if (firstCell != null)
                {
                    return new FontModel()
                    {
                        Color = ((SolidColorBrush)firstCell.Foreground).Color,
                        Size = firstCell.FontSize,
                        Family = firstCell.FontFamily,
                        Stretch = firstCell.FontStretch,
                        Style = firstCell.FontStyle,
                        Weight = firstCell.FontWeight,
                    };
                }

                // No row has been realised yet, for example an empty or unloaded grid, so there is
                // no font to report.
                return null;
            }
        }

        public Brush RowColor
        {
            get
            {
                return Background;
            }
        }

        public Brush AlternatingRowColor
        {
            get
            {
                return AlternateRowBackground;
            }
        }

        private GridViewCellBase FirstCell
        {
            get
            {
                // This searches the rows panel's realised descendants. With virtualization this is
                // the first row currently generated, which may not be the first data item.
                var firstRow = _rowsPanel.ChildrenOfType<GridViewRow>().FirstOrDefault();
                if (firstRow == null || firstRow.Cells.Count == 0)
                {
                    return null;
                }
                return firstRow.Cells[0];
            }
        }
    }
}
