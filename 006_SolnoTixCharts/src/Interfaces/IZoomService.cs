using System;
using System.Windows;

namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// Represent zooming operations on the chart.
    /// </summary>
    /// <remarks>The zoom service is used for the zooming on the chart by the user's drawing a rectangle and zomming a chart.</remarks>
    public interface IZoomService
    {
        /// <summary>
        /// Determines whether the area of the frame has been specified or not.
        /// </summary>
        /// <param name="frameId">The <see cref="Guid"/> of the frame.</param>
        /// <returns><c>true</c>if the area of the frame has been specified; otherwise, <c>false</c>.</returns>
        bool HasSelection(Guid frameId);

        /// <summary>
        /// Gets a zoom range.
        /// </summary>
        Selection Selection
        {
            // The range built by SetStart and SetEnd; Zoom applies it.
            get;
        }

        /// <summary>
        /// Sets a strting point of the zoom range.
        /// </summary>
        /// <param name="frameId">The <see cref="Guid">identifier</see> of the frame.</param>
        /// <param name="start">The specified point.</param>
        void SetStart(Guid frameId, Point start);

        /// <summary>
        /// Sets an end point of the zoom range.
        /// </summary>
        /// <param name="end">The specified point.</param>
        void SetEnd(Point end);

        /// <summary>
        /// Clears the zoom range.
        /// </summary>
        void Clear();

        /// <summary>
        /// Determines whether it's possible or not to zoom the specified frame.
        /// </summary>
        /// <param name="frameId">The <see cref="Guid">identifier</see> of the frame.</param>
        /// <returns><c>true</c> if the possible, <c>false</c> if not.</returns>
        bool CanZoom(Guid frameId);

        /// <summary>
        /// Zooms the chart.
        /// </summary>
        void Zoom();

        /// <summary>
        /// Undos the chart zomming.
        /// </summary>
        void UndoZoom();

        /// <summary>
        /// Zooms the chart on the x-axis.
        /// </summary>
        /// <param name="isScaleOneToOne">If it's <c>true</c> then zooms the chart 1:1.</param>
        void ZoomXIn(bool isScaleOneToOne);

        /// <summary>
        /// Zooms the chart on the y-axis.
        /// </summary>
        /// <param name="isScaleOneToOne">If it's <c>true</c> then zooms the chart 1:1.</param>
        void ZoomYIn(bool isScaleOneToOne);

        /// <summary>
        /// Zooms the chart on the x-axis as far as possible.
        /// </summary>
        /// <param name="isScaleOneToOne">It's unused for the zomming as far as possible.</param>
        void ZoomXOut(bool isScaleOneToOne);

        /// <summary>
        /// Zooms the chart on the y-axis as far as possible.
        /// </summary>
        /// <param name="isScaleOneToOne">It's unused for the zomming as far as possible.</param>
        void ZoomYOut(bool isScaleOneToOne);

        /// <summary>
        /// Zooms the specified frame by the y-limits.
        /// </summary>
        /// <param name="frameId">The <see cref="Guid">identifier</see> of the frame will be zoomed.</param>
        /// <param name="startY">The first y-limit.</param>
        /// <param name="endY">The second y-limit.</param>
        void ZoomY(Guid frameId, decimal startY, decimal endY);
    }
}
