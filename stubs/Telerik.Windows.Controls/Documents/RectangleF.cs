// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the document rectangle.
namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// A rectangle in device-independent pixels.
    /// </summary>
    public struct RectangleF
    {
        /// <summary>
        /// Creates the rectangle.
        /// </summary>
        public RectangleF(PointF location, SizeF size)
        {
            this.Location = location;
            this.Size = size;
        }

        /// <summary>
        /// The top-left corner.
        /// </summary>
        public PointF Location { get; }

        /// <summary>
        /// The size.
        /// </summary>
        public SizeF Size { get; }
    }
}
