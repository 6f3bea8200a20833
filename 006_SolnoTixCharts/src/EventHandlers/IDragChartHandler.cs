using SolnoTix.Charts.Interfaces;
using System.Windows;

namespace SolnoTix.Charts.EventHandlers
{
    /// <summary>
    /// Interface for the event handlers which drag a chart. 
    /// </summary>
    /// <seealso cref="SolnoTix.Charts.Interfaces.IEventHandler" />
    public interface IDragChartHandler : IEventHandler
    {
        /// <summary>
        /// Gets or sets the previous point.
        /// </summary>
        /// <value>
        /// The previous point.
        /// </value>
        Point PreviousPoint { get; set; }
    }
}
