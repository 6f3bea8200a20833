using System;

namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// The service for calculating x-axis transformations.
    /// </summary>
    public interface IXTransformationService
    {
        /// <summary>
        /// Determines an index of the first visible element.
        /// </summary>
        int GetStartItemIndex();

        /// <summary>
        /// Determines an index of the last visible element.
        /// </summary>
        int GetEndItemIndex();

        /// <summary>
        /// Determines a number of the visible elements.
        /// </summary>
        int GetVisibleItemCount();

        /// <summary>
        /// Determines a width of an element.
        /// </summary>
        decimal GetEffectiveItemWidth();

        /// <summary>
        /// Determines the relative x-axis position of the element on the specified index.
        /// </summary>
        /// <param name="index">The element index.</param>
        /// <returns>The position of the element on the specified index.</returns>
        int GetXByIndex(long index);

        /// <summary>
        /// Gets the index near the element by x-coordinates.
        /// </summary>
        /// <param name="x">The value of the x-axis.</param>
        /// <returns>The elements index near x-coordinate.</returns>
        int GetIndexByScreenX(int x);

        /// <summary>
        /// Gets the element date by x-coordinate.
        /// </summary>
        /// <param name="x">The value of the x-axis.</param>
        /// <returns>The element date near x-coordinate.</returns>
        DateTime GetDateByScreenX(double x);

        /// <summary>
        /// Determines the index of the first element with the specified date.
        /// </summary>
        /// <param name="date">The specified date.</param>
        /// <returns>The index of the first element with the specified date or <c>null</c>.</returns>
        /// <remarks>If there is no element with the specified date then the returned index is <c>null</c>.</remarks>
        long? GetIndexByDate(DateTime date);

        /// <summary>
        /// Determines the relative x-axis position of the element with the specified date.
        /// </summary>
        /// <param name="date">The date of the element.</param>
        /// <returns>The relative x-axis position of the element with the specified date.</returns>
        int GetScreenXByDate(DateTime date);

        /// <summary>
        /// It's going to be executed each time before performing a drawing operation.
        /// </summary>
        /// <param name="version">The specified data series version.</param>
        void OnPrepareForDrawing(long version);
    }
}
