/*
 * Toolbar view model exposing the syntax editor control of the active algorithm editor and a
 * command that opens the data inspection panel through the docking service. When the active view
 * changes it raises a change notification for Editor, which is null unless the active model is an
 * AlgoEditorViewModel.
 */
using ActiproSoftware.Windows.Controls.SyntaxEditor;
using GALVENO.UI.Core;
using GALVENO.UI.Interfaces;
using CydaFen.DeveloperModule.Business.Docking;
using SolnoTix.Controls.Commands;
using Microsoft.Practices.Prism.Events;

namespace CydaFen.DeveloperModule.ViewModels
{
    public class ToolbarViewModel : ShellViewModel
    {
        #region PROPERTIES

        public SyntaxEditor Editor
        {
            get
            {
                var activeView = ActiveModel as AlgoEditorViewModel;
                return activeView?.Editor.Control;
            }
        }
        public IDelegateCommand OpenDataInspectionCommand { get; private set; }

        protected IStudioDockingService DockingService { get; private set; }

        #endregion

        #region CONSTRUCTORS

        public ToolbarViewModel(IEventAggregator eventAggregator,
            IStudioDockingService dockingService) 
            : base(eventAggregator)
        {
            DockingService = dockingService;
            // Each run of the command opens the DataInspection view.
            OpenDataInspectionCommand = new DelegateCommandEx(() => ShowPanel(CommonViews.DataInspection));
        }

        #endregion

        #region PROTECTED METHODS

        protected void ShowPanel(ViewType type)
        {
            DockingService.OpenView(type);
        }

        protected override void OnActiveViewChanged(object obj)
        {
            base.OnActiveViewChanged(obj);
            // Editor has no backing field, so this notification is how bindings learn it now
            // refers to a different control.
            OnPropertyChanged(() => Editor);
        }

        #endregion
    }
}
