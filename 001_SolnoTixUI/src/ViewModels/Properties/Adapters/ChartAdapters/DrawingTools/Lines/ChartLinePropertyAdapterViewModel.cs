/*
 * Abstract base for line drawing tools. Initialize adds style, width and colour items that are
 * bound to the ChartLine model and fall back to the ILineTemplate, followed by a group title whose
 * localization key each subclass gives through GroupTitleKey. A subclass that adds its own items
 * before calling base.Initialize has those items listed ahead of these.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Templates.Interfaces;
using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.Common;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using System;
using GALVENO.UI.ViewModels.Properties;
using SolnoTix.UI.ViewModels.Properties.Helpers;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Lines
{
    /// <summary>
    /// Chart line property adapter view model
    /// </summary>
    public abstract class ChartLinePropertyAdapterViewModel<TObject, TTemplate> : ChartObjectPropertyAdapterViewModel<TObject, TTemplate> 
        where TTemplate : ILineTemplate
        where TObject : ChartLine
    {
        /// <summary>
        /// Gets the key of the group title
        /// </summary>
        protected abstract String GroupTitleKey { get;}

        /// <summary>
        /// Initializes a new instance of the <see cref="ChartLinePropertyAdapterViewModel{TObject, TTemplate}"/> class.
        /// </summary>
        protected ChartLinePropertyAdapterViewModel(ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry)
        {

        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public override void Initialize()
        {
            // Width is limited to 1–10, and the cast truncates, so 2.9 is stored as 2.
            // GroupTitleKey is read at this point, so the subclass override has to return its key
            // by the time Initialize runs.
            AddItems(new ItemBase[]
                        {
                            new LineTypePropertyItem(LocalizationRegistry, () => Model.Style ?? Template.Style, value => Model.Style = value, "ChartPropertiesConstants_ChartObjects_Style"),
                            new NumericPropertyItem(LocalizationRegistry, () => Model.Width ?? Template.Width, value => Model.Width = (int?)value, "ChartPropertiesConstants_ChartObjects_Width"){MinValue=1, MaxValue=10},
                            new ColorPropertyItem(LocalizationRegistry, () => Model.Color.ToModel() ?? Template.Color.ToModel(), 
                                value => UpdateColor(value, c => Model.Color = c), "ChartPropertiesConstants_ChartObjects_Color"),
                            new GroupTitlePropertyItem(LocalizationRegistry, GroupTitleKey)
                        });

            // The base initialization runs after the line items have been added.
            base.Initialize();
        }

    }
}
