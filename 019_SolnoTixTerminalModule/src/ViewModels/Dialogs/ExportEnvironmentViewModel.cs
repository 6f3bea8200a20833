/*
 * Dialog for exporting selected environment folders to a zip file chosen through a save dialog. It
 * adds an error-logs choice to the base folder list. Submitting requires at least one checked
 * folder, then hands the folders and path to the diagnostic commands. An IOException shows its
 * message and leaves the dialog open. Success closes the dialog with a true result and shows an
 * info box.
 */
using System.Collections.Generic;
using System.Linq;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Storage;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Dialogs;
using SolnoTix.Services.Interfaces;
using SolnoTix.TerminalModule.Business.Services.DiagnosticsMode;
using SolnoTix.TerminalModule.Business.Storage.EnvironmentMigration;
using SolnoTix.TerminalModule.Views.Docking;
using SolnoTix.UI.ViewModels;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs
{
	public class ExportEnvironmentViewModel : ImportExportViewModel
	{
		internal const string ErrorLogsKey = "ImportExport_Export_ItemType_ErrorLogs";

		internal const string SuccessExportKey = "ExportEnvironmentView_Success";

		private readonly IDiagnosticCommands _diagnosticCommands;

		protected override bool UseOpenFileDialog
		{
			get
			{
				return false;
			}
		}

		public override GALVENO.UI.Core.ViewType ViewType
		{
			get
			{
				return TerminalDialogViews.ExportEnvironment;
			}
		}

		public ExportEnvironmentViewModel(ISession session, ILocalizationRegistry localizationRegistry, GALVENO.UI.Interfaces.IInteractionService interactionService, IMigrationService migrationService, IEventAggregator eventAggregator, IDiagnosticCommands diagnosticCommands)
			: base(session, localizationRegistry, interactionService, migrationService, eventAggregator)
		{
			_diagnosticCommands = diagnosticCommands;
		}

		protected override IEnumerable<CheckableItemModel<FolderType>> CreateFolderList()
		{
			// The base list comes first, so error logs appear as the last choice.
			return base.CreateFolderList().Concat(new[] { new CheckableItemModel<FolderType>(GetString(ErrorLogsKey), FolderType.ErrorLogs) });
		}

		protected override void OnSubmit()
		{
			var checkedFolderTypes = GetCheckedFolderTypes();
			if (checkedFolderTypes.Length == 0)
			{
				InteractionService.ShowErrorBox(GetString(SelectDataToImportKey));
				return;
			}
			// Only IOException is handled here; other exceptions from the export propagate to the
			// caller.
			try
			{
				_diagnosticCommands.ExportEnvironment(checkedFolderTypes, FilePath);
			}
			catch (System.IO.IOException ex)
			{
				InteractionService.ShowErrorBox(ex.Message);
				return;
			}

			// Set only after ExportEnvironment returns without throwing.
			DialogResult = true;
			InteractionService.ShowInfoBox(SuccessExportKey);
		}
	}
}
