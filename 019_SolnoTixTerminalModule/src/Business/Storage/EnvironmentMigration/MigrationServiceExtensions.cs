/*
 * Creates rotating backup packages named backup_ plus a minute timestamp, pruning older ones
 * first. Also runs a scheduled import with services built by hand instead of injected ones.
 */
using GALVENO.Services.Interfaces;
using GALVENO.Services.Storage;
using System.IO;
using System.Linq;
using IxneDor.Collections;
using IxneDor.IO;
using IxneDor.Logging;
using GALVENO.Services.Logging;

namespace SolnoTix.TerminalModule.Business.Storage.EnvironmentMigration
{
    public static class MigrationServiceExtensions
    {
        private const string Prefix = "backup_";
        private const string Extension = ".zip";

        /// <summary>
        /// Prunes first, then exports the predefined user data, project, user data and fix message
        /// log folders to the new file.
        /// </summary>
        public static void CreateEnvironmentPackage(this IMigrationService migrationService, IStorageService storageService, string userName, int numPackages)
        {
            string newPath = GetNewPackageFileName(storageService, numPackages);

            migrationService.ExportPackage(userName, newPath,
                FolderType.PredefinedUserData,
                FolderType.Project,
                FolderType.UserData,
                FolderType.FixMessageLog);
        }

        /// <summary>
        /// Builds each dependency by hand; the algorithm repository is null, which
        /// ImportScheduledPackage never reaches, and the NullLogger discards its warnings and
        /// errors. Portable mode is on only when the Portable app setting is exactly "True".
        /// </summary>
        public static void ImportScheduledPackageIfNeeded(string brand)
        {
            GALVENO.Services.Storage.PathProvider pathProvider = new GALVENO.Services.Storage.PathProvider()
            {
                IsPortable = System.Configuration.ConfigurationManager.AppSettings.Get("Portable") == "True",
                Brand = brand
            };
            FileSystem fileSystem = new FileSystem();
            PredefinedUserPathBuilder predefinedUserPathBuilder = new PredefinedUserPathBuilder(fileSystem, pathProvider);
            PathBuilder globalPathBuilder = new PathBuilder(fileSystem, pathProvider);
            PackageFactory packageFactory = new PackageFactory(fileSystem);
            NullLogger logger = new NullLogger();
            System.Windows.Application current = System.Windows.Application.Current;
            MigrationService migrationService = new MigrationService(null, logger, fileSystem, packageFactory, (GALVENO.UI.Interfaces.IApplication)current, predefinedUserPathBuilder, pathProvider, globalPathBuilder);
            migrationService.ImportScheduledPackage();
        }

        private static string GetNewPackageFileName(IStorageService storageService, int maxCount)
        {
            // The ordering below is by name, and the yyyyMMddHHmm timestamp in the name makes this
            // oldest to newest. Names written before the hour was added (yyyyMMddmm) sort as hour 00
            // of their day, so they come before the backups made since.
            var backupNames = storageService.ListFiles(FolderType.ServerRootBackup, Prefix + "*" + Extension, true);
            // Deletes enough backups to leave maxCount - 1, so that the new file makes maxCount;
            // e.g. maxCount 5 with 7 backups sorts newest first, skips 4 and deletes 3. A maxCount
            // of zero or less deletes every backup.
            if (backupNames.Length >= maxCount)
            {
                // A legacy name is 21 characters long (7 for the prefix, 10 digits, 4 for the
                // extension); "00" is inserted after the 8 date digits so it has the current
                // length when sorted.
                backupNames.OrderByDescending(e => e.Length == Prefix.Length + 10 + Extension.Length ? e.Insert(Prefix.Length + 8, "00") : e)
                    .Skip(maxCount - 1)
                    .ForEach(name => storageService.DeleteFile(name, FolderType.ServerRootBackup));
            }
            // The name uses the local clock to the minute, so two backups made in the same minute
            // get the same path.
            return Path.Combine(storageService.PathBuilder.GetFolderPath(FolderType.ServerRootBackup), Prefix + System.DateTime.Now.ToString("yyyyMMddHHmm") + Extension);
        }
    }
}
