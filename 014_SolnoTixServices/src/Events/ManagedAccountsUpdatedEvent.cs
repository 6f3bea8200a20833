/*
 * Pub/sub event that carries the updated array of managed trading accounts.
 */
using GALVENO.Services.CiPrism;
using SolnoTix.Services.TradingAdvisor;

namespace SolnoTix.Services.Events
{
    public class ManagedAccountsUpdatedEvent : CiPubSubEvent<TradingAccount[]>{}
}
