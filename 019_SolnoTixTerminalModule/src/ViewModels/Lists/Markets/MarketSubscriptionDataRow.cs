/*
 * Read-only row describing one price subscription: its market id and name, whether it is
 * subscribed, and its listeners as text.
 */
using SolnoTix.Services.Markets.PriceSubscription;
using SolnoTix.Interfaces;
using GALVENO.UI.ViewModels;
using IxneDor.Helpers;
using System.Linq;
using System.Diagnostics.CodeAnalysis;

namespace SolnoTix.TerminalModule.ViewModels.Lists.Markets
{
    [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
    [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
    public class MarketSubscriptionDataRow : ViewModelBase
    {
        public int MarketId { get; }
        public string MarketName { get; }
        public bool IsSubscribed { get; }
        public string Listeners { get; }

        public MarketSubscriptionDataRow(SubscriptionInfo subscriptionInfo, IMarketBaseInfo market)
        {
            MarketId = subscriptionInfo.MarketId;            
            MarketName = market.Name;
            IsSubscribed = subscriptionInfo.IsSubscribed;
            var subscriptions = subscriptionInfo.Subscriptions;
            // Listeners reads like "A Active=True, B Active=False" for listener types A and B;
            // null subscriptions give null rather than empty text.
            Listeners = subscriptions == null
                ? null
                : StringUtility.Join(subscriptions.Select(e=> $"{e.ListenerType.Name} Active={e.IsActive}"), ", ");
        }
    }
}
