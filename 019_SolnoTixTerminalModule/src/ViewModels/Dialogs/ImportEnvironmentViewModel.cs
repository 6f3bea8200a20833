/*
 * Dialog for importing a previously exported zip package chosen through an open dialog. The user
 * picks folders and a conflict resolution, which defaults to leaving existing items. Submitting
 * validates that a folder is checked and that the migration service supports the package. It then
 * schedules the import for the logged-on user rather than performing it here, and shows a success
 * message formatted with the application title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Storage;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Dialogs;
using SolnoTix.Services;
using SolnoTix.Services.Interfaces;
using SolnoTix.TerminalModule.Business.Storage.EnvironmentMigration;
using SolnoTix.TerminalModule.Views.Docking;
using SolnoTix.UI.ViewModels;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs
{
	public class ImportEnvironmentViewModel : ImportExportViewModel
	{
		/// <summary>
		/// Adds a tooltip text to the checkable item so each resolution choice can explain itself.
		/// </summary>
		public class CheckableToolTipItemModel<T> : CheckableItemModel<T>
		{
			public string ToolTip
			{
				get;
				set;
			}

			public CheckableToolTipItemModel(string name, T value)
				: base(name, value)
			{
			}
		}

		internal const string LeaveExistingKey = "ImportExport_Import_ResolutionType_DoNoting";

		internal const string ReplaceKey = "ImportExport_Import_ResolutionType_Replace";

		internal const string LeaveExistingTooltipKey = "ImportExport_Import_ResolutionType_DoNoting_ToolTip";

		internal const string UnsupportedFormatKey = "ImportExport_Import_UnsupportedFormat";

		internal const string SuccessImportKey = "ImportEnvironmentView_Success";

		public IEnumerable<CheckableToolTipItemModel<ConflictResolutionType>> ResolutionTypes
		{
			get;
		}

		/// <summary>
		/// Returns the first checked choice. If none is checked it yields the enum's default value.
		/// </summary>
		protected ConflictResolutionType SelectedResolutionType
		{
			get
			{
				return (from type in ResolutionTypes
						where type.IsChecked
						select type.Value).FirstOrDefault();
			}
		}

		protected override bool UseOpenFileDialog
		{
			get
			{
				return true;
			}
		}

		public override GALVENO.UI.Core.ViewType ViewType
		{
			get
			{
				return TerminalDialogViews.ImportEnvironment;
			}
		}

		public ImportEnvironmentViewModel(ILocalizationRegistry localizationRegistry, GALVENO.UI.Interfaces.IInteractionService interactionService, IMigrationService migrationService, ISession session, IEventAggregator eventAggregator)
			: base(session, localizationRegistry, interactionService, migrationService, eventAggregator)
		{
			ResolutionTypes = CreateResolutionTypeList();
		}

		protected override void OnSubmit()
		{
			var checkedFolderTypes = GetCheckedFolderTypes();
			if (checkedFolderTypes.Length == 0)
			{
				InteractionService.ShowErrorBox(GetString(SelectDataToImportKey));
				return;
			}
			// The package is checked before scheduling so an unsupported file is rejected while
			// the dialog is still open.
			if (!MigrationService.IsPackageSupported(FilePath))
			{
				InteractionService.ShowErrorBox(GetString(UnsupportedFormatKey));
				return;
			}
			// Only schedules the package, so the data is not changed when this dialog closes.
			MigrationService.SchedulePackageForImport(Session.LogOnUserName, FilePath, SelectedResolutionType, checkedFolderTypes);
			DialogResult = true;
			InteractionService.ShowInfoBox(SuccessImportKey, new object[]
			{
				Config.Default.Title
			});
		}

		/// <summary>
		/// Leave-existing is listed first and starts checked, so an unchanged dialog never
		/// overwrites existing data.
		/// </summary>
		private IEnumerable<CheckableToolTipItemModel<ConflictResolutionType>> CreateResolutionTypeList()
		{
			return new[]
			{
				CreateToolTip(LeaveExistingKey, ConflictResolutionType.LeaveExisting, true, LeaveExistingTooltipKey),
				CreateToolTip(ReplaceKey, ConflictResolutionType.Replace)
			};
		}

		private CheckableToolTipItemModel<ConflictResolutionType> CreateToolTip(string nameKey, ConflictResolutionType type, bool isChecked = false, string toolTipKey = null)
		{
			return new CheckableToolTipItemModel<ConflictResolutionType>(GetString(nameKey), type)
			{
				IsChecked = isChecked,
				ToolTip = (toolTipKey != null) ? GetString(toolTipKey) : string.Empty
			};
		}
	}
}
