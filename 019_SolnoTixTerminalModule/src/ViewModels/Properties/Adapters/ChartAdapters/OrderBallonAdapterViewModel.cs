/*
 * Shared base for order-balloon adapters that adds border and label colour editors to the property
 * list and then runs the base initialization. Each editor shows the balloon's own colour, or the
 * template colour when the balloon's is null. Edits are written back through UpdateColor.
 */
using GALVENO.Services.Localization;
using IxneDor.Interfaces.Localization;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Charts.Templates.Interfaces;
using SolnoTix.UI.ViewModels.Properties;
using SolnoTix.UI.ViewModels.Properties.Helpers;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Adapters.ChartAdapters
{
    public abstract class OrderBallonAdapterViewModel<T> : BalloonObjectAdapterViewModel<T, IBalloonTemplate>
        where T : OrderBalloon
    {
        #region Constructors

        protected OrderBallonAdapterViewModel(ILocalizationRegistry localizationRegistry) : base(localizationRegistry)
        {
        }

        #endregion

        #region Overrides

        public override void Initialize()
        {
            // The getter and setter lambdas read Model and Template only when an item is shown or
            // edited. Both must therefore be set by then, not necessarily when Initialize runs.
            AddItems(
                new ColorPropertyItem(
                    LocalizationRegistry,
                    () => (Model.BorderColor ?? Template.BorderColor).ToModel(),
                    value => UpdateColor(value, c => Model.BorderColor = c),
                    "ChartPropertiesConstants_Common_BorderColor"),
                new ColorPropertyItem(
                    LocalizationRegistry,
                    () => (Model.LabelColor ?? Template.LabelColor).ToModel(),
                    value => UpdateColor(value, c => Model.LabelColor = c),
                    "ChartPropertiesConstants_Trading_LabelColor"));

            base.Initialize();
        }

        #endregion
    }
}
