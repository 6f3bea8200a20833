/*
 * Payload for InspectionDataChangedEvent; the inspection data provider is set only in the
 * constructor.
 */
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.UI.Business.Events.Arguments
{
    public class InspectedDataChangedEventArgs
    {
        public IInspectionDataProvider Provider { get; private set; }

        public InspectedDataChangedEventArgs(IInspectionDataProvider provider)
        {
            Provider = provider;
        }
    }
}
