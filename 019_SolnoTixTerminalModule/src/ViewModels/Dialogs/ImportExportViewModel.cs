/*
 * Shared base for the import and export dialogs. It holds the folder checklist, the selected zip
 * path and a command that opens either an open or a save dialog, depending on UseOpenFileDialog.
 * Setting FilePath re-evaluates the submit command, and submitting requires a non-empty path.
 * Derived classes read the checked folders through GetCheckedFolderTypes and extend the checklist
 * by overriding CreateFolderList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Storage;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Dialogs;
using SolnoTix.Services.Interfaces;
using SolnoTix.TerminalModule.Business.Storage.EnvironmentMigration;
using SolnoTix.UI.ViewModels;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs
{
	public abstract class ImportExportViewModel : DialogViewModel
	{
		internal const string AlertsKey = "ImportExport_Import_ItemType_Alerts";

		internal const string UserSettingsKey = "ImportExport_ItemType_UserSettings";

		internal const string CommonSettingsKey = "ImportExport_ItemType_CommonSettings";

		internal const string DesktopWorkspacesKey = "ImportExport_Import_ItemType_DesktopWorkspaces";

		internal const string ChartTemplateKey = "ImportExport_Import_ItemType_ChartTemplates";

		internal const string CustomIndicatorsKey = "ImportExport_ItemType_CustomIndicators";

		internal const string CustomStrategiesKey = "ImportExport_ItemType_CustomStrategies";

		internal const string SelectDataToImportKey = "ImportExport_Import_SelectDataToImport";

		internal const string ZipFileExtension = "zip";

		internal const string ZipFileDescription = "Zip files (*.zip)|*.zip";

		private IEnumerable<CheckableItemModel<FolderType>> _folders;

		private string _filePath;

		protected abstract bool UseOpenFileDialog
		{
			get;
		}

		protected IMigrationService MigrationService
		{
			get;
			private set;
		}

		protected ISession Session
		{
			get;
		}

		protected GALVENO.UI.Interfaces.IInteractionService InteractionService
		{
			get;
		}

		public IEnumerable<CheckableItemModel<FolderType>> Folders
		{
			get
			{
				// Built on first access rather than in the constructor, so a derived override of
				// CreateFolderList runs after the derived constructor. The list is then cached, so
				// check states persist between reads.
				return _folders ?? (_folders = CreateFolderList());
			}
		}

		public string FilePath
		{
			get
			{
				return _filePath;
			}
			set
			{
				// Submit availability depends on FilePath through CanSubmit, so the command must
				// be re-queried whenever the path changes.
				Set(ref _filePath, value, delegate
				{
					SubmitCommand.RaiseCanExecuteChanged();
				});
			}
		}

		public IDelegateCommand SelectFileCommand
		{
			get;
			private set;
		}

		protected ImportExportViewModel(ISession session, ILocalizationRegistry localizationRegistry, GALVENO.UI.Interfaces.IInteractionService interactionService, IMigrationService migrationService, IEventAggregator eventAggregator)
			: base(localizationRegistry, eventAggregator)
		{
			Session = session;
			InteractionService = interactionService;
			MigrationService = migrationService;
			SelectFileCommand = new DelegateCommandEx(OnSelectFileCommand);
			DialogMinWidth = 375.0;
		}

		protected override bool CanSubmit()
		{
			// An empty or null path disables submit, regardless of which folders are checked.
			return base.CanSubmit() && !string.IsNullOrEmpty(FilePath);
		}

		private void OnSelectFileCommand()
		{
			if (UseOpenFileDialog)
			{
				InteractionService.ShowOpenDialog(new Action<string>(OnFileSelected), "zip", "Zip files (*.zip)|*.zip");
			}
			else
			{
				InteractionService.ShowSaveDialog(new Action<string>(OnFileSelected), "zip", "Zip files (*.zip)|*.zip");
			}
		}

		/// <summary>
		/// Returns a snapshot array; an empty array means nothing is checked, which both dialogs
		/// reject on submit.
		/// </summary>
		protected FolderType[] GetCheckedFolderTypes()
		{
			return (from folder in Folders
					where folder.IsChecked
					select folder.Value).ToArray<FolderType>();
		}

		protected virtual IEnumerable<CheckableItemModel<FolderType>> CreateFolderList()
		{
			return new[]
			{
				new CheckableItemModel<FolderType>(GetString(AlertsKey), FolderType.Alerts),
				new CheckableItemModel<FolderType>(GetString(UserSettingsKey), FolderType.UserSettings),
				new CheckableItemModel<FolderType>(GetString(CommonSettingsKey), FolderType.CommonSettings),
				new CheckableItemModel<FolderType>(GetString(DesktopWorkspacesKey), FolderType.DesktopWorkspaces),
				new CheckableItemModel<FolderType>(GetString(ChartTemplateKey), FolderType.ChartTemplates),
				new CheckableItemModel<FolderType>(GetString(CustomIndicatorsKey), FolderType.CustomIndicators),
				new CheckableItemModel<FolderType>(GetString(CustomStrategiesKey), FolderType.CustomStrategies)
			};
		}

		/// <summary>
		/// Callback for both file dialogs. Assigning through the property also refreshes the submit
		/// command.
		/// </summary>
		private void OnFileSelected(string filePath)
		{
			FilePath = filePath;
		}
	}
}
