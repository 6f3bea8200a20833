/*
 * Event handler holder for the Y ruller, built on the Y ruller aggregator, factory and handler
 * service.
 */
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Interfaces;
using Microsoft.Practices.Prism.Events;

namespace SolnoTix.Charts.Services
{
  public class YRullerEventHandlerHolder : EventHandlerHolder, IYRullerEventHandlerHolder
  {
    public YRullerEventHandlerHolder(IYRullerEventAggregator eventAggregator, IEventHandlerFactory eventHandlerFactory, IYRullerEventHandlerService eventHandlerService)
      : base(eventAggregator, eventHandlerFactory, eventHandlerService)
    {
      // Set at construction, so the service starts with the Y ruller drawing handler.
      eventHandlerService.SetHandler(EventHandlerType.YRullerDrawing);
    }
  }
}
