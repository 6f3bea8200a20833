/*
 * Extends the base workspace service with timestamped backups kept in the WorkspaceBackups folder
 * and named workspace_ticks. Every SaveCurrent writes the workspace file and a backup, and the
 * oldest backup is deleted once MaxVersionCount is reached. Delete and Rename apply to the backups
 * as well. On a background thread, it saves in response to BackupWorkspaceEvent and activates a
 * backup, system or saved workspace in response to RestoreWorkspaceShortcutEvent. A saved
 * workspace flagged as system falls back to the built-in text when its stored file is blank.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Helpers;
using IxneDor.Interfaces;
using IxneDor.Logging;
using GALVENO.Services.Interfaces;
using GALVENO.Services.Storage;
using GALVENO.UI.Interfaces;
using GALVENO.UI.Workspaces;
using SolnoTix.Services.Interfaces;
using SolnoTix.TerminalModule.Business.Events;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using Prism.Events;

namespace SolnoTix.TerminalModule.Business.Workspaces
{
    public class TerminalWorkspaceService : WorkspaceService, ITerminalWorkspaceService
    {
        internal const string SwitchToSystemWorkspaceConfirmationKey = "ManageWorkspaces_SwitchToSystem_Confirmation";
        internal const string SwitchToWorkspaceBackupConfirmationKey = "ManageWorkspaces_SwitchToBackup_Confirmation";
        private readonly IPropertyRegistry _propertyRegistry;
        private static readonly char[] BackupFileNameSeparator = { '_' };
        private readonly IFileSystem _fileSystem;
        private readonly ISession _session;
        private readonly IBrandedApplication _application;
        private IFileManager File { get { return _fileSystem.File; } }

        /// <summary>
        /// Names come in this order: the server default (null when there are no server settings),
        /// the application's configured default, then the base names. Null entries can be yielded.
        /// </summary>
        public override IEnumerable<string> DefaultSystemWorkspaceNames
        {
            get
            {
                yield return _session.ServerSettings?.ATProDefaultWorkspace;
                yield return _application.Configuration.DefaultWorkspace;

                foreach (var item in base.DefaultSystemWorkspaceNames)
                {
                    yield return item;
                }
            }
        }

        public TerminalWorkspaceService(IEventAggregator eventAggregator, IStorageService storageService, ILogger logger,
            IPropertyRegistry propertyRegistry, ISystemWorkspacesStorage systemWorkspaces, IFileSystem fileSystem,
            ISession session, IBrandedApplication application, ITypeNamesXMLNormalize typeNamesXmlNormalize)
            : base(eventAggregator, storageService, logger, systemWorkspaces, typeNamesXmlNormalize)
        {
            _propertyRegistry = propertyRegistry;
            _fileSystem = fileSystem;
            _session = session;
            _application = application;

            // Both handlers run on a background thread, off the publisher's thread.
            eventAggregator.GetEvent<BackupWorkspaceEvent>().Subscribe(OnBackupWorkspaceEvent, ThreadOption.BackgroundThread);
            eventAggregator.GetEvent<RestoreWorkspaceShortcutEvent>().Subscribe(OnRestoreWorkspaceShortcutEvent,
                ThreadOption.BackgroundThread);
        }

        public override void Delete(string name)
        {
            // Backups are removed before the base delete removes the workspace itself.
            var backups = GetBackups(name);
            foreach (var backup in backups)
            {
                StorageService.DeleteFile(backup, FolderType.WorkspaceBackups);
            }
            base.Delete(name);
        }

        public string GetText(WorkspaceShortcutBase workspace)
        {
            // Shortcut kinds are tried in order (backup, system, saved), and the first match
            // returns. Any other kind returns null.
            var backupShortcut = workspace as BackupWorkspaceShortcut;
            if (backupShortcut != null)
            {
                return StorageService.LoadText(backupShortcut.Key, FolderType.WorkspaceBackups);
            }
            var sytemShortcut = workspace as SystemWorkspaceShortcut;
            if (sytemShortcut != null)
            {
                return SystemWorkspaces.GetWorkspaceText(sytemShortcut.Name);
            }
            var savedShortcut = workspace as WorkspaceShortcut;
            if (savedShortcut != null)
            {
                var text = StorageService.LoadText(savedShortcut.Name, FolderType.Workspaces);
                // The stored text is used if it is non-blank or the shortcut is not a system
                // workspace. A system workspace with a blank or missing file gets the built-in
                // text.
                return !string.IsNullOrWhiteSpace(text) || !savedShortcut.IsSystem
                    ? text
                    : SystemWorkspaces.GetWorkspaceText(savedShortcut.Name);
            }
            return null;
        }

        public void Clone(WorkspaceShortcutBase workspace, string newName)
        {
            var text = GetText(workspace);
            // A blank source saves nothing and sends no list notification.
            if (string.IsNullOrWhiteSpace(text))
            {
                return;
            }
            StorageService.SaveText(newName, FolderType.Workspaces, text);
            NotifyWorkspaceListChanged();
        }

        public string[] GetBackupNames()
        {
            return StorageService.ListFiles(FolderType.WorkspaceBackups, "*", true);
        }

        public override void Rename(string oldWorkspace, string newWorkspace)
        {
            var folder = StorageService.PathBuilder.GetFolderPath(FolderType.WorkspaceBackups);
            var backups = GetBackups(oldWorkspace);
            foreach (var backup in backups)
            {
                try
                {
                    // Only the segment after the last underscore, the ticks, is kept. For example,
                    // renaming Main to Trading moves Main_123 to Trading_123. A failure is logged
                    // for that file only, so the remaining backups and the rename still proceed.
                    var splited = backup.Split(BackupFileNameSeparator);
                    File.Move(System.IO.Path.Combine(folder, backup),
                        System.IO.Path.Combine(folder, newWorkspace + "_" + splited[splited.Length - 1]));
                }
                catch (Exception ex)
                {
                    Logger.Warning(ex);
                }
            }

            base.Rename(oldWorkspace, newWorkspace);
        }

        public override void SaveCurrent()
        {
            // The same XML is written to the workspace file and then to a new backup.
            var workspace = GetActive();
            var text = XmlSerialaizerHelper.ToXml(workspace);
            StorageService.SaveText(CurrentWorkspaceName, FolderType.Workspaces, text);
            var backupName = GetNewBackupName();
            if (!string.IsNullOrEmpty(backupName))
            {
                StorageService.SaveText(backupName, FolderType.WorkspaceBackups, text);
            }

            NotifyWorkspaceListChanged();
        }

        private void OnRestoreWorkspaceShortcutEvent(WorkspaceShortcutBase shortcut)
        {
            var systemShortcut = shortcut as SystemWorkspaceShortcut;
            var backupShortcut = shortcut as BackupWorkspaceShortcut;
            var savedShortcut = shortcut as WorkspaceShortcut;

            var shouldSaveCurrent = _propertyRegistry.Properties.GlobalSettings.Workspaces.SaveOnSwitchWorkspace;
            // The current workspace is saved first only when the setting is on and the target is
            // not a backup.
            if (shouldSaveCurrent && backupShortcut == null)
            {
                SaveCurrent();
            }
            if (backupShortcut != null)
            {
                // The backup is loaded from the backup folder and activated under its original
                // workspace name.
                var settings = Load(backupShortcut.Key, FolderType.WorkspaceBackups);
                Activate(settings, backupShortcut.WorkspaceName);
            }
            if (systemShortcut != null)
            {
                ActivateSystem(systemShortcut.Name);
            }
            if (savedShortcut != null)
            {
                // If no saved file loads and the shortcut is a system workspace, the built-in
                // version is activated instead.
                var loaded = ActivateSaved(savedShortcut.Name);
                if (!loaded && savedShortcut.IsSystem)
                {
                    ActivateSystem(savedShortcut.Name);
                }
            }
        }

        private void OnBackupWorkspaceEvent(object obj)
        {
            // Runs on a background thread from autosave, so failures are logged as warnings and
            // not thrown.
            try
            {
                SaveCurrent();
            }
            catch (Exception ex)
            {
                Logger.Warning(ex);
            }
        }

        private string GetNewBackupName()
        {
            if (string.IsNullOrEmpty(CurrentWorkspaceName))
            {
                return null;
            }
            var backups = GetBackups(CurrentWorkspaceName);
            var maxVersionCount = _propertyRegistry.Properties.GlobalSettings.Workspaces.MaxVersionCount;
            // At most one backup is deleted per call: the lowest name in string order. With a
            // maximum of 3 and backups A_100, A_200 and A_300, A_100 is removed. This check runs
            // before the check below, so a maximum of 0 still deletes one backup per save while
            // backups exist.
            if (backups.IsNotEmpty() && backups.Length >= maxVersionCount)
            {
                StorageService.DeleteFile(backups.OrderBy(e => e).First(), FolderType.WorkspaceBackups);
            }
            // A maximum of zero or less turns off new backups.
            if (maxVersionCount <= 0)
            {
                return null;
            }
            // The suffix is DateTime.Now.Ticks, in local time.
            return CurrentWorkspaceName + "_" + DateTime.Now.Ticks;
        }

        private string[] GetBackups(string workspace)
        {
            var prefix = workspace + "_";
            // A name matches only if it has the prefix and no later underscore. So Main_123
            // belongs to Main, but Main_Copy_123 does not.
            return GetBackupNames().Where(e => e.StartsWith(prefix) && e.IndexOf('_', prefix.Length) < 0).ToArray();
        }

        string[] ITerminalWorkspaceService.GetSystemNames()
        {
            return GetSystemNames();
        }

        WorkspaceShortcutBase[] ITerminalWorkspaceService.GetWorkspaces()
        {
            return GetWorkspaces();
        }
    }
}
