/*
 * Pub/sub event with an untyped object payload, named for zero funds.
 */
using GALVENO.Services.CiPrism;

namespace SolnoTix.Services.Events
{
    public class ZeroFundsEvent : CiPubSubEvent<object>
    {
    }
}
