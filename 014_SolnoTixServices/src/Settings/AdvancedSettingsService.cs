/*
 * Sends each settings read and write to one of two path builders. Setting kinds in a fixed list go
 * through a CommonPathBuilder, and all others go through the builder the storage service had at
 * construction. LoadText and SaveText reassign the storage service's PathBuilder just before
 * calling the base, so that property is shared state: the last call's choice stays in effect
 * afterwards. The first instance built in the process also decides IsInitialRun by checking for a
 * WindowState file in the common folder.
 */
using System.Linq;
using IxneDor.Interfaces;
using GALVENO.Services.Interfaces;
using GALVENO.Services.Settings;
using GALVENO.Services.Storage;

namespace SolnoTix.Services.Settings
{
    public class AdvancedSettingsService : SettingsService
    {
        /// <summary>
        /// Membership is tested by the enum member's name, not its type, so a member of any other
        /// enum with a matching name, such as "Proxy", also takes the shared builder.
        /// </summary>
        private static readonly string[] UserIndependentSettings = new[]
        {
            SettingsDataType.LoginSettings.ToString(),
            SettingsDataType.ColorScheme.ToString(),
            SettingsDataType.Localization.ToString(),
            SettingsDataType.WindowState.ToString(),
            SettingsDataType.Skin.ToString(),
            SettingsDataType.LookupCache.ToString(),
            SettingsDataType.Proxy.ToString(),
            SettingsDataType.MainMenuViewMode.ToString(),
            SettingsDataType.UserKvp.ToString()
        };

        /// <summary>
        /// Static, so the first-run check happens once per process, whichever instance is built
        /// first; null means not yet checked.
        /// </summary>
        private static bool? _isInitialRun;
        private readonly IPathBuilder _defaultPathBuilder;
        private readonly IPathBuilder _sharedPathBuilder;

        public bool IsInitialRun => _isInitialRun.GetValueOrDefault();

        public AdvancedSettingsService(IStorageService storageService, IFileSystem fileSystem, IPathProvider pathProvider) : base(storageService)
        {
            _defaultPathBuilder = storageService.PathBuilder;
            _sharedPathBuilder = new CommonPathBuilder(fileSystem, pathProvider);

            // WindowState is in the shared list, so the shared builder is active for the existence
            // check; IsInitialRun is true when no such file exists yet.
            if(!_isInitialRun.HasValue)
            {
                UpdatePathBuilder(SettingsDataType.WindowState);
                _isInitialRun = !StorageService.FileExists(SettingsDataType.WindowState.ToString(), FolderType.Common);
            }
        }

        public override string LoadText(System.Enum dataType)
        {
            UpdatePathBuilder(dataType);
            return base.LoadText(dataType);
        }

        public override void SaveText(System.Enum dataType, string text)
        {
            UpdatePathBuilder(dataType);
            base.SaveText(dataType, text);
        }

        private void UpdatePathBuilder(System.Enum key)
        {
            // Nothing restores the previous builder, so a later direct use of StorageService sees
            // whichever builder the last load or save picked.
            StorageService.PathBuilder =  UserIndependentSettings.Contains(key.ToString())
                ? _sharedPathBuilder
                : _defaultPathBuilder;
        }
    }
}
