/*
 * Prism event aggregator exposed under the Y ruller aggregator interface, with no added behavior.
 */
using Microsoft.Practices.Prism.Events;

namespace SolnoTix.Charts.Services
{
  public class YRullerEventAggregator : EventAggregator, IYRullerEventAggregator
  {}
}
