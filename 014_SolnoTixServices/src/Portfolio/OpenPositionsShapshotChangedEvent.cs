/*
 * Prism composite event whose subscribers receive an array of OpenPosition objects.
 */
using Microsoft.Practices.Prism.Events;
using SolnoTix.Services.Portfolio.Positions;

namespace SolnoTix.Services.Portfolio
{
    public class OpenPositionsShapshotChangedEvent : CompositePresentationEvent<OpenPosition[]>
    {
    }
}
