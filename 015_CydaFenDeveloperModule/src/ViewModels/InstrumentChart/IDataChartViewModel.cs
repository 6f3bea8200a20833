/*
 * Instrument chart view model that can take new algorithm adapters or refresh updated ones.
 */
using GALVENO.UI.ViewModels.Panels;
using SolnoTix.Algo.Core.Interfaces;
using Prism.Events;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace CydaFen.DeveloperModule.ViewModels.InstrumentChart
{
    public interface IDataChartViewModel : IInstrumentChartViewModel
    {
        /// <summary>
        /// Takes an array of adapters, while Add takes a single one.
        /// </summary>
        void Refresh(IAlgorithmAdapter[] updated);
        void Add(IAlgorithmAdapter adapter);
    }
}
