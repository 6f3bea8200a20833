/*
 * Holds a selection dragged between two points within the frame identified by FrameId.
 */
using System;
using System.Drawing;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.Enums;

namespace SolnoTix.Charts.Interfaces
{
    public class Selection
    {
        public SelectionType Type { get; set; }
        public System.Windows.Point Start { get; set; }
        public System.Windows.Point End { get; set; }
        public Guid FrameId { get; set; }
        /// <summary>
        /// Normalizes the drag so width and height are never negative: Start (10, 40) and End (4,
        /// 20) give x 4, y 20, width 6, height 20, with fractions truncated by the int casts.
        /// </summary>
        public Rectangle Rectangle
        {
            get
            {
                var x = Math.Min(Start.X, End.X);
                var y = Math.Min(Start.Y, End.Y);
                var width = Math.Max(Math.Max(Start.X, End.X) - x, 0);
                var height = Math.Max(Math.Max(Start.Y, End.Y) - y, 0);
                return new Rectangle((int)x, (int)y, (int)width, (int)height);
            }
        }
    }
}
