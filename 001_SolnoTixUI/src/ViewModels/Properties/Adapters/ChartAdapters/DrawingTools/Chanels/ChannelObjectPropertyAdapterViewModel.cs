/*
 * Base adapter for channel drawing objects that adds a line source editor before handing over to
 * the line adapter's initialization. The editor shows the object's own value or, when that is
 * null, the template default, and writes only to the object.
 */
using GALVENO.Services.Localization;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Templates;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Lines;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Chanels
{
    public abstract class ChannelObjectPropertyAdapterViewModel<TObject, TTemplate>
        : ChartLinePropertyAdapterViewModel<TObject, TTemplate>
        where TTemplate : IChannelObjectTemplate
        where TObject : ChannelObjectBase
    {
        protected ChannelObjectPropertyAdapterViewModel(ILocalizationRegistry localizationRegistry) : base(localizationRegistry)
        {

        }

        public override void Initialize()
        {
            // Reading falls back to Template.LineSource when Model.LineSource is null; a write
            // always sets Model.LineSource, so the template default is never changed from here.
            AddItems(
                new LineSourcesPropertyItem(
                    LocalizationRegistry,
                    () => Model.LineSource ?? Template.LineSource,
                    value => Model.LineSource = value,
                    "ChartPropertiesConstants_ChartObjects_Channels_LineSource"));

            // The item is added before base.Initialize, so it already exists when the base
            // prepares its groups.
            base.Initialize();
        }
    }
}
