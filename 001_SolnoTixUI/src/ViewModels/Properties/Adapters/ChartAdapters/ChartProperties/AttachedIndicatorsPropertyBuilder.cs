/*
 * Turns a sequence of indicator names into label items under one localized group header, with no
 * subgroup key. The names are kept as given and are only read when BuildItems is called, so
 * changes to the source sequence before that call show up in the items.
 */
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties
{
    using System.Collections.Generic;
    using System.Linq;

    using IxneDor.Interfaces.Localization;
    using GALVENO.UI.ViewModels.Properties.PropertyItems;
    using Adapters.PropertyBuilders;
    using PropertyItems;

    public class AttachedIndicatorsPropertyBuilder
        : SubGroupPropertyBuilderBase
    {
        #region constants

        /// <summary>
        /// Localization key for the group header, returned by GroupKey.
        /// </summary>
        internal const string GroupKeyValue = "ToolBar_AttachedIndicators_Header";

        #endregion constants

        private readonly IEnumerable<string> _indicators;

        #region constructors

        public AttachedIndicatorsPropertyBuilder(ILocalizationRegistry localizationRegistry, IEnumerable<string> indicators)
            : base(localizationRegistry)
        {
            _indicators = indicators;
        }

        #endregion constructors

        protected override string GroupKey
        {
            get { return GroupKeyValue; }
        }

        protected override string SubgroupKey
        {
            get
            {
                return null;
            }
        }

        protected override IEnumerable<ItemBase> BuildItems()
        {
            // ToArray builds the labels once per call, in the order of the names. An empty
            // sequence gives no items, and a null one makes Select throw.
            return _indicators.Select(e => new LabelPropertyItem(e)).ToArray();
        }
    }
}
