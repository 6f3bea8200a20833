using ActiproSoftware.Windows.Controls.SyntaxEditor;
using GALVENO.UI.Commands;
using GALVENO.UI.Core;
using GALVENO.UI.Interfaces;
using CydaFen.DeveloperModule.Business.Docking;
using CydaFen.DeveloperModule.Core;
using SolnoTix.Services.Interfaces;
using Prism.Events;

namespace CydaFen.DeveloperModule.ViewModels
{
    /// <summary>
    /// Base class for the menu/toolbar stuff.
    /// </summary>
    public class ToolBarViewModel : ShellViewModel
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="eventAggregator">event aggregator instance</param>
        /// <param name="dockingService">the docking manager manage the panels</param>
        public ToolBarViewModel(IEventAggregator eventAggregator, IStudioDockingService dockingService, IBrandedApplication application) : base(eventAggregator, application)
        {
            DockingService = dockingService;
			// The data inspection command opens the CommonViews.DataInspection panel through the
			// docking service.
			OpenDataInspectionCommand = new DelegateCommandEx(() => ShowPanel(CommonViews.DataInspection));
		}

        /// <summary>
        /// Command to inspect the data
        /// </summary>
        public IDelegateCommand OpenDataInspectionCommand { get; private set; }

        /// <summary>
        /// Docking manager manage the panels.
        /// </summary>
        protected IStudioDockingService DockingService { get; }

        /// <summary>
        /// Syntax Editor
        /// </summary>
        public SyntaxEditor Editor => (ActiveModel as AlgoEditorViewModel)?.Editor.Control;

		/// <summary>
		/// Shows a SolnoTix standard panel
		/// </summary>
		protected void ShowPanel(ViewType type)
        {
            DockingService.OpenView(type);
		}

		/// <inheritdoc />
		protected override void OnActiveViewChanged(object value)
		{
			// The base call updates ActiveModel first. Editor is derived from ActiveModel, so it
			// must be raised afterwards.
			base.OnActiveViewChanged(value);
			OnPropertyChanged(nameof(Editor));
		}
	}
}
