/*
 * Persists the studio's settings sections through the settings service, saving or loading each one
 * under its own SettingsDataType key.
 */
using IxneDor.Interfaces;
using IxneDor.Logging;
using GALVENO.UI.Services;
using SolnoTix.Charts.Interfaces;
using CydaFen.DeveloperModule.Business.Settings;

namespace CydaFen.DeveloperModule.Business.PropertyRegistry
{
    public sealed class StudioPropertyRegistry : PropertyRegistryBase, IPropertyRegistry
    {
        private readonly PropertyViewModel _properties;

        public StudioPropertyRegistry(ISettingsService settingsService,
            PropertyViewModel properties, ILogger logger) : base(settingsService, logger, properties)
        {
            _properties = properties;
        }

        public PropertyViewModel Properties => _properties;

        /// <summary>
        /// An explicit interface member that gives chart consumers the chart section of the same
        /// PropertyViewModel.
        /// </summary>
        IChartSettings IChartPropertyRegistry.ChartProperties => _properties.ChartProperties;

        /// <summary>
        /// Save and load cover the same four sections with the same keys. A section added to one
        /// list must also be added to the other, or its values will not round-trip.
        /// </summary>
        public override void SaveAll()
        {
            SaveProperty(_properties.PrintOptions, SettingsDataType.PrintOptions);
            SaveProperty(_properties.TextEditorProperties, SettingsDataType.TextEditorOptions);
            SaveProperty(_properties.DataInspection, SettingsDataType.DataInspection);
            SaveProperty(_properties.GlobalSettings, SettingsDataType.GlobalSettings);
        }

        public override void LoadAll()
        {
            LoadProperty(_properties.PrintOptions, SettingsDataType.PrintOptions);
            LoadProperty(_properties.TextEditorProperties, SettingsDataType.TextEditorOptions);
            LoadProperty(_properties.DataInspection, SettingsDataType.DataInspection);
            LoadProperty(_properties.GlobalSettings, SettingsDataType.GlobalSettings);
        }
    }
}
