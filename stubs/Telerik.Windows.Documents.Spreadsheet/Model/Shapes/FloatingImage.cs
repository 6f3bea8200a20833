// Stand-in for Telerik Document Processing (Telerik.Windows.Documents.Spreadsheet): an image floating over a worksheet.
namespace Telerik.Windows.Documents.Spreadsheet.Model.Shapes
{
    using Telerik.Windows.Documents.Media;

    /// <summary>
    /// An image anchored at a cell with an offset in pixels.
    /// </summary>
    public class FloatingImage
    {
        /// <summary>
        /// Creates the image's place.
        /// </summary>
        public FloatingImage(Worksheet worksheet, CellIndex cellIndex, double offsetX, double offsetY)
        {
            this.CellIndex = cellIndex;
            this.OffsetX = offsetX;
            this.OffsetY = offsetY;
        }

        /// <summary>
        /// The anchor cell.
        /// </summary>
        public CellIndex CellIndex { get; }

        /// <summary>
        /// Horizontal offset from the anchor, in pixels.
        /// </summary>
        public double OffsetX { get; }

        /// <summary>
        /// Vertical offset from the anchor, in pixels.
        /// </summary>
        public double OffsetY { get; }

        /// <summary>
        /// The image.
        /// </summary>
        public ImageSource ImageSource { get; set; }
    }
}
