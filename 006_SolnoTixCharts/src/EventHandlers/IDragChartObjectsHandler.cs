using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.Interfaces;
using System.Windows;

namespace SolnoTix.Charts.EventHandlers
{
    /// <summary>
    /// Interface for the event handlers which drag the chart objects. 
    /// </summary>
    /// <seealso cref="SolnoTix.Charts.Interfaces.IEventHandler" />
    public interface IDragChartObjectsHandler : IEventHandler
    {
        /// <summary>
        /// Gets or sets the dragged parts.
        /// </summary>
        /// <value>
        /// The dragged parts.
        /// </value>
        IChartObjectPart[] DraggedParts { get; set; }

        /// <summary>
        /// Gets or sets the start point.
        /// </summary>
        /// <value>
        /// The start point.
        /// </value>
        Point StartPoint { get; set; }
    }
}
