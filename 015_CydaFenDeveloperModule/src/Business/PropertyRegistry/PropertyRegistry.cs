/*
 * Persists and restores groups of a PropertyViewModel through the settings service passed to the
 * base class. The view model is given to the base and also kept here. It is exposed directly, as
 * chart settings, and through GetProperies, which returns either the view model or its data
 * inspection settings, depending on the requested type.
 */
using IxneDor.Interfaces;
using IxneDor.Logging;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Interfaces;
using SolnoTix.Services.Interfaces;

namespace CydaFen.DeveloperModule.Business.PropertyRegistry
{
    public class PropertyRegistry : GALVENO.UI.Services.PropertyRegistryBase, IPropertyRegistry
    {
        private readonly PropertyViewModel _properties;

        public PropertyRegistry(ISettingsService settingsService, PropertyViewModel properties, ILogger logger)
            : base(settingsService, logger, properties)
        {
        _properties = properties;
        }

        /// <summary>
        /// The view model itself when it is a T (common properties, resources), else its data
        /// inspection settings when those are; null otherwise.
        /// </summary>
        public T GetProperies<T>()
        {
            if (_properties is T properties)
            {
                return properties;
            }

            return _properties.DataInspection is T dataInspection ? dataInspection : default(T);
        }

        public PropertyViewModel Properties { get { return _properties; } }

        /// <summary>
        /// This is an explicit implementation, so the chart settings can be reached only through
        /// the IChartPropertyRegistry interface.
        /// </summary>
        IChartSettings IChartPropertyRegistry.ChartProperties
        {
            get { return _properties.ChartProperties; }
        }

        public override void SaveAll()
        {
            // Each of the four groups is saved under its own settings data type. LoadAll uses the
            // same pairs, so a group added to one list must be added to the other with the same
            // key.
            SaveProperty(_properties.PrintOptions, Settings.SettingsDataType.PrintOptions);
            SaveProperty(_properties.TextEditorProperties, Settings.SettingsDataType.TextEditorOptions);
            SaveProperty(_properties.DataInspection, Settings.SettingsDataType.DataInspection);
            SaveProperty(_properties.GlobalSettings, Settings.SettingsDataType.GlobalSettings);
        }

        public override void LoadAll()
        {
            LoadProperty(_properties.PrintOptions, Settings.SettingsDataType.PrintOptions);
            LoadProperty(_properties.TextEditorProperties, Settings.SettingsDataType.TextEditorOptions);
            LoadProperty(_properties.DataInspection, Settings.SettingsDataType.DataInspection);
            LoadProperty(_properties.GlobalSettings, Settings.SettingsDataType.GlobalSettings);
        }
    }
}
