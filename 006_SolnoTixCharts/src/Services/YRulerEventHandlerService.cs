/*
 * Event handler service for the Y ruler, using the shared base behaviour unchanged.
 */
using System;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.Services
{
    public class YRulerEventHandlerService : EventHandlerServiceBase, IYRulerEventHandlerService
    {
        public YRulerEventHandlerService(Func<IModelTracker> getModelTracker) : base(getModelTracker)
        {
        }
    }
}
