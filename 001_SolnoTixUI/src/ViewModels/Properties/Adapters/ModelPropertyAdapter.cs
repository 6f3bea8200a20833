/*
 * A property adapter that carries an object of type T in Model for its items to read and write.
 * The event aggregator is optional and defaults to null.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Properties;
using Prism.Events;

namespace SolnoTix.UI.ViewModels.Properties.Adapters
{
    public class ModelPropertyAdapter<T> : PropertyAdapterViewModel, IModelPropertyAdapter<T>
    {
        #region Constructors

        public ModelPropertyAdapter(ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator = null)
            : base (localizationRegistry, eventAggregator)
        {
        }

        #endregion
        #region Properties

        #region Implementation of IModelPropertyAdapter<T>

        /// <summary>
        /// Holds default(T), which is null for reference types, until something assigns it.
        /// </summary>
        public virtual T Model { get; set; }

        #endregion

        #endregion
    }
}
