/*
 * Loads and saves property view models through ISettingsService, using an enum value as the record
 * key. It also resolves settings objects by type from a model object. LoadProperty resets a model
 * to defaults, then applies the saved text, and only logs a warning if loading fails. SaveProperty
 * lets errors from the settings service propagate. GetProperies first checks whether the model
 * itself implements the requested interface, then checks the model's public properties, and caches
 * each answer per type. Subclasses decide which models and keys go into SaveAll and LoadAll.
 */
namespace GALVENO.UI.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using IxneDor.Interfaces;
    using IxneDor.Logging;
    using GALVENO.UI.ViewModels.Properties;
    using SolnoTix.UI.ViewModels.Properties;

    /// <summary>
    /// A class handle loading/saving programm settings
    /// Provide correct order for updating settings (must be loaded before use)
    /// </summary>
    public abstract class PropertyRegistryBase : ICommonPropertyRegistry
    {
        private readonly Dictionary<Type, object> _settings = new Dictionary<Type, object>();
        private readonly object _propertiesResources;
        private readonly ISettingsService _settingsService;
        private readonly PropertyInfo[] _properties;

        protected ILogger Logger { get; private set; }

        protected PropertyRegistryBase(
            ISettingsService settingsService,
            ILogger logger,
            object model)
        {
            _settingsService = settingsService;
            Logger = logger;
            _propertiesResources = model;
            // Reflects the model's public properties once here, so properties added to the model
            // later are never seen.
            _properties = _propertiesResources.GetType().GetProperties();
        }

        public abstract void SaveAll();
        public abstract void LoadAll();

        protected void LoadProperty(PropertyViewModelBase model, Enum dataType)
        {
            // Defaults are applied first, so a failed or missing load still leaves the model in
            // its default state.
            model.SetDefaultState();
            try
            {
                model.SetState(_settingsService.LoadText(dataType));
            }
            catch (Exception ex)
            {
                // The exception is logged rather than rethrown, so one bad record does not stop
                // the others from loading.
                Logger.Warning("Error load settings {0} \n {1}", dataType, ex);
            }
        }

        /// <summary>
        /// Save state for property view model
        /// </summary>
        /// <param name="model">PropertyViewModelBase instance</param>
        /// <param name="dataType">unique key for generating records. For example: Live, Replay</param>
        protected void SaveProperty(PropertyViewModelBase model, Enum dataType)
        {
            // Errors from the settings service are not caught here and reach the caller.
            _settingsService.SaveText(dataType, model.GetState());
        }

        /// <summary>
        /// CommonProperiesResurces - properties, modules - modules resources
        /// </summary>
        public T GetProperies<T>()
        {
            var type = typeof(T);
            object prop;
            // Results are cached per requested type, null included, so the reflection lookup runs
            // only once for each type.
            if (!_settings.TryGetValue(type, out prop))
            {
                prop = GetPropertiesForObject(type);
                _settings[type] = prop;
            }
            return (T)prop;
        }

        private object GetPropertiesForObject(Type type)
        {
            // Only the model's interfaces are compared here, so asking for the model's own class
            // type falls through to the property scan.
            if (_propertiesResources.GetType().GetInterfaces().Contains(type))
            {
                return _propertiesResources;
            }

            foreach (var property in _properties)
            {
                // Returns the value of the first property whose type equals the requested type or
                // implements it. Reflection property order is not guaranteed, so two matching
                // properties make the choice ambiguous.
                if (property.PropertyType == type || property.PropertyType.GetInterfaces().Contains(type))
                {
                    return property.GetValue(_propertiesResources);
                }
            }
            return null;
        }
    }
}
