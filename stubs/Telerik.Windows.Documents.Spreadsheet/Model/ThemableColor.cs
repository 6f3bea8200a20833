// Stand-in for Telerik Document Processing (Telerik.Windows.Documents.Spreadsheet): a colour of cells.
namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    using System.Windows.Media;

    /// <summary>
    /// A fixed colour.
    /// </summary>
    public class ThemableColor
    {
        /// <summary>
        /// Creates the colour.
        /// </summary>
        public ThemableColor(Color color)
        {
            this.LocalValue = color;
        }

        /// <summary>
        /// The colour.
        /// </summary>
        public Color LocalValue { get; }
    }
}
