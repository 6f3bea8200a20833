using System.Collections.Generic;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.ChartObjects.Implementations.Enums;
using SolnoTix.Charts.Templates.Implementation.ChartObjects;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.ChartObjects
{
    /// <summary>
    /// Represents extendible line template properties factory.
    /// </summary>
    public class ExtendibleLinePropertyBuilder : ChartLinePropertyBuilder
    {
        /// <summary>
        /// A typed reference to the template the base also receives, needed to reach LineExtending.
        /// </summary>
        private readonly ExtendibleLineTemplate _template;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtendibleLinePropertyBuilder"/> class.
        /// </summary>
        /// <param name="localizationRegistry">Localization registry.</param>
        /// <param name="template">Template to build properties for.</param>
        /// <param name="subgroupKey">Localization key to use as group title of template parameters.</param>
        public ExtendibleLinePropertyBuilder(ILocalizationRegistry localizationRegistry, ExtendibleLineTemplate template,
            string subgroupKey)
            : base(localizationRegistry, template, subgroupKey)
        {
            _template = template;
        }

        /// <summary>
        /// Unlike the channel builders, the base items come before the extension item, so the
        /// extension item appears last. A null edit keeps the current extension.
        /// </summary>
        protected override IEnumerable<ItemBase> BuildItems()
        {
            return BuildAlertItems(_template)
                .Concat(base.BuildItems())
                .Concat(new ItemBase[]
                {
                    new LineExtendingsPropertyItem(LocalizationRegistry, () => _template.LineExtending,
                        v => { if (v != null) _template.LineExtending = v.Value; },
                        "ChartPropertiesConstants_ChartObjects_LineExtending")
                });
        }
    }
}
