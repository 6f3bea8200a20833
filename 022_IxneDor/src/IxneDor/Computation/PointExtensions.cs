namespace IxneDor.Computation
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;

    /// <summary>
    /// Extension methods for screen points.
    /// </summary>
    public static class PointExtensions
    {
        /// <summary>
        /// The centre of the points: the average of their coordinates.
        /// </summary>
        public static PointF GetCenter(this IEnumerable<PointF> points)
        {
            var array = points.ToArray();
            return new PointF(array.Average(p => p.X), array.Average(p => p.Y));
        }
    }
}
