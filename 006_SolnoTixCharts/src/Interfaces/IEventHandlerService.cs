using SolnoTix.Charts.Enums;

namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// Interface for the service which provides a state management of the chart. 
    /// </summary>
    public interface IEventHandlerService
    {
        /// <summary>
        /// Sets the handler.
        /// </summary>
        /// <param name="type">The type.</param>
        void SetHandler(EventHandlerType type);

        /// <summary>
        /// Sets the default handler.
        /// </summary>
        void SetDefault();

        /// <summary>
        /// Gets this instance.
        /// </summary>
        /// <returns></returns>
        EventHandlerType GetHandler();

        /// <summary>
        /// Gets the type of the default handler of the chart.
        /// </summary>
        /// <value>
        /// The type of the default handler.
        /// </value>
        EventHandlerType DefaultHandler { get; }
    }
}
