using System.Collections.Generic;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.Templates.Implementation.ChartObjects;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.ChartObjects
{
    /// <summary>
    /// Represents simple two lines channel properties factory.
    /// </summary>
    public class ExtendingChannelPropertyBuilder : ChannelObjectPropertyBuilder
    {
        /// <summary>
        /// A typed reference to the template the base also receives, needed to reach Extending.
        /// </summary>
        private readonly ExtendingChannelTemplate _template;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtendingChannelPropertyBuilder"/> class.
        /// </summary>
        /// <param name="localizationRegistry">Localization registry.</param>
        /// <param name="template">Template to build properties for.</param>
        /// <param name="subgroupKey">Localization key to use as group title of template parameters.</param>
        public ExtendingChannelPropertyBuilder(ILocalizationRegistry localizationRegistry, ExtendingChannelTemplate template,
            string subgroupKey)
            : base(localizationRegistry, template, subgroupKey)
        {
            _template = template;
        }

        /// <summary>
        /// Alerts come first, then extension, then the base channel items. A null edit leaves
        /// Extending unchanged.
        /// </summary>
        protected override IEnumerable<ItemBase> BuildItems()
        {
            return BuildAlertItems(_template)
                .Concat(new ItemBase[]
                {
                    new LineExtendingsPropertyItem(LocalizationRegistry, () => _template.Extending,
                        v => { if (v != null) _template.Extending = v.Value; },
                        "ChartPropertiesConstants_ChartObjects_LineExtending")
                })
                .Concat(base.BuildItems());
        }
    }
}
