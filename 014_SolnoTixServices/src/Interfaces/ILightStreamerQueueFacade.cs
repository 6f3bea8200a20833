/*
 * Subscribes or unsubscribes markets by id, one at a time or as arrays.
 */
namespace SolnoTix.Services.Interfaces
{
	public interface ILightStreamerQueueFacade
	{
		void SubscribeMarket(int id);
		void UnsubscribeMarket(int id);
		void UnsubscribeMarkets(int[] ids);
		void SubscribeMarkets(int[] ids);
	}
}
