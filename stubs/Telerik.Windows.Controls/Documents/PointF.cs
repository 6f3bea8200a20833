// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the document point.
namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// A point in device-independent pixels.
    /// </summary>
    public struct PointF
    {
        /// <summary>
        /// The origin.
        /// </summary>
        public static readonly PointF Empty = default(PointF);

        /// <summary>
        /// Creates the point.
        /// </summary>
        public PointF(float x, float y)
        {
            this.X = x;
            this.Y = y;
        }

        /// <summary>
        /// The horizontal position.
        /// </summary>
        public float X { get; }

        /// <summary>
        /// The vertical position.
        /// </summary>
        public float Y { get; }
    }
}
