/*
 * Event type that carries an economic calendar row through the Prism event aggregator.
 */
using Microsoft.Practices.Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Lists.Research
{
    public class EconomiCalendarItemChanged : CompositePresentationEvent<EconomicCalendarListDataRow>
    { }
}
