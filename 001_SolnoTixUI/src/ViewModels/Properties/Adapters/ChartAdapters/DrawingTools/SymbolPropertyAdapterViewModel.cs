/*
 * Edits a symbol placed on a chart. It offers a colour item and a size item under a Symbol group
 * title, and each falls back to the symbol template from GetTemplate while the symbol's value is
 * null. Initialize adds these items before the base initialization runs.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Algo.Enums;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.Common;
using SolnoTix.UI.ViewModels.Properties.Helpers;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using Symbol = SolnoTix.Charts.ChartObjects.Implementations.Symbol;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools
{
    /// <summary>
    /// Updated symbol property adapter view model.
    /// </summary>
    public class SymbolPropertyAdapterViewModel : ChartObjectPropertyAdapterViewModel<Symbol, ISymbolTemplate>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SymbolPropertyAdapterViewModel" /> class.
        /// </summary>
        /// <param name="localizationRegistry">The localization registry.</param>
        public SymbolPropertyAdapterViewModel(ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry)
        {

        }

        /// <summary>
        /// Gets the template.
        /// </summary>
        /// <returns></returns>
        protected override ISymbolTemplate GetTemplate()
        {
            // This is the template the colour and size items fall back to.
            return Templates.Symbol;
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public override void Initialize()
        {
            // The colour is written through UpdateColor with a callback that sets Model.Color. The
            // size goes straight to Model.Size and has no range set here, unlike the width items
            // of the line tools.
            AddItems(new ItemBase[]
                        {
                            new ColorPropertyItem(LocalizationRegistry, () => Model.Color.ToModel() ?? Template.Color.ToModel(), value => UpdateColor(value, c => Model.Color = c), "ChartPropertiesConstants_ChartObjects_Color"),
                            new SymbolSizePropertyItem(LocalizationRegistry, () => Model.Size ?? Template.Size, value => Model.Size = value, "ChartPropertiesConstants_ChartObjects_Symbol_Size"),
                            new GroupTitlePropertyItem(LocalizationRegistry, "ChartPropertiesConstants_ChartObjects_Symbol")
                        });

            // The base initialization runs after the symbol items have been added.
            base.Initialize();
        }
    }
}
