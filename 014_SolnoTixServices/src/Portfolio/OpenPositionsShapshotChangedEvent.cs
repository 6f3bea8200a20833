using Microsoft.Practices.Prism.Events;

namespace SolnoTix.Services.Portfolio
{
    /// <summary>
    /// Published with the full current array of open positions.
    /// </summary>
    public class OpenPositionsShapshotChangedEvent : CompositePresentationEvent<OpenPosition[]>
    {
    }
}
