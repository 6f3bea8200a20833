/*
 * Builds the chart properties dialog as a sequence of group builders for appearance, labels,
 * layers, chart types, chart objects, and the indicators and trading systems attached to the
 * chart. The adapter holds the chart view model in Model and keeps a list item factory that is
 * passed only to the appearance group. GetBuilders is a lazy iterator, so Model must be set, with
 * a Template that is a ChartTemplate, by the time the builders are enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Interfaces;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.Implementation;
using SolnoTix.UI.ViewModels.InstrumentChart;
using SolnoTix.UI.ViewModels.Properties.Adapters;
using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties;
using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.Appearance;
using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.ChartObjects;
using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.ChartTypes;
using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.Trading;
using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.PropertyBuilders;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties
{
    public class ChartPropertiesAdapterViewModel : BuilderPropertyAdapterViewModel, IModelPropertyAdapter<InstrumentChartViewModelBase>
    {
        private readonly IListItemFactory _listItemFactory;
        
        public InstrumentChartViewModelBase Model { get; set; }

        public ChartPropertiesAdapterViewModel(ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator, IListItemFactory listItemFactory)
            : base(localizationRegistry, eventAggregator)
        {
            // The appearance group needs the factory, so a missing factory is rejected when the
            // adapter is constructed rather than when the dialog is built.
            if(listItemFactory == null)
                throw new ArgumentNullException("listItemFactory");

            _listItemFactory = listItemFactory;
            
            DialogWidth = 700;
            DialogHeight = 550;
        }

        protected override IEnumerable<GroupPropertyBuilderBase> GetBuilders()
        {
            var template = Model.Template as ChartTemplate;

            yield return new AppearanceGroupPropertyBuilder(template.AppearanceTemplates, _listItemFactory);
            yield return new LabelsGroupPropertyBuilder(template.LabelsTemplates, Model.ChartTypeService);
            yield return new LayersGroupPropertyBuilder(template);
            yield return new ChartTypesGroupPropertyBuilder(template.ChartTypes);
            yield return new ChartObjectsGroupPropertyBuilder(template.ChartObjects);

            // Only names are passed to this builder and the next one. They are copied into arrays
            // when enumeration reaches each builder, so those arrays do not follow later changes
            // to the running indicators or trading systems.
            yield return new AttachedIndicatorsGroupPropertyBuilder( Model.IndicatorRunner.GetAllIndicators().Select(e => e.Name).ToArray());
            yield return new AttachedTradingSystemsGroupPropertyBuilder(Model.TradingSystemRunner.GetAllIndicators().Select(e => e.Name).ToArray());
        }
    }
}
