/*
 * Gives the y ruler its own event aggregator type and an event handler holder that switches its
 * handler service to y ruler drawing as soon as it is built.
 */
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.Services
{
	public class YRulerEventAggregator : Prism.Events.EventAggregator, IYRulerEventAggregator
	{
	}
	public class YRulerEventHandlerHolder : EventHandlerHolder, IYRulerEventHandlerHolder
	{
		public YRulerEventHandlerHolder(IYRulerEventAggregator eventAggregator, IEventHandlerFactory eventHandlerFactory, IYRulerEventHandlerService eventHandlerService)
			: base(eventAggregator, eventHandlerFactory, eventHandlerService)
		{
			eventHandlerService.SetHandler(EventHandlerType.YRulerDrawing);
		}
	}
}
