/*
 * Exposes an Andrews pitchfork's settings in the property grid. It names the group and takes its
 * defaults from the pitchfork entry in the channel-object templates. It also adds one
 * label-visibility toggle ahead of the items the Fibonacci base adds.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Fibonacci
{
    public class AndrewsPitchforkPropertyAdapterViewModel : FibonacciObjectPropertyAdapterViewModel<AndrewsPitchfork, IFibonacciTimeExtensionTemplate>
    {
        protected override string GroupTitleKey
        {
            get { return "ChartPropertiesConstants_ChartObjects_AndrewsPitchfork"; }
        }

        public AndrewsPitchforkPropertyAdapterViewModel(ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry)
        { }

        protected override IFibonacciTimeExtensionTemplate GetTemplate()
        {
            return Templates.ChannelObjects.AndrewsPitchfork;
        }

        public override void Initialize()
        {
            // This toggle is queued before base.Initialize runs. Its getter falls back to the
            // template's IsLabelsVisible while the model's value is null, and the setter writes
            // the model, so a choice overrides the template.
            AddItems(new[]
            {
                new ShowHidePropertyItem(LocalizationRegistry, () => Model.LabelVisiblity ?? Template.IsLabelsVisible, value => Model.LabelVisiblity = value, "ChartPropertiesConstants_ChartObjects_Labels")
            });
            base.Initialize();
        }
    }
}
