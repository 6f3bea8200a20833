/*
 * Finds user-built indicator and trading-system assemblies on disk and exposes their types next to
 * the built-in ones. For each package type, the constructor first merges the recompile and
 * published staging folders into the public repository folder, applying deletions queued in
 * ToRemove.txt. It then loads every .dll there through the reflection service. Assemblies failing
 * with ReflectionTypeLoadException are rebuilt from their XML source package. Sync failures set a
 * flag that Start reports in a message box. While started, package-removal events queue the
 * package id for deletion and delete the published .dll.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Helpers;
using IxneDor.Interfaces;
using IxneDor.Logging;
using GALVENO.Services;
using GALVENO.Services.Localization;
using GALVENO.Services.Storage;
using GALVENO.UI.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Core;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Data;
using SolnoTix.Charts.Services.Events;
using Prism.Events;
using System.IO;
using System.Reflection;
using System.Windows;
using IxneDor.Interfaces.Localization;

namespace SolnoTix.Charts.Services.CodeRepository
{
    public class AlgorithmRepository : IAlgorithmRepository
    {
        internal const string RemoveFile = "ToRemove.txt";

        internal const string RecompileDirectoryName = "recompile";

        internal const string InitErrorKey = "AlgorithmRepository_InitializationError";

        /// <summary>
        /// Prefix inserted into older package source on recompile, so code written against the
        /// current Algo namespaces resolves.
        /// </summary>
        internal const string UsingsNamespacesFix = "using SolnoTix.Algo; using SolnoTix.Algo.Data;"
            + "using IxneDor.Algo; using IxneDor.Algo.Interfaces;"
            + "using SolnoTix.Algo.Data.Indicators;"
            + "using SolnoTix.Algo.Data.TradingSystems;";

        /// <summary>
        /// Filled only while the constructor runs. The user type arrays are computed from it once,
        /// at the end of the constructor.
        /// </summary>
        private readonly List<Type> _types = new List<Type>();

        /// <summary>
        /// Set by a failed repository sync or a failed queued delete, and it makes Start show one
        /// warning. A single assembly that fails to load is only logged and does not set it.
        /// </summary>
        private bool _hasInitializationErrors;

        #region Dependecies

        private readonly ILogger _logger;

        private readonly ILocalizationRegistry _localizationRegistry;

        private readonly IInteractionService _interactionService;

        private readonly IDispatcher _dispatcher;

        private readonly IFileSystem _fileSystem;

        private readonly IPathBuilder _pathBuilder;

        private readonly IEventAggregator _eventAggregator;

        private readonly IReflectionService _reflectionService;

        private readonly ICompiler _compiler;

        #endregion

        public Type[] Indicators { get; }

        public Type[] TradingSystems { get; }

        public Type[] SystemIndicators { get; }

        public Type[] SystemTradingSystems { get; }

        #region Constructors

        /// <summary>
        /// None of the dependencies are null-checked. The whole disk sync and scan runs here, so
        /// constructing the repository reads and changes files.
        /// </summary>
        public AlgorithmRepository(
            IEventAggregator eventAggregator,
            ILogger logger,
            ILocalizationRegistry localizationRegistry,
            IInteractionService interactionService,
            IDispatcher dispatcher,
            IFileSystem fileSystem,
            IReflectionService reflectionService,
            IPathBuilderFactory pathBuilderFactory,
            ICompiler compiler)
        {
            _eventAggregator = eventAggregator;
            
            _logger = logger;
            
            _localizationRegistry = localizationRegistry;

            _interactionService = interactionService;

            _dispatcher = dispatcher;

            _fileSystem = fileSystem;

            _reflectionService = reflectionService;

            _compiler = compiler;

            _pathBuilder = pathBuilderFactory.CreatePathBuilder(typeof(AlgorithmRepository).Assembly);

            // Indicators are handled before strategies. An exception escaping either call is
            // logged and skips the rest of the scan, but the type arrays below are still built
            // from whatever loaded.
            try
            {
                var path = _pathBuilder.GetFolderPath(FolderType.PublicData);

                LoadAssembliesForType(path, PackageType.Indicator);

                LoadAssembliesForType(path, PackageType.Strategy);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }

            // The user arrays are filtered from the loaded types by attribute and base class. The
            // System arrays come from TypeHelper, which is not given _types.
            Indicators = _types.GetTypes<IndicatorAttribute, Indicator>().ToArray();

            TradingSystems = _types.GetTypes<TradingSystemAttribute, TradingSystem>().ToArray();

            SystemIndicators = TypeHelper.GetTypes(typeof(Indicator), typeof(IndicatorAttribute)).ToArray();

            SystemTradingSystems = TypeHelper.GetTypes(typeof(TradingSystem), typeof(TradingSystemAttribute)).ToArray();
        }

        #endregion

        public void Dispose()
        {
            Stop();
        }

        public void Start()
        {
            _eventAggregator.GetEvent<PackageRemoveEvent>().Subscribe(OnPackageRemoved);

            if (!_hasInitializationErrors)
            {
                return;
            }

            _dispatcher.BeginInvoke(() =>
            {
                _interactionService.ShowMessageBox(
                    LocalizationRegistryHelper.GetString(_localizationRegistry, InitErrorKey),
                    MessageBoxImage.Exclamation,
                    MessageBoxButton.OK);
            });
        }

        public void Stop()
        {
            _eventAggregator.GetEvent<PackageRemoveEvent>().Unsubscribe(OnPackageRemoved);
        }

        public string GetCodeFolder(FolderType folderType)
        {
            return _pathBuilder.GetFolderPath(folderType);
        }

        /// <summary>
        /// Example: for PackageType.Strategy this is the PublishedData folder joined with
        /// "TradingSystems". The directory is created when absent.
        /// </summary>
        public string GetPublishFolder(PackageType type)
        {
            var publishPath = Path.Combine(_pathBuilder.GetFolderPath(FolderType.PublishedData), type.GetFolder().ToString());
            if (!_fileSystem.Directory.Exists(publishPath))
            {
                _fileSystem.Directory.CreateDirectory(publishPath);
            }

            return publishPath;
        }

        /// <summary>
        /// The removal is recorded two ways. The id is appended as a line to ToRemove.txt in the
        /// publish folder, so the next startup's sync deletes the repository copy. The published
        /// .dll, if present, is deleted now. Appending lets several removals build up between
        /// restarts.
        /// </summary>
        private void OnPackageRemoved(PackageRemoveEventArgs args)
        {
            var path = GetPublishFolder(args.Package.Type);
            var removeFile = _fileSystem.Path.Combine(path, RemoveFile);

            _fileSystem.File.AppendAllText(removeFile, args.Package.IdText + Environment.NewLine);

            var assemblyPath = _fileSystem.Path.Combine(path, args.Package.IdText + ".dll");
            if (_fileSystem.File.Exists(assemblyPath))
            {
                _fileSystem.File.Delete(assemblyPath);
            }
        }

        /// <summary>
        /// Handles <see cref="Exception"/> from repository.
        /// </summary>
        /// <param name="ex"> Handling exception. </param>
        private void LogException(Exception ex)
        {
            _logger.Error(ex);
        }

        /// <summary>
        /// Example: for PackageType.Indicator under public path P, the repository is P/Indicators,
        /// rebuilt output goes to P/Indicators/recompile, and staging is PublishedData/Indicators.
        /// Merging the recompile folder first moves assemblies rebuilt in an earlier run over their
        /// failing originals before loading.
        /// </summary>
        private void LoadAssembliesForType(string path, PackageType type)
        {
            var typePath = type.CombinePath(path);
            var recompilePath = Path.Combine(type.CombinePath(path), RecompileDirectoryName);
            var publishPath = type.CombinePath(_pathBuilder.GetFolderPath(FolderType.PublishedData));

            // update repository 
            SyncronizeRepository(typePath, recompilePath);
            SyncronizeRepository(typePath, publishPath);

            LoadAssemblies(typePath);
        }

        /// <summary>
        /// Works in two passes. Every .dll is tried first. Only files failing with
        /// ReflectionTypeLoadException are retried through recompilation, and other exceptions are
        /// logged and the file skipped. A missing folder loads nothing.
        /// </summary>
        private void LoadAssemblies(string repositoryPath)
        {
            if (!_fileSystem.Directory.Exists(repositoryPath))
            {
                return;
            }

            var files = _fileSystem.Directory.GetFiles(repositoryPath, "*.dll").ToList();
            var errorAssemblies = new List<string>();

            foreach (var file in files)
            {
                try
                {
                    _types.AddRange(_reflectionService.GetAssemblyTypesFrom(file));
                }
                catch (ReflectionTypeLoadException)
                {
                    errorAssemblies.Add(file);
                }
                catch (Exception ex)
                {
                    _logger.Warning("Fail load assembly {0} \n Error: {1}", file, ex);
                }
            }

            foreach (var errorAssembly in errorAssemblies)
            {
                try
                {
                    // An empty path means the compiler reported failure.
                    var recompiledAssembly = TryToGetRecompiledAlgorithm(errorAssembly);

                    if (!string.IsNullOrEmpty(recompiledAssembly))
                    {
                        _types.AddRange(_reflectionService.GetAssemblyTypesFrom(recompiledAssembly));
                    }
                    else
                    {
                        _logger.Warning("Fail load recompiled assembly {0} \n", errorAssembly);
                    }
                }
                catch (Exception ex)
                {
                    _logger.Warning("Fail load assembly {0} \n Error: {1}", errorAssembly, ex);
                }
            }
        }

        /// <summary>
        /// Rebuilds from the CodePackage XML beside the assembly with the same base name: Foo.dll
        /// uses Foo.xml and compiles to recompile/Foo.dll. Returns that path, or an empty string on
        /// a failed compile. Exceptions from reading or compiling reach the caller, which logs
        /// them.
        /// </summary>
        private string TryToGetRecompiledAlgorithm(string fileFullName)
        {
            var fileNameWOExtensions = Path.GetFileNameWithoutExtension(fileFullName);
            var fileName = Path.GetFileName(fileFullName);
            var folder = Path.GetDirectoryName(fileFullName);

            CodePackage package = TypeSerializer<CodePackage>.FromXmlFile(Path.Combine(folder, fileNameWOExtensions) + ".xml");

            var recompileDirectory = Path.Combine(folder, RecompileDirectoryName);

            Directory.CreateDirectory(recompileDirectory);

            // for compatibility 
            int usingIndex = package.Code.IndexOf("using", 0, StringComparison.InvariantCultureIgnoreCase);
            // Source with no case-insensitive match for "using" gets no prefix. The old usings and
            // namespaces are still rewritten below.
            if (usingIndex > -1)
            {
                package.Code = package.Code.Insert(usingIndex, UsingsNamespacesFix);
            }

            package.Code = package.Code.Replace("using SolnoTix.Algo.Indicators;", string.Empty);
            package.Code = package.Code.Replace("using SolnoTix.Algo.TradingSystem;", string.Empty);

            package.Code = package.Code.Replace("namespace SolnoTix.Algo.Indicators", "namespace SolnoTix.Algo.Data.Indicators");
            package.Code = package.Code.Replace("namespace SolnoTix.Algo.TradingSystem", "namespace SolnoTix.Algo.Data.TradingSystem");

            CompilationParameters parameters = CompilationParameters.Create(package);
            parameters.GenerateInMemory = true;
            // This folder inside the repository is merged into it and then deleted by the next
            // startup's sync.
            parameters.OutputAssembly = Path.Combine(recompileDirectory, fileName);

            var result = _compiler.Compile(parameters);
            if (!result.IsSuccess)
            {
                return string.Empty;
            }
            
            return parameters.OutputAssembly;
        }

        /// <summary>
        /// Queued deletions run before the copy. The staging folder is then deleted, so its
        /// contents are applied once. A missing staging folder means nothing to merge. Any failure
        /// is logged and makes Start warn the user.
        /// </summary>
        private void SyncronizeRepository(string repositoryPath, string publishPath)
        {
            try
            {
                if (!_fileSystem.Directory.Exists(publishPath))
                {
                    return;
                }

                RemoveDeletedAlgorithm(publishPath, repositoryPath);

                _fileSystem.Directory.Copy(publishPath, repositoryPath, true);
                _fileSystem.Directory.Delete(publishPath, true);
            }
            catch (Exception ex)
            {
                LogException(ex);

                _hasInitializationErrors = true;
            }
        }

        /// <summary>
        /// Each line of ToRemove.txt is a package id: the line "abc" deletes repositoryPath/abc.dll
        /// if present. The list file is deleted only if every delete succeeded. A failed delete is
        /// logged and sets the init-error flag.
        /// </summary>
        private void RemoveDeletedAlgorithm(string publishPath, string repositoryPath)
        {
            var removedAssemblies = _fileSystem.Path.Combine(publishPath, RemoveFile);
            if (!_fileSystem.File.Exists(removedAssemblies))
            {
                return;
            }

            var okToDeleteFile = true;

            foreach (var lines in _fileSystem.File.ReadLines(removedAssemblies))
            {
                var existingAssemblyPath = _fileSystem.Path.Combine(repositoryPath, lines + ".dll");

                try
                {
                    if (_fileSystem.File.Exists(existingAssemblyPath))
                    {
                        _fileSystem.File.Delete(existingAssemblyPath);
                    }
                }
                catch (Exception ex)
                {
                    _logger.Warning("Fail to delete file: {0} {1} ", existingAssemblyPath, ex);

                    okToDeleteFile = false;

                    _hasInitializationErrors = true;
                }
            }

            if (okToDeleteFile)
            {
                _fileSystem.File.Delete(removedAssemblies);
            }
        }
    }

    /// <summary>
    /// Indicator maps to Indicators, Strategy to TradingSystems, and anything else to Root.
    /// CombinePath appends that enum name to a base path.
    /// </summary>
    public static class PackageTypeExtensions
    {
        public static FolderType GetFolder(this PackageType packageType)
        {
            switch (packageType)
            {
                case PackageType.Indicator:
                    return FolderType.Indicators;

                case PackageType.Strategy:
                    return FolderType.TradingSystems;

                default:
                    return FolderType.Root;
            }
        }

        /// <summary>
        /// Combines repository path and folder path for the <see cref="PackageType"/>.
        /// </summary>
        /// <param name="packageType"> The package type. </param>
        /// <param name="path"> The repository path. </param>
        /// <returns> Combined path. </returns>
        public static string CombinePath(this PackageType packageType, string path)
        {
            return Path.Combine(path, packageType.GetFolder().ToString());
        }
    }
}
