/*
 * Gives the Y ruler its own event handler service type. It adds no behavior to EventHandlerService
 * but passes the ruler-specific event aggregator to the base.
 */
using System;
using SolnoTix.Charts.Interfaces;
using JetBrains.Annotations;

namespace SolnoTix.Charts.Services
{
    public class YRullerEventHandlerService : EventHandlerService, IYRullerEventHandlerService
    {
        public YRullerEventHandlerService(ICursorService cursorService, IYRullerEventAggregator eventAggregator, ILayerVisibilityService layerVisibilityService, [NotNull] Func<IModelTracker> getModelTracker, [NotNull] Func<SolnoTix.Charts.ViewModels.SymbolListViewModel> getSymbolListViewModel)
            : base(cursorService, eventAggregator, layerVisibilityService, getModelTracker, getSymbolListViewModel)
        {
            
        }
    }
}
