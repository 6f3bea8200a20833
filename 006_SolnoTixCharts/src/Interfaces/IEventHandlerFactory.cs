using SolnoTix.Charts.Enums;

namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// Interface for the factories which creates the <see cref="IEventHandler"/>
    /// </summary>
    public interface IEventHandlerFactory
    {
        /// <summary>
        /// Creates the specified mode.
        /// </summary>
        /// <param name="mode">The mode.</param>
        /// <param name="argument">The argument.</param>
        /// <returns></returns>
        IEventHandler Create(EventHandlerType mode, object argument);
    }
}
