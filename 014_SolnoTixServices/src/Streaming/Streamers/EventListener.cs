/*
 * Turns Lightstreamer table updates into typed events. The supplied mapper maps each update and
 * also defines the field schema. Null results are dropped, and the rest are published on a Prism
 * event from a thread-pool thread. Failures in mapping or publishing are logged rather than
 * thrown.
 */
namespace SolnoTix.Services.Streaming.Streamers
{
    using global::Prism.Events;
    using Lightstreamer.DotNet.Client;
    using System;
    using System.Collections.Generic;
    using System.Threading;


    public class EventListener<TData> : ListenerBase
    {
        private readonly IMapper<TData> _mapper;
        private readonly PubSubEvent<TData> _event;

        public EventListener(PubSubEvent<TData> @event, IMapper<TData> mapper)
        {
            _event = @event;
            _mapper = mapper;
        }

        public override IEnumerable<string> Schema { get { return _mapper.Schema; } }

        protected override void OnUpdate(int itemPosition, string itemName, IUpdateInfo update)
        {
            try
            {
                var data = _mapper.Map(update);
                if(data == null)
                    return;
                // Publishing from a pool thread lets the Lightstreamer callback return without
                // waiting for subscribers. Because work items can run concurrently, two quick
                // updates may reach subscribers in either order.
                ThreadPool.QueueUserWorkItem(SendEvent, data);
            }
            catch(Exception e)
            {
                Logger.Error(e);
            }
        }

        private void SendEvent(object state)
        {
            try
            {
                _event.Publish((TData)state);
            }
            catch(Exception e)
            {
                Logger.Error(e);
            }
        }
    }
}
