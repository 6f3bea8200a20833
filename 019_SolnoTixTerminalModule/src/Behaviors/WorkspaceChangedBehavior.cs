/*
 * Listens for workspace restores and, when one happens, closes an open chart-close confirmation
 * dialog if there is one.
 */
namespace SolnoTix.TerminalModule.Behaviors
{
	using System.Linq;
	using SolnoTix.TerminalModule.ViewModels;
	using IxneDor.Business.Storage;
	using GALVENO.Services;
	using GALVENO.UI.Events;
	using GALVENO.UI.Interfaces;
	using Prism.Events;

	public class WorkspaceChangedBehavior : IBehavior
	{
		private readonly IInteractionService _interactionService;

		public WorkspaceChangedBehavior(IEventAggregator eventAggregator, IInteractionService interactionService)
		{
			_interactionService = interactionService;

			eventAggregator.GetEvent<RestoreWorkspaceEvent>().Subscribe(OnRestoreWorkspaceEvent);
		}

		private void OnRestoreWorkspaceEvent(Workspace obj)
		{
			// Only the first open dialog that implements ICloseChartConfirmationViewModel is
			// closed, and nothing happens when none is open. The restored workspace itself is not
			// used.
			var dialog = _interactionService.OpenedDialogViewModels.OfType<ICloseChartConfirmationViewModel>()
				.FirstOrDefault();
			dialog?.CloseCommand.Execute();
		}
	}
}
