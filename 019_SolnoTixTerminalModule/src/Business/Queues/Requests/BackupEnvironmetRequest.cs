/*
 * A queued request that exports the logged-on user's data, theme metadata, logs and crash folders
 * into a timestamped .zip path in the backups folder, using the migration service. Before it picks
 * the path, it prunes older backups to stay within the configured maximum, or it creates the
 * backups folder if that folder is missing.
 */
using System.Linq;
namespace SolnoTix.TerminalModule.Business.Queues.Requests
{
    using System;

    using IxneDor.Logging;
    using GALVENO.Services.Storage;

    using SolnoTix.Services;
    using SolnoTix.Services.Interfaces;
    using SolnoTix.TerminalModule.Business.Storage.EnvironmentMigration;
    using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;

    using IO = System.IO;

    using GALVENO.Services.Interfaces;


    internal class BackupEnvironmetRequest : RequestBase
    {
        private const string Prefix = "backup_";

        private const string Extenssion = ".zip";

        #region fields

        private readonly ISession _session;

        private readonly IMigrationService _migrationService;

        private readonly IPathBuilder _pathBuilder;
        private readonly IStorageService _storageService;

        private readonly IPropertyRegistry _propertyRegistry;

        #endregion

        #region c'tor

        public BackupEnvironmetRequest(ISession session, ILogger loggerFacade, IMigrationService migrationService, IPathBuilder pathBuilder, IPropertyRegistry propertyRegistry, IStorageService storageService)
            : base(loggerFacade)

        {
            _session = session;
            _migrationService = migrationService;
            _pathBuilder = pathBuilder;
            _propertyRegistry = propertyRegistry;
            _storageService = storageService;
        }

        #endregion

        #region RequestBase implementation

        protected override void Execute()
        {
            // GetFileName is evaluated as an argument, so pruning and folder creation finish
            // before the export begins.
            _migrationService.ExportPackage(_session.LogOnUserName, GetFileName(),
                FolderType.Data,
                FolderType.ThemesMetadata,
                FolderType.Logs,
                FolderType.Crash);
        }

        #endregion

        private string GetFileName()
        {
            var backupDirectory = _pathBuilder.GetFolderPath(FolderType.Backups);
            if (IO.Directory.Exists(backupDirectory))
            {
                var currentBackupFiles = IO.Directory.GetFiles(backupDirectory, $"{Prefix}*.zip");
                var maxBackupsCount = _propertyRegistry.Properties.GlobalSettings.MaxEnvironmentBackupsCount;
                // Pruning runs only when the count has already reached the limit, so room is made
                // for the file about to be written.
                if (currentBackupFiles.Length >= maxBackupsCount)
                {
                    // The yyyyMMddHHmm stamp makes name order match time order, so a descending
                    // sort puts the newest first and the newest max-1 are kept. For example, with
                    // a maximum of 5 and 7 files, 3 are deleted, 4 stay, and the new backup brings
                    // the total to 5. With a maximum of 0, Skip(-1) skips nothing and every backup
                    // is deleted.
                    foreach (var fileName in currentBackupFiles.OrderByDescending(e => e).Skip(maxBackupsCount - 1))
                    {
                        _storageService.DeleteFile(fileName, FolderType.Backups);
                    }
                }
            }
            else
            {
                IO.Directory.CreateDirectory(backupDirectory);
            }

            // The name uses local time to the minute, for example backup_ followed by the 12 stamp
            // digits and .zip.
            return IO.Path.Combine(backupDirectory, $"{Prefix}{DateTime.Now:yyyyMMddHHmm}{Extenssion}");
        }
    }
}
