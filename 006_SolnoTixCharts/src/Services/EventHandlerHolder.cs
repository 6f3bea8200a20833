/*
 * Keeps the chart's current input handler and swaps it on request. The first read creates the
 * handler lazily, using the mode that IEventHandlerService reports and no argument. After that,
 * each ChangeEventHandlerEvent published through the Prism aggregator replaces it via the factory,
 * and the Handler setter can also overwrite it directly.
 */
using System;
using SolnoTix.Charts.Events;
using SolnoTix.Charts.Events.Arguments;
using SolnoTix.Charts.Interfaces;
using Prism.Events;

namespace SolnoTix.Charts.Services
{
    public class EventHandlerHolder : IEventHandlerHolder
    {
        private readonly IEventHandlerFactory _eventHandlerFactory;
        private readonly IEventHandlerService _eventHandlerService;
        private IEventHandler _handler;

        public EventHandlerHolder(IEventAggregator eventAggregator, IEventHandlerFactory eventHandlerFactory, IEventHandlerService eventHandlerService)
        {
            if (eventHandlerFactory == null) throw new ArgumentNullException("eventHandlerFactory");
            if (eventHandlerService == null) throw new ArgumentNullException("eventHandlerService");
            _eventHandlerFactory = eventHandlerFactory;
            _eventHandlerService = eventHandlerService;

            eventAggregator.GetEvent<ChangeEventHandlerEvent>().Subscribe(OnHandlerChangedRequested);
        }

        public IEventHandler Handler
        {
            // Once a handler is stored, the service is not asked again. Assigning null to Handler
            // makes the next read rebuild it from the service's current mode.
            get { return _handler ?? (_handler = _eventHandlerFactory.Create(_eventHandlerService.GetHandler(), null)); }
            set { _handler = value; }
        }

        private void OnHandlerChangedRequested(ChangeEventHandlerEventArgs args)
        {
            _handler = _eventHandlerFactory.Create(args.Type, args.Argument);
        }
    }
}
