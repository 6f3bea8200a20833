/*
 * Tracks which input handler is active and remembers the last Default or Crosshair choice, so
 * SetDefault can write that choice back to the model.
 */
using System;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.Services
{
    public abstract class EventHandlerServiceBase : IEventHandlerService
    {
        private readonly Func<IModelTracker> _getModelTracker;
        private EventHandlerType _eventHandlerType;

        /// <summary>
        /// Resolved through the factory on each access rather than cached.
        /// </summary>
        private IModelTracker ModelTracker
        {
            get { return _getModelTracker(); }
        }

        public EventHandlerType DefaultHandler { get; private set; }

        protected EventHandlerServiceBase(Func<IModelTracker> getModelTracker)
        {
            if (getModelTracker == null)
            {
                throw new ArgumentNullException("getModelTracker");
            }
            _getModelTracker = getModelTracker;
        }

        public virtual void SetHandler(EventHandlerType type)
        {
            // Only these two types become the fallback; other handlers are made active but not
            // remembered.
            if (type == EventHandlerType.Default || type == EventHandlerType.Crosshair)
            {
                DefaultHandler = type;
            }
            _eventHandlerType = type;
        }

        public void SetDefault()
        {
            // Before any Default or Crosshair call to SetHandler, this writes the enum's default
            // value.
            ModelTracker.Model.EventHandler = DefaultHandler;
        }

        public EventHandlerType GetHandler()
        {
            return _eventHandlerType;
        }
    }
}
