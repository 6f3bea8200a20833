/*
 * Colors and font size shared by printing and exporting. A bare PrintSettings keeps the defaults:
 * fully transparent black colors and font size 0. ExportSettings adds the format and suggested
 * file name and fills in visible defaults.
 */
using System.Windows.Media;

namespace SolnoTix.Controls.GridView
{
    public class PrintSettings
    {
        public Color GroupHeaderBackground { get; set; }
        public Color HeaderBackground { get; set; }
        public Color RowBackground { get; set; }
        public int FontSize { get; set; }
        public string Title { get; set; }
    }

    public class ExportSettings : PrintSettings
    {
        public ExportFormat Format { get; set; }
        public string FileName { get; set; }

        public ExportSettings()
        {
            // The defaults are a mid-grey header, a near-white row, a light grey group header and
            // 10-point text.
            HeaderBackground = Color.FromArgb(0xff, 0x7f, 0x7f, 0x7f);
            RowBackground = Color.FromArgb(0xff, 0xfb, 0xf7, 0xff);
            GroupHeaderBackground = Color.FromArgb(0xff, 0xd8, 0xd8, 0xd8);
            FontSize = 10;
        }
    }
}
