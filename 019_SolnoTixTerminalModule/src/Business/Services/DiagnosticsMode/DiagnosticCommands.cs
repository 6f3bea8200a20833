using System;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using GALVENO.Services.Interfaces;
using GALVENO.Services.Storage;
using GALVENO.UI.Commands;
using GALVENO.UI.Extensions;
using GALVENO.UI.Interfaces;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Queues;
using SolnoTix.TerminalModule.Business.Queues.Requests;
using SolnoTix.TerminalModule.Business.Storage.EnvironmentMigration;
using LightInject;

namespace SolnoTix.TerminalModule.Business.Services.DiagnosticsMode
{
    /// <summary>
    /// The diagnostics actions of the menu and the diagnostics: a screenshot of the active window,
    /// a backup of the environment and an export of chosen folders.
    /// </summary>
    public class DiagnosticCommands : IDiagnosticCommands
    {
        private const string ScreenshotFileFormat = "Screenshot_{0:yyyyMMdd_HHmmss}.png";

        private readonly IInteractionService _interactionService;
        private readonly IStorageService _storageService;
        private readonly IMigrationService _migrationService;
        private readonly ISession _session;
        private readonly IRequestQueue _queue;
        private readonly IServiceFactory _factory;

        public IDelegateCommand CreateScreenshotCommand { get; }

        public IDelegateCommand CreateEnvironmentBackupCommand { get; }

        public DiagnosticCommands(IInteractionService interactionService, IStorageService storageService, IMigrationService migrationService,
            ISession session, [Inject("SingleThreadRequestQueue")] IRequestQueue queue, IServiceFactory factory)
        {
            _interactionService = interactionService;
            _storageService = storageService;
            _migrationService = migrationService;
            _session = session;
            _queue = queue;
            _factory = factory;

            CreateScreenshotCommand = new DelegateCommandEx(OnCreateScreenshot);
            CreateEnvironmentBackupCommand = new DelegateCommandEx(OnCreateEnvironmentBackup);
        }

        /// <summary>
        /// Writes the chosen folders of the logged-on user into a package at filePath.
        /// </summary>
        public void ExportEnvironment(FolderType[] selectedItems, string filePath)
        {
            _migrationService.ExportPackage(_session.LogOnUserName, filePath, selectedItems);
        }

        /// <summary>
        /// Saves the active window as a picture in the Diagnostic folder; without an active window
        /// nothing is written.
        /// </summary>
        private void OnCreateScreenshot()
        {
            var window = _interactionService.GetActiveWindow();
            if (window == null)
            {
                return;
            }

            var folder = _storageService.PathBuilder.GetFolderPath(FolderType.Diagnostic);
            Directory.CreateDirectory(folder);
            var path = Path.Combine(folder, string.Format(CultureInfo.InvariantCulture, ScreenshotFileFormat, DateTime.Now));
            using (var image = window.ToImage())
            {
                image.Save(path, ImageFormat.Png);
            }
        }

        /// <summary>
        /// Queues a backup of the environment; the request itself names the file and drops the
        /// oldest backups.
        /// </summary>
        private void OnCreateEnvironmentBackup()
        {
            _queue.Enqueue(_factory.GetInstance<BackupEnvironmetRequest>());
        }
    }
}
