namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties
{
    using System.Linq;
    using System.Collections.Generic;

    using Prism.Events;

    using Algo.Attributes;
    using IxneDor.Helpers;
    using IxneDor.Interfaces.Localization;
    using Charts.Interfaces;
    using Charts.Services.Indicators.DTO;
    using Charts.Templates.Implementation;
    using ChartAdapters.PropertyBuilders;
    using PropertyBuilders;
    using Trading;

    /// <summary>
    /// Chart template dialog. Model must be set before the builders are enumerated.
    /// </summary>
    public class ChartTemplatePropertyAdapterViewModel 
        : BuilderPropertyAdapterViewModel
        , IChartTemplatePropertyAdapterViewModel
    {
        #region fields

        /// <summary>
        /// Initial width for the dialog
        /// </summary>
        internal const int DefaultWidth = 700;


        private readonly IListItemFactory _listItemFactory;

        #endregion fields

        /// <summary>
        /// Source model
        /// </summary>
        public ChartTemplate Model { get; set; }

        #region constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="localizationRegistry">Localization service</param>
        /// <param name="eventAggregator">Event aggregator service</param>
        /// <param name="listItemFactory">instance of <see cref="IListItemFactory"/></param>
        public ChartTemplatePropertyAdapterViewModel(ILocalizationRegistry localizationRegistry,
            IEventAggregator eventAggregator,
            IListItemFactory listItemFactory)
            : base(localizationRegistry, eventAggregator)
        {
            _listItemFactory = listItemFactory;

            DialogWidth = DefaultWidth;
        }

        #endregion constructors

        protected override IEnumerable<GroupPropertyBuilderBase> GetBuilders()
        {
            // Names are taken from attributes on each algorithm's type. If the type does not resolve
            // or has no attribute, the stored type name is used.
            var indicators = Model.Indicators.Select(e => GetName<IndicatorAttribute>(e)).ToArray();
            var tradingSystems = Model.TradingSystems.Select(e => GetName<TradingSystemAttribute>(e)).ToArray();

            // The order of the yield statements sets the order of the groups in the dialog.
            yield return new Appearance.AppearanceGroupPropertyBuilder(Model.AppearanceTemplates, _listItemFactory);
            yield return new LabelsGroupPropertyBuilder(Model.LabelsTemplates, null);

            yield return new LayersGroupPropertyBuilder(Model);
            yield return new ChartTypes.ChartTypesGroupPropertyBuilder(Model.ChartTypes);
            yield return new ChartObjects.ChartObjectsGroupPropertyBuilder(Model.ChartObjects);

            yield return new AttachedIndicatorsGroupPropertyBuilder(indicators);

            yield return new AttachedTradingSystemsGroupPropertyBuilder(tradingSystems);
        }

        /// <summary>
        /// Returns the attribute's Name, not the type name, so what is shown follows the attribute.
        /// Falls back to the stored type name when the type or attribute cannot be found.
        /// </summary>
        private string GetName<TA>(AlgorithmState state)
            where TA : AlgorithmAttribute
        {
            return TypeHelper.GetType(state.TypeName)
                ?.GetAttribute<TA>(false)
                ?.Name ?? state.TypeName;
        }
    }
}
