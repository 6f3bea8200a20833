namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// Holds the event handlers of the Y ruler.
    /// </summary>
    public interface IYRulerEventHandlerHolder : IEventHandlerHolder
    {
    }
}
