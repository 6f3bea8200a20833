/*
 * Keeps one in-memory list of code packages and exposes it through the repository interface. Start
 * must run first: it sets the code data folder, loads user packages from the XML files in the
 * indicator and strategy subfolders, creating any subfolder that is missing, and then appends
 * system packages built from the algorithm repository. Create fills a resource template, saves the
 * result and adds it to the list. Delete removes the file, then the list entry, then publishes a
 * removal event. Save writes only packages that are not system packages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IxneDor.Extensions;
using IxneDor.Interfaces;
using IxneDor.Logging;
using GALVENO.Services;
using GALVENO.Services.Core;
using GALVENO.Services.Storage;
using CydaFen.DeveloperModule.Properties;
using SolnoTix.Algo.Core;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Services.CodeRepository;
using SolnoTix.Charts.Services.Events;
using Prism.Events;
using CodePackage = SolnoTix.Algo.Core.CodePackage;

namespace CydaFen.DeveloperModule.Business.CodeRepository
{
    public class CodePackagePackageRepository : RunnableServiceBase, ICodePackageRepository
    {
        private readonly IReflectionService _reflectionService;
        private readonly IAlgorithmRepository _objectRepository;
        private readonly IEventAggregator _eventAggregator;
        private readonly IChartLocalizationRegistry _localizationRegistry;
        private readonly IFileSystem _fileSystem;
        /// <summary>
        /// Holds user and system packages together, and Packages returns this list itself, so
        /// callers see later adds and removes.
        /// </summary>
        private readonly List<ICodePackage> _packages = new List<ICodePackage>();
        private readonly IObjectStorage<CodePackage> _objectStorage;
        private readonly Func<string, ICodePackage> _codePackageFactoryWithPath;
        /// <summary>
        /// Null until Start runs, so Create before Start combines its folder with a null path.
        /// </summary>
        private string _path;

        public IEnumerable<ICodePackage> Packages 
        {
            get { return _packages; }
        }

        public CodePackagePackageRepository(ILogger logger, IAlgorithmRepository objectRepository, IEventAggregator eventAggregator,
            IChartLocalizationRegistry localizationRegistry, IReflectionService reflectionService,
            Func<string, ICodePackage> codePackageFactoryWithPath, IFileSystem fileSystem,
            IObjectStorage<CodePackage> objectStorage)
            : base(logger)
        {
            _objectRepository = objectRepository;
            _eventAggregator = eventAggregator;
            _localizationRegistry = localizationRegistry;
            _codePackageFactoryWithPath = codePackageFactoryWithPath;
            _fileSystem = fileSystem;
            _objectStorage = objectStorage;
            _reflectionService = reflectionService;
        }

        public override void Start()
        {
            base.Start();
            _path = _objectRepository.GetCodeFolder(FolderType.DataAndCache);
            ReadPackagesForType(PackageType.Indicator);
            ReadPackagesForType(PackageType.Strategy);
            // System packages are added after user ones, so if ids collide GetById returns the
            // user package.
            LoadSystemCodePackages();
        }

        public ICodePackage Create(string title, PackageType type, CodeLanguage language)
        {
            // Joins the enum names, so Strategy with a language L looks up "StrategyLTemplate".
            var templateKey = string.Format("{0}{1}Template", type, language);
            var packageContent = Resources.ResourceManager.GetString(templateKey);
            if (packageContent == null)
            {
                throw new InvalidOperationException("Can't find template for key " + templateKey);
            }
            // Backslashes are escaped before quotes so the title can sit inside a string literal
            // in the template; reversing the order would double the backslash added before each
            // quote, for example a"b must become a\"b.
            var safeTitle = title.Replace("\\", "\\\\").Replace("\"", "\\\"");
            // The escaped title fills {0} of the template and a new Guid fills {1}, while Title
            // keeps the raw text.
            var package = _codePackageFactoryWithPath(type.CombinePath(_path));
            package.Title = title;
            package.Type = type;
            package.IsSystem = false;
            package.Language = language;
            package.Code = string.Format(packageContent, safeTitle, Guid.NewGuid());
            // Saving comes before adding, so if Store throws the package never enters the list.
            Save(package);
            _packages.Add(package);
            return package;
        }

        public void Delete(ICodePackage package)
        {
            // If the file delete throws, the list and subscribers are left unchanged.
            _fileSystem.File.Delete(package.FileName);
            _packages.Remove(package);
            _eventAggregator.GetEvent<PackageRemoveEvent>().Publish(new PackageRemoveEventArgs(package));
        }

        public ICodePackage GetById(Guid id)
        {
            // Linear scan that returns null when no package has the id.
            return _packages.FirstOrDefault(e => e.Id == id);
        }

        public void Save(ICodePackage package)
        {
            // System packages are never stored and their dirty flag is not reset.
            if (package.IsSystem) return;
            _objectStorage.Store(package.FileName, package);
            package.ResetDirty();
        }

        private void LoadSystemCodePackages()
        {
            var codePath = Path.GetDirectoryName(_reflectionService.GetExecutingAssembly().Location);
            foreach (var type in _objectRepository.SystemIndicators.Concat(_objectRepository.SystemTradingSystems))
            {
                _packages.Add(new SystemCodePackage(type, codePath, _localizationRegistry, _fileSystem.File));
            }
        }

        private void ReadPackagesForType(PackageType type)
        {
            // A missing folder is created and nothing is read, so on a first run that type has no
            // user packages.
            var typePath = type.CombinePath(_path);
            if (_fileSystem.Directory.Exists(typePath))
            {
                ReadPackagesFromPath(typePath);
            }
            else
            {
                _fileSystem.Directory.CreateDirectory(typePath);
            }
        }

        private void ReadPackagesFromPath(string path)
        {
            foreach (var file in _fileSystem.Directory.GetFiles(path, "*.xml"))
            {
                try
                {
                    var package = _objectStorage.Restore(file);
                    package.FileName = file;
                    _packages.Add(package);
                }
                catch (Exception e)
                {
                    // A file that fails to restore is logged and skipped, and the other files
                    // still load.
                    Logger.Warning("Error read code package file " + file + " ", e);
                }
            }
        }
    }
}
