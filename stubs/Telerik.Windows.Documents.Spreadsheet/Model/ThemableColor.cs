// Stand-in for Telerik Document Processing (Telerik.Windows.Documents.Spreadsheet): a colour of cells.
namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    using System.Windows.Media;

    /// <summary>
    /// A fixed colour. It keeps the colour's channels, not the WPF colour itself, so writing a
    /// workbook does not need the WPF assemblies.
    /// </summary>
    public class ThemableColor
    {
        /// <summary>
        /// Creates the colour.
        /// </summary>
        public ThemableColor(Color color)
        {
            this.Argb = System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        internal System.Drawing.Color Argb { get; }
    }
}
