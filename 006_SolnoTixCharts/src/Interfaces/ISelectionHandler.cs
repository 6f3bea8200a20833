namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// Handles the mouse while the user drags a selection rectangle over the chart.
    /// </summary>
    public interface ISelectionHandler : IEventHandler
    {
    }
}
