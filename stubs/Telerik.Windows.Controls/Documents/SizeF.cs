// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the document size.
namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// A size in device-independent pixels.
    /// </summary>
    public struct SizeF
    {
        /// <summary>
        /// Creates the size.
        /// </summary>
        public SizeF(float width, float height)
        {
            this.Width = width;
            this.Height = height;
        }

        /// <summary>
        /// The width.
        /// </summary>
        public float Width { get; }

        /// <summary>
        /// The height.
        /// </summary>
        public float Height { get; }
    }
}
