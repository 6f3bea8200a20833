/*
 * Pub-sub event that publishes a changed inspection data provider.
 */
using GALVENO.Services.CiPrism;
using SolnoTix.UI.Business.Events.Arguments;

namespace SolnoTix.UI.Business.Events
{
	public class InspectionDataChangedEvent : CiPubSubEvent<InspectedDataChangedEventArgs>
	{
	}
}
