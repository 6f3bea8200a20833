/*
 * Packs chosen folders into a versioned package and later restores them into the broker folder.
 * Export writes a Version.txt part holding the app's major.minor version. It then appends every
 * file of each selected folder under a part path whose first segment is a folder type name. Import
 * has two steps: SchedulePackageForImport copies the package and an XML ImportSettings into the
 * scheduled folder, and ImportScheduledPackage later checks the version, writes each allowed part
 * under the broker path and deletes that folder. Export and import both set UserName on the shared
 * predefined user path builder, which then decides the user folder used for reading and writing.
 */
using GALVENO.UI.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;
using IxneDor.Annotation;
using IxneDor.Core;
using IxneDor.Helpers;
using IxneDor.Interfaces;
using IxneDor.Logging;
using IxneDor.Monads;
using GALVENO.Services.Storage;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Services;
using SolnoTix.Charts.Services.CodeRepository;
using SolnoTix.Services.Storage.PathBuilder;
using SolnoTix.TerminalModule.Business.Storage.Settings;
using LightInject;

namespace SolnoTix.TerminalModule.Business.Storage.EnvironmentMigration
{
    public class MigrationService : IMigrationService
    {
        internal const string VersionFileName = "Version.txt";
        /// <summary>
        /// Part paths read back start with '/', as HandlePart's Substring(1) assumes, so the
        /// version part is looked up and filtered out in this form rather than by its bare file
        /// name.
        /// </summary>
        internal const string VersionFilePath = "/" + VersionFileName;
        internal const string ImportedDataFileName = "ImportedData.xml";
        internal const string PackageFileName = "Package.zip";
        /// <summary>
        /// Files whose name equals this enum name are dropped from exports and skipped on import,
        /// so a file with this exact name is neither packed nor restored.
        /// </summary>
        private static readonly string LoginSettingsFileName = SettingsDataType.LoginSettings.ToString();

        /// <summary>
        /// The folders the export and import dialogs offer; each is packaged from the user's own
        /// folder, under its folder type.
        /// </summary>
        private static readonly FolderType[] DialogItems =
        {
            FolderType.Alerts, FolderType.UserSettings, FolderType.CommonSettings, FolderType.DesktopWorkspaces,
            FolderType.ChartTemplates, FolderType.CustomIndicators, FolderType.CustomStrategies, FolderType.ErrorLogs
        };

        /// <summary>
        /// The folders an environment backup adds; each is packaged from the global folder, under
        /// its folder type.
        /// </summary>
        private static readonly FolderType[] BackupItems =
        {
            FolderType.Data, FolderType.ThemesMetadata, FolderType.Logs, FolderType.Crash
        };

        private readonly IApplication _application;
        private readonly IAlgorithmRepository _algorithmRepository;
        private readonly ILogger _logger;
        private readonly IPackageFactory _packageFactory;
        private readonly IFileManager _file;
        private readonly IDirectoryManager _directory;
        private readonly IPathManager _path;
        /// <summary>
        /// Computed on first use from the running application's version, so constructing the
        /// service does not read it.
        /// </summary>
        private readonly Lazy<string> _appVersion;
        private readonly IPredefinedUserPathBuilder _predefinedUserPathBuilder;
        private readonly IPathProvider _pathProvider;
        private readonly IPathBuilder _globalPathBuilder;

        private string AppVersion
        {
            get { return _appVersion.Value; }
        }

        /// <summary>
        /// The file system is split once into its file, directory and path managers, and the file
        /// operations below go through them, except IsInsideFolder, which uses System.IO.Path
        /// directly.
        /// </summary>
        public MigrationService(
            IAlgorithmRepository algorithmRepository,
            ILogger logger,
            IFileSystem fileSystem,
            IPackageFactory packageFactory,
            IApplication application,
            IPredefinedUserPathBuilder predefinedUserPathBuilder,
            IPathProvider pathProvider, [Inject("GlobalPathBuilder")]IPathBuilder globalPathBuilder)
        {
            _algorithmRepository = algorithmRepository;
            _logger = logger;
            _packageFactory = packageFactory;
            _application = application;
            _predefinedUserPathBuilder = predefinedUserPathBuilder;
            _pathProvider = pathProvider;
            _globalPathBuilder = globalPathBuilder;
            _file = fileSystem.File;
            _directory = fileSystem.Directory;
            _path = fileSystem.Path;
            _appVersion = new Lazy<string>(GetAppVersion);
        }

        public bool IsPackageSupported(string packagePath)
        {
            try
            {
                using (IPackage package = _packageFactory.OpenRead(packagePath))
                {
                    // A package is accepted only when its version part equals this major.minor
                    // string exactly, e.g. app 5.3.x accepts only packages stamped "5.3"; any
                    // failure to open or read the package is traced and counts as unsupported
                    // rather than being thrown.
                    return AppVersion == package.GetPartValue(VersionFilePath);
                }
            }
            catch (Exception e)
            {
                _logger.Trace("Error while opening package: " + packagePath);
                _logger.Trace(e.ToString());
                return false;
            }
        }

        public void ExportPackage(string userName, string packagePath, params FolderType[] items)
        {
            using (var package = _packageFactory.Create(packagePath))
            {
                // Set before any user folder is resolved, because the builder's subfolder paths
                // include this name; it stays set after the export returns.
                _predefinedUserPathBuilder.UserName = userName;

                package.AppendText(VersionFileName, AppVersion);
                // An item that matches no branch adds nothing, so an empty array yields a package
                // holding only the version part.
                if (items.Contains(FolderType.PredefinedUserData))
                {
                    this.AddUserFilesToPackage(package, FolderType.PredefinedUserData);
                }

                if (items.Contains(FolderType.Project))
                {
                    this.AddUserFilesToPackage(package, FolderType.Project);
                }

                if (items.Contains(FolderType.UserData))
                {
                    this.AddUserFilesToPackage(package, FolderType.UserData);
                }

                if (items.Contains(FolderType.BrokerData))
                {
                    // Only the UserData subfolder of the global broker data folder is packed, and
                    // it is stored under the BrokerData type.
                    this.AddGlobalFilesToPackage(package, FolderType.BrokerData, FolderType.UserData);
                }

                if (items.Contains(FolderType.FixMessageLog))
                {
                    this.AddUserFilesToPackage(package, FolderType.FixMessageLog);
                }

                if (items.Contains(FolderType.BrokerResources))
                {
                    // Strategy and indicator code is taken from both the template and the custom
                    // code folders of the algorithm repository.
                    this.AddCommonFilesToPackage(package, PackageType.Strategy, FolderType.Template, FolderType.Custom);
                }

                if (items.Contains(FolderType.BrokerIndicators))
                {
                    this.AddCommonFilesToPackage(package, PackageType.Indicator, FolderType.Template, FolderType.Custom);
                }

                if (items.Contains(FolderType.SignalProviders))
                {
                    this.AddGlobalFilesToPackage(package, FolderType.SignalProviders);
                }

                // Intersect yields each matching type once, so duplicates in items do not pack a
                // folder twice; dialog folders come from the user's tree, backup folders from the
                // global one.
                foreach (var folderType in items.Intersect(DialogItems))
                {
                    this.AddUserFilesToPackage(package, folderType);
                }

                foreach (var folderType in items.Intersect(BackupItems))
                {
                    this.AddGlobalFilesToPackage(package, folderType);
                }
            }
        }

        /// <summary>
        /// Resolves the folder inside the current user's tree, so UserName must already be set.
        /// </summary>
        private void AddUserFilesToPackage(IPackage package, FolderType folderType)
        {
            this.AddFilesToPackage(package, _predefinedUserPathBuilder.GetFolderPath(folderType), folderType);
        }

        /// <summary>
        /// Runs only when the scheduled folder, ImportedData.xml and Package.zip all exist and the
        /// package version matches; otherwise it returns and leaves the folder as it is.
        /// </summary>
        public void ImportScheduledPackage()
        {
            try
            {
                string scheduledPackageFolderPath = _pathProvider.ScheduledPackageFolderPath;
                if (!this._directory.Exists(scheduledPackageFolderPath))
                {
                    return;
                }
                string settingsFilePath = _path.Combine(scheduledPackageFolderPath, ImportedDataFileName);
                if (!this._file.Exists(settingsFilePath))
                {
                    return;
                }
                string packagePath = _path.Combine(scheduledPackageFolderPath, PackageFileName);
                if (!this._file.Exists(packagePath))
                {
                    return;
                }
                if (!this.IsPackageSupported(packagePath))
                {
                    return;
                }
                // A settings file that deserializes to null is deleted, so later calls stop at the
                // settings-file check instead of trying it again.
                ImportSettings importSettings = this.Read<ImportSettings>(settingsFilePath);
                if (importSettings == null)
                {
                    if (this._file.Exists(settingsFilePath))
                    {
                        this._file.Delete(settingsFilePath);
                    }
                    return;
                }
                // HandlePart uses ReplaceUser to rewrite user folder segments in package paths to
                // this user.
                this._predefinedUserPathBuilder.UserName = importSettings.UserName;
                string broker = this._pathProvider.BrokerPath;
                using (IPackage package = this._packageFactory.CreateOrOpen(packagePath))
                {
                    // The version part has no folder-type segment, so it is excluded before
                    // HandlePart parses the first segment.
                    foreach (IPackagePart packagePart in package.GetParts(p => p.Path != MigrationService.VersionFilePath))
                    {
                        this.HandlePart(packagePart, importSettings.ResolutionType, importSettings.Items, broker);
                    }
                }
                // Deleting the whole folder makes the import run once; an exception before this
                // point leaves the folder in place, with IOExceptions logged as warnings and other
                // failures as errors.
                this._directory.Delete(scheduledPackageFolderPath, true);
            }
            catch (IOException ex)
            {
                this._logger.Warning(ex);
            }
            catch (Exception ex2)
            {
                this._logger.Error(ex2);
            }
        }

        /// <summary>
        /// Stages a package for ImportScheduledPackage: it copies the package into the scheduled
        /// folder as Package.zip, replacing any earlier one, and saves the user, conflict rule and
        /// folder types beside it as ImportedData.xml.
        /// </summary>
        public void SchedulePackageForImport(string userName, string packagePath, ConflictResolutionType resolutionType, params FolderType[] items)
        {
            ArgumentCheck.CheckNullOrEmpty(userName, "userName");
            ArgumentCheck.CheckNullOrEmpty(packagePath, "packagePath");
            ArgumentCheck.CheckNull(items, "items");
            string scheduledPackageFolderPath = this._pathProvider.ScheduledPackageFolderPath;
            if (!this._directory.Exists(scheduledPackageFolderPath))
            {
                this._directory.CreateDirectory(scheduledPackageFolderPath);
            }
            this._file.Copy(packagePath, this._path.Combine(scheduledPackageFolderPath, MigrationService.PackageFileName), true);
            ImportSettings importSettings = new ImportSettings
            {
                UserName = userName,
                ResolutionType = resolutionType,
                Items = items
            };
            // Items may be empty but not null; an empty array makes the later import skip every
            // part.
            this._file.WriteAllText(this._path.Combine(scheduledPackageFolderPath, MigrationService.ImportedDataFileName), importSettings.ToXml());
        }

        /// <summary>
        /// Deserializes the file's text; ImportScheduledPackage treats a null result as an unusable
        /// settings file.
        /// </summary>
        private T Read<T>(string fileName)
        {
            return this._file.ReadAllText(fileName).ToObject<T>();
        }

        /// <summary>
        /// Writes one package part into the broker folder if its folder type was selected, it is
        /// not the login settings file, and its target stays inside the broker path.
        /// </summary>
        private void HandlePart(IPackagePart packagePart, ConflictResolutionType resolutionType, FolderType[] migratedItemTypes, string brokerPath)
        {
            // Example: part path "/Alerts/My%20Set/a.xml" loses its leading slash, splits into
            // Alerts, My%20Set, a.xml, and URL-decodes to Alerts, My Set, a.xml.
            string[] segments = packagePart.Path.Substring(1).Split(new char[] { '/' }).Select(new Func<string, string>(System.Web.HttpUtility.UrlDecode)).ToArray<string>();
            // The first segment is the folder-type name that AddFilesToPackage puts at the start
            // of each part path.
            FolderType folderType = EnumHelper.Parse<FolderType>(segments[0]);
            if (!migratedItemTypes.Contains(folderType) || segments.Last<string>() == MigrationService.LoginSettingsFileName)
            {
                return;
            }
            // The folder-type segment is dropped, so the rest, e.g. My Set\a.xml, is taken as
            // relative to the broker path, matching the broker-relative path used on export.
            string path = StringUtility.Join(segments.Skip(1), "\\");
            path = this._predefinedUserPathBuilder.ReplaceUser(path);
            string filePath = this._path.Combine(brokerPath, path);
            // Segments such as .. could resolve outside the broker folder, and parts that do are
            // skipped.
            if (!IsInsideFolder(brokerPath, filePath))
            {
                return;
            }
            // With Replace every part is written; with any other resolution an existing file is
            // kept and only missing files are created.
            if (resolutionType == ConflictResolutionType.Replace || !this._file.Exists(filePath))
            {
                this.SaveToFile(filePath, packagePart.GetStream());
            }
        }

        /// <summary>
        /// Both paths are made absolute first, and the base gets a trailing separator, so C:\Broker
        /// accepts C:\Broker\x but not C:\Broker2\x, while C:\Broker\..\y resolves to C:\y and is
        /// refused. An empty base means the current directory, and the comparison ignores case.
        /// </summary>
        private static bool IsInsideFolder(string basePath, string filePath)
        {
            string fullBase = Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath);
            if (!fullBase.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                fullBase += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(filePath);
            return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Creates any missing parent folders, then copies the part stream over the file.
        /// </summary>
        private void SaveToFile(string filePath, Stream packageStream)
        {
            string directoryName = this._path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(directoryName) && !this._directory.Exists(directoryName))
            {
                this._directory.CreateDirectory(directoryName);
            }
            using (Stream stream = this._file.OpenWrite(filePath))
            {
                packageStream.CopyTo(stream);
                // OpenWrite does not truncate: a longer file replaced loses its old trailing bytes.
                stream.SetLength(stream.Position);
            }
        }

        private string GetAppVersion()
        {
            var ver = _application.Version;
            return string.Format("{0}.{1}", ver.Major, ver.Minor);
        }

        /// <summary>
        /// Each folder type selects a code folder from the algorithm repository, narrowed by the
        /// package type; all its files are stored under the package type's folder type.
        /// </summary>
        private void AddCommonFilesToPackage(IPackage package, PackageType packageType, params FolderType[] folderTypes)
        {
            foreach (var folderType in folderTypes)
            {
                var folderPath = packageType.CombinePath(_algorithmRepository.GetCodeFolder(folderType));
                this.AddFilesToPackage(package, folderPath, packageType.GetFolder());
            }
        }

        /// <summary>
        /// With no subfolders the whole global folder is packed; otherwise only the named
        /// subfolders are packed, each found by its enum name and all stored under folderType.
        /// </summary>
        private void AddGlobalFilesToPackage(IPackage package, FolderType folderType, params FolderType[] subFolders)
        {
            string folderPath = _globalPathBuilder.GetFolderPath(folderType);
            if (subFolders.Length == 0)
            {
                this.AddFilesToPackage(package, folderPath, folderType);
                return;
            }

            foreach (string subFolderName in subFolders
                .Select(subFolder => subFolder.ToString()))
            {
                this.AddFilesToPackage(package, this._path.Combine(folderPath, subFolderName), folderType);
            }
        }

        private void AddFilesToPackage(IPackage package, string folderPath, FolderType folderType)
        {
            // The part prefix is the folder type name plus the folder's broker-relative path,
            // which HandlePart later combines with the broker path to restore the file.
            string partialPath = this._path.Combine(folderType.ToString(), this._pathProvider.GetBrokerRelativePath(folderPath));
            foreach (NameStringValuePair current in this.GetExportedItems(folderPath))
            {
                string partPath = this._path.Combine(partialPath, current.Value);
                try
                {
                    package.AppendFile(partPath, current.Name);
                }
                catch
                {
                    // If appending the file throws, a temporary copy with the _copy suffix is made
                    // beside it, appended under the same part path and then deleted; a failure in
                    // this fallback propagates.
                    string targetPath = current.Name + "_copy";
                    _file.Copy(current.Name, targetPath);
                    package.AppendFile(partPath, targetPath);
                    _file.Delete(targetPath);
                }
            }
        }

        /// <summary>
        /// Pairs each file's full path (Name) with its file name (Value) and drops the login
        /// settings file.
        /// </summary>
        private IEnumerable<NameStringValuePair> GetExportedItems(string folderPath)
        {
            return this._directory.GetFiles(folderPath)
                .Select(filePath => new NameStringValuePair(filePath, this._path.GetFileName(filePath)))
                .Where(e => e.Value != LoginSettingsFileName);
        }
    }
}
