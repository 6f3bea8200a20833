using System;

namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// Interfaces which provides the requestor of the drawings operations
    /// </summary>
    public interface IDrawRequestor
    {
        /// <summary>
        /// Sets a value indicating whether [is drawing enabled].
        /// </summary>
        /// <value>
        /// <c>true</c> if [is drawing enabled]; otherwise, <c>false</c>.
        /// </value>
        bool IsDrawingEnabled { set; }

        /// <summary>
        /// Gets the version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        long Version { get; }

        /// <summary>
        /// Redraws this instance.
        /// </summary>
        void Redraw();

        /// <summary>
        /// Forces the redraw.
        /// </summary>
        void ForceRedraw();
    }
}
