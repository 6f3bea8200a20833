/*
 * Carries an algorithm adapter and the entity action applied to it as event data; a null adapter
 * is rejected, while the action is stored unchecked.
 */
using System;

using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace SolnoTix.UI.ViewModels.InstrumentChart.ChildModels
{
    public class AlgorithmEventArgs : EventArgs
    {
        public IAlgorithmAdapter Adapter { get; private set; }
        public EntityAction Action { get; private set; }

        public AlgorithmEventArgs(IAlgorithmAdapter adapter, EntityAction action)
        {
            Action = action;
            if(adapter == null)
                throw new ArgumentNullException(nameof(adapter));
            Adapter = adapter;
        }
    }
}
