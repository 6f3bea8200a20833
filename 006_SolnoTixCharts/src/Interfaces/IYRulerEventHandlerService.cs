namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// The Y ruler's own event handler state.
    /// </summary>
    public interface IYRulerEventHandlerService : IEventHandlerService
    {
    }
}
