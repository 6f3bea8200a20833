/*
 * Gives a placeholder Y scroll area its visibility. It subscribes to YCentralOffsetChangedEvent
 * and also runs the handler once from the constructor, so the initial state is set before any
 * event arrives. With auto-sized Y axis it is Collapsed and takes no layout space; otherwise it is
 * Hidden, which in WPF keeps its space but draws nothing.
 */
using System;
using System.Windows;
using GALVENO.UI.ViewModels;
using SolnoTix.Charts.Events;
using SolnoTix.Charts.Interfaces;
using Prism.Events;

namespace SolnoTix.Charts.ViewModels
{
    public class YFakeScrollViewModel : ViewModelBase
    {
        private readonly IModelTracker _modelTracker;
        private Visibility _visibility;

        public Visibility Visibility
        {
            get { return _visibility; }
            set { Set(ref _visibility, value, "Visibility"); }
        }

        public YFakeScrollViewModel(
            IEventAggregator eventAggregator,
            IModelTracker modelTracker)
        {
            if (eventAggregator == null)
            {
                throw new ArgumentNullException("eventAggregator");
            }
            if (modelTracker == null)
            {
                throw new ArgumentNullException("modelTracker");
            }

            _modelTracker = modelTracker;
            eventAggregator.GetEvent<YCentralOffsetChangedEvent>().Subscribe(OnYCentralOffsetChanged);

            // Called directly so Visibility is correct before the first event is published.
            OnYCentralOffsetChanged(null);
        }

        private void OnYCentralOffsetChanged(object obj)
        {
            // The result is only Collapsed or Hidden, never Visible.
            Visibility = _modelTracker.Model.IsAutoSizeYAxis 
                ? Visibility.Collapsed 
                : Visibility.Hidden;
        }
    }
}
