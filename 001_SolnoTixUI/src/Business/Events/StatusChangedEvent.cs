/*
 * Pub-sub event whose payload is a plain status string.
 */
using GALVENO.Services.CiPrism;

namespace SolnoTix.UI.Business.Events
{
	public class StatusChangedEvent : CiPubSubEvent<string>
	{
	}
}
