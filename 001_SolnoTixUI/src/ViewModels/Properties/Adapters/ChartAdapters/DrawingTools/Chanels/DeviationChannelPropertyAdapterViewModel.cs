/*
 * Base adapter for deviation channels that adds an editor for the channel's deviation on top of
 * the extending channel editors. Concrete subclasses supply the localization key for the deviation
 * label.
 */
using GALVENO.Services.Localization;
using IxneDor.Interfaces.Localization;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Chanels
{
    public abstract class DeviationChannelPropertyAdapterViewModel<TObject, TTemplate>
        : ExtendingChannelPropertyAdapterViewModel<TObject, TTemplate>
        where TTemplate : IDeviationChannelTemplate
        where TObject : DeviationChannelBase
    {
        #region properties

        /// <summary>
        /// Localization key used as the label of the deviation editor; it differs between channel
        /// kinds.
        /// </summary>
        protected abstract string DeviationKey { get; }

        #endregion

        #region constructors, destructors

        protected DeviationChannelPropertyAdapterViewModel(ILocalizationRegistry localizationRegistry) : base(localizationRegistry)
        {
        }

        #endregion

        /// <summary>
        /// Runs when the extending channel adapter asks for channel-specific items during
        /// Initialize.
        /// </summary>
        protected override void AddChanellItems()
        {
            // The base channel items are added first, before the deviation item.
            base.AddChanellItems();

            // Shows Model.Deviation, or Template.Deviation when that is null, and writes back to
            // the model only; values run from 0.01 to 100 in steps of 0.01, shown with two
            // decimals, so 1.5 displays as 1.50.
            AddItems(new NumericPropertyItem(LocalizationRegistry,
                    () => Model.Deviation ?? Template.Deviation,
                    (value) => Model.Deviation = value,
                    DeviationKey)
                {
                    MinValue = .01,
                    MaxValue = 100,
                    Increment = 0.01,
                    FormatInfo = DataFormatter.GetNumberFormat(2)
                });
        }
    }
}
