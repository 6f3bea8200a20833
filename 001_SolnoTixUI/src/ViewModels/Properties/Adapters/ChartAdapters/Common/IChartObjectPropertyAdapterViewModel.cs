/*
 * Property adapter view model for a chart object of type T, attachable to a chart view model.
 */
using GALVENO.UI.Interfaces;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.Common
{
    public interface IChartObjectPropertyAdapterViewModel<T> : IModelPropertyAdapter<T>, IPropertyAdapterViewModel
    {
        void AttachToChart(IInstrumentChartViewModel model);
    }
}
