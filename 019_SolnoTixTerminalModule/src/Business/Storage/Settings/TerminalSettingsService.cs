/*
 * Extends the advanced settings service with two terminal members: an open-positions tree flag
 * that is always false, and the initial-run flag, reachable only through ITerminalSettingsService.
 */
using IxneDor.Annotation;
using GALVENO.Services.Interfaces;
using SolnoTix.Services.Settings;
using IxneDor.Interfaces;
using SolnoTix.Services.Storage.PathBuilder;
using GALVENO.Services.Storage;

namespace SolnoTix.TerminalModule.Business.Storage.Settings
{
    [Singleton]
    public class TerminalSettingsService : AdvancedSettingsService,  ITerminalSettingsService
    {
        public TerminalSettingsService(IStorageService storageService, IFileSystem fileSystem, IPathProvider pathProvider)
            : base(storageService, fileSystem, pathProvider)
        {
        }

        public bool ShowTreeInOpenPositions { get { return false; } }

        bool ITerminalSettingsService.IsInitialRun { get { return IsInitialRun; } }
    }
}
