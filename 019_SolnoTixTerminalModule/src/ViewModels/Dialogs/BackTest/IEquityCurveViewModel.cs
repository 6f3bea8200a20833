/*
 * Holds an observable series of curve points built from the simulated trades passed to Initialize,
 * and raises property change notifications.
 */
using System.Collections.Generic;
using System.ComponentModel;
using IxneDor.Collections;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.BackTest
{
    public interface IEquityCurveViewModel : INotifyPropertyChanged
    {
        ObservableCollectionEx<CurvePoint> Series { get; }
        void Initialize(IEnumerable<SimulatedTrade> trades);
    }
}
