/*
 * Base for property adapters whose items come from group property builders. A subclass supplies
 * the builders through GetBuilders. Initialize builds each one with the localization registry,
 * adds the results, and then runs the base initialization. The dialog is sized 600 wide by 500
 * high.
 */
namespace SolnoTix.UI.ViewModels.Properties.Adapters
{
    using System.Collections.Generic;
    using System.Linq;

    using IxneDor.Collections;
    using IxneDor.Interfaces.Localization;
    using GALVENO.UI.ViewModels.Properties;

    using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.PropertyBuilders;
    using Prism.Events;

    public abstract class BuilderPropertyAdapterViewModel : PropertyAdapterViewModel
    {
        protected BuilderPropertyAdapterViewModel(ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator = null) 
            : base(localizationRegistry, eventAggregator)
        {           
            DialogHeight = 500;
            DialogWidth = 600;
        }

        public override void Initialize()
        {            
            // ToArray runs every builder once, and Concat then joins their results into one batch
            // for AddItems. The items are added before base.Initialize, so they already exist when
            // the base initialization runs.
            base.AddItems(GetBuilders().Select(b => b.Build(LocalizationRegistry)).ToArray().Concat());
            base.Initialize();
        }

        protected abstract IEnumerable<GroupPropertyBuilderBase> GetBuilders();
    }
}
