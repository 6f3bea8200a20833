/*
 * Adds a properties dialog to the interaction service; the caller picks the adapter type for the
 * model and may pass an initializer.
 */
using System;
using GALVENO.UI.Interfaces;
using SolnoTix.Charts.Interfaces;
using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.Common;

namespace SolnoTix.UI.Business
{
    public interface ITraderInteractionService : IInteractionService
    {
        bool? ShowPropertiesDialog<TAdapter, TModel>(TModel model, IInstrumentChartViewModel chartViewModel, Action<TAdapter> initializer = null) where TAdapter : IChartObjectPropertyAdapterViewModel<TModel>;
    }
}
