/*
 * Lists the commands a view binds to for adding, editing and deleting indicators, plus a method
 * that applies a settings dictionary to one indicator object.
 */
using SolnoTix.Charts.ChartObjects.Implementations;
using System.Collections.Generic;
using SolnoTix.Algo.Core.Interfaces;
using GALVENO.UI.Interfaces;

namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// 
    /// </summary>
    public interface IIndicatorsViewModel
    {
        /// <summary>
        /// Updates the indicator.
        /// </summary>
        /// <param name="indicatorObject">The indicator.</param>
        /// <param name="settings">The settings.</param>
        void UpdateIndicator(AlgorithmObject<IIndicatorAdapter> indicatorObject, IDictionary<string, object> settings);
        /// <summary>
        /// The untyped commands take no argument, while the typed ones receive the indicator
        /// adapter they act on.
        /// </summary>
        IDelegateCommand AddIndicatorCommand { get; }
        IDelegateCommand AttachedIndicatorsCommand { get; }
        IDelegateCommand<IIndicatorAdapter> DeleteIndicatorCommand { get; }
        IDelegateCommand<IIndicatorAdapter> DeleteIndicatorFrameCommand { get; }
        IDelegateCommand DeleteAllIndicatorsCommand { get; }
        /// <summary>
        /// This command takes the IndicatorObject itself, not its adapter.
        /// </summary>
        IDelegateCommand<IndicatorObject> EditIndicatorPropertiesCommand { get; }
        IDelegateCommand<IIndicatorAdapter> AddSelectedIndicatorCommand { get; }
    }
}
