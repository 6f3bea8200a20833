/*
 * Tracks which code editor pane is active by subscribing to ActiveViewChangedEvent in the
 * constructor. Each event is unwrapped from a RadPane through its content Control to the
 * DataContext. When that is an AlgoEditorViewModel, it becomes ActiveModel. Any other pane leaves
 * the last editor in place. Subclasses override OnActiveModelChanged, which is passed to Set as
 * the callback for ActiveModel changes.
 */
using GALVENO.UI.Events;
using GALVENO.UI.ViewModels.Panels;
using Prism.Events;
using System.Windows.Controls;
using IxneDor.Interfaces.Localization;
using Telerik.Windows.Controls;

namespace CydaFen.DeveloperModule.ViewModels
{
    public class ActiveCodePackageViewModel : DockableViewModel
	{
        private const double DefaultWidth = 700;
        private const double DefaultHeight = 500;

        private AlgoEditorViewModel _activeModel;
	    
        public AlgoEditorViewModel ActiveModel
        {
            get { return _activeModel; }
	        private set { Set(ref _activeModel, value, OnActiveModelChanged); }
        }

	    public override double Width => DefaultWidth;

	    public override double Height => DefaultHeight;

	    public ActiveCodePackageViewModel(IEventAggregator eventAggregator, ILocalizationRegistry localizationRegistry) : base(localizationRegistry, eventAggregator)
	    {
	        eventAggregator.GetEvent<ActiveViewChangedEvent>().Subscribe(OnActiveViewChanged);
	    }

	    private void OnActiveViewChanged(object view)
	    {
            // Each "as" step yields null on a type mismatch, so non-pane views, non-Control
            // content or other DataContext types all end as null instead of throwing.
            var model = (((view as RadPane)?.Content as Control)?.DataContext as AlgoEditorViewModel);

	        // Skipping null keeps ActiveModel pointing at the last editor while a non-editor pane
	        // is focused.
	        if (model != null)
	        {
	            ActiveModel = model;
            }
	    }

        protected virtual void OnActiveModelChanged() {}
	}
}
