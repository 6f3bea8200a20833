/*
 * Gathers the property groups of several sub-group builders supplied by a subclass into one array.
 * Build calls GetBuilders afresh on each call and builds every returned builder once.
 */
using System.Linq;
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties;
using SolnoTix.UI.ViewModels.Properties.Adapters.PropertyBuilders;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.PropertyBuilders
{
    public abstract class GroupPropertyBuilderBase
    {
        #region Constructor

        protected GroupPropertyBuilderBase()
        {
        }

        #endregion
        #region Methods

        #region Public

        public PropertyGroup[] Build(ILocalizationRegistry localizationRegistry)
        {
           // Each builder yields its own PropertyGroup array, and these arrays are merged into the
           // single array that is returned.
           return GetBuilders(localizationRegistry)
                .Select(b => b.Build())
                .ToArray()
                .Concat();
        }

        #endregion
        #region Protected

        protected abstract System.Collections.Generic.IEnumerable<SubGroupPropertyBuilderBase> GetBuilders(ILocalizationRegistry localizationRegistry);

        #endregion
        #endregion
    }
}
