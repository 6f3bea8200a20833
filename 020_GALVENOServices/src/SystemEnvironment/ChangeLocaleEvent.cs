/*
 * A publish-subscribe event type whose payload is a CultureInfo.
 */
using System.Globalization;
using GALVENO.Services.CiPrism;

namespace GALVENO.Services.SystemEnvironment
{
    public class ChangeLocaleEvent : CiPubSubEvent<CultureInfo> { }
}
