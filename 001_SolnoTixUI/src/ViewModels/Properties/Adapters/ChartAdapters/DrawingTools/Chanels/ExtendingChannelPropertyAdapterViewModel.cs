/*
 * Base adapter for channels whose lines can be extended. Initialize runs the alert setup, then the
 * subclass's channel items, then the extending item, and only after that the line source and line
 * items added by the base classes.
 */
using GALVENO.Services.Localization;
using IxneDor.Interfaces.Localization;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Channels;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Chanels
{
    public abstract class ExtendingChannelPropertyAdapterViewModel<TObject, TTemplate>
        : ChannelObjectPropertyAdapterViewModel<TObject, TTemplate>
        where TTemplate : IExtendingChannelTemplate
        where TObject : ExtendingChannelBase
    {
        protected ExtendingChannelPropertyAdapterViewModel(ILocalizationRegistry localizationRegistry) : base(localizationRegistry)
        {

        }

        /// <summary>
        /// Empty hook that subclasses override to add their own items during Initialize; overrides
        /// run before the extending item is added.
        /// </summary>
        protected virtual void AddChanellItems()
        {

        }

        public override void Initialize()
        {
            // The alert setup runs first, ahead of any item added here or by a subclass.
            InitializeAlert(Model);

            AddChanellItems();
 
            // Shows Model.Extending, or Template.Extending when that is null, and writes only to
            // the model.
            AddItems(new LineExtendingsPropertyItem(
                LocalizationRegistry,
                () => Model.Extending ?? Template.Extending,
                (value) => Model.Extending = value,
                "ChartPropertiesConstants_ChartObjects_LineExtending"));

            // Base initialization comes last, so the line source item and base items are added
            // after this class's items.
            base.Initialize();
        }
    }
}
