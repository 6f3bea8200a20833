/*
 * Turns a sequence of trading system names into label items under one localized group header, with
 * no subgroup key. The names are kept as given and are only read when BuildItems is called, so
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

    public class AttachedTradingSystemsSubGroupPropertyBuilder
        : SubGroupPropertyBuilderBase
    {
        #region constants

        /// <summary>
        /// Localization key for the group header, returned by GroupKey.
        /// </summary>
        internal const string GroupKeyValue = "AttachedTradingSystems_Title";

        #endregion constants

        private readonly IEnumerable<string> _names;

        #region constructors

        public AttachedTradingSystemsSubGroupPropertyBuilder(ILocalizationRegistry localizationRegistry, IEnumerable<string> names)
            : base(localizationRegistry)
        {
            _names = names;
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
            return _names.Select(e => new LabelPropertyItem(e)).ToArray();
        }
    }
}
