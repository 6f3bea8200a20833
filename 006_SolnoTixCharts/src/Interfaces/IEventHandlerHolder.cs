namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// Interface for the implementation which keeps reference to the <see cref="IEventHandler"/>
    /// </summary>
    public interface IEventHandlerHolder
    {
        /// <summary>
        /// Gets or sets the handler.
        /// </summary>
        /// <value>
        /// The handler.
        /// </value>
        IEventHandler Handler { get; set; }
    }
}
