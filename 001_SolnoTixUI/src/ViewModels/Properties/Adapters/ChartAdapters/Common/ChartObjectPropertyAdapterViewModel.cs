/*
 * Base for dialogs that edit a chart object's properties, linking the object to its chart, that
 * chart's template service and a template fetched lazily through the abstract GetTemplate.
 * DecimalPlaces, Templates and InitializeAlert read ChartModel or TemplateService, which
 * AttachToChart sets, so it must run before them; a GetTemplate that reads Templates has the same
 * need on its first Template access. InitializeAlert adds alert items only when the object holds
 * an alert and the chart is an alert runtime.
 */
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.Common
{
    using System;
    using System.Drawing;
    using System.Linq;

    using IxneDor.Interfaces.Localization;
    using GALVENO.UI.Helpers;
    using GALVENO.UI.Interfaces;
    using GALVENO.UI.ViewModels.Properties;
    using GALVENO.UI.ViewModels.Properties.PropertyItems;
    using Charts.ChartObjects;
    using Charts.Interfaces;
    using Charts.Templates.ChartObjects;
    using PropertyItems;
    using Charts.Templates.Interfaces;
    using Helpers;

    public abstract class ChartObjectPropertyAdapterViewModel<TObject, TTemplate>
        : ModelPropertyAdapter<TObject>, IChartObjectPropertyAdapterViewModel<TObject>
    {
        #region constants

        private const string DialogTitleKey = "ChartInstrumentProperty_Title";

        private const string AlertConditionKey = "ChartInstrumentProperty_Alert_Condition";

        private const string CommentKey = "ChartInstrumentProperty_Alert_Comment";

        private const string SignalSourceKey = "Chart_Alerts_SignalSource";

        #endregion constants

        #region fields

        /// <summary>
        /// GetTemplate runs only on the first Template read and its result is reused. If it throws,
        /// Lazy keeps that exception and rethrows it on later reads.
        /// </summary>
        private readonly Lazy<TTemplate> _template;

        /// <summary>
        /// Filled on the first Templates read and never cleared, so a later AttachToChart with
        /// another chart keeps the earlier templates.
        /// </summary>
        private IChartObjectTemplates _chartObjectTemplates;

        #endregion fields

        #region template

        protected abstract TTemplate GetTemplate();

        /// <summary>
        /// Gets template for <see cref="TObject"/> 
        /// </summary>
        protected TTemplate Template
        {
            get { return _template.Value; }
        }

        #endregion template

        /// <summary>
        /// Source of the chart where <see cref="TObject"/> is attached
        /// </summary>
        protected IInstrumentChartViewModel ChartModel { get; private set; }

        /// <summary>
        /// Gets service for creating/retrieving templates for charts and chart objects
        /// </summary>
        protected ITemplateService TemplateService { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="localizationRegistry">Localization registry</param>
        protected ChartObjectPropertyAdapterViewModel(ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry, null)
        {
            IsSubGroupVisible = false;
            // NaN is the WPF value for an unset size, so with SizeToContent the dialog takes its
            // size from its content.
            DialogHeight = Double.NaN;
            DialogWidth = Double.NaN;
            SizeToContent = true;
            // Passing the method group defers the virtual GetTemplate call until after
            // construction, when derived fields and TemplateService can be set.
            _template = new Lazy<TTemplate>(GetTemplate);
        }

        /// <summary>
        /// Initializes and creates property items with data from <see cref="TObject"/> 
        /// </summary>
        public virtual void AttachToChart(IInstrumentChartViewModel model)
        {
            ChartModel = model;
            // The template service comes from the chart's own service locator, so each chart
            // object uses the services of the chart it is attached to.
            TemplateService = model.ServiceLocator.Resolve<ITemplateService>();
        }

        protected override string KeyTitle
        {
            get { return DialogTitleKey; }
        }

        /// <summary>
        /// Gets decimal places count for values
        /// </summary>
        protected int DecimalPlaces
        {
            // Taken from the chart's market, so it throws until AttachToChart has set ChartModel.
            get { return ChartModel.Market.PriceDecimalPlaces; }
        }

        #region colors

        protected ColorModel GetColor(System.Nullable<System.Drawing.Color> color)
        {
            return ModelHelper.ToModel(color);
        }

        /// <summary>
        /// A null model is ignored and leaves the target color unchanged; otherwise the color is
        /// converted to a System.Drawing color and passed to the setter.
        /// </summary>
        protected void UpdateColor(ColorModel value, System.Action<Color> setter)
        {
            if (value == null)
                return;

            setter(value.Color.ToDrawingColor());
        }

        #endregion colors

        #region templates

        protected IChartObjectTemplates Templates
        {
            // Fetched from TemplateService on first use and then reused.
            get { return _chartObjectTemplates ?? (_chartObjectTemplates = TemplateService.GetChartObjectTemplates()); }
        }

        #endregion templates

        #region other helpers

        protected void InitializeAlert(IChartObject chartObject)
        {
            var holder = chartObject as IAlertHolder;
            var runtime = ChartModel as IAlertRuntime;
            // No alert items are added when the object cannot hold an alert or the chart is not an
            // alert runtime.
            if (holder == null || runtime == null)
                return;

            // First signal source for the object's frame, or the default if there is none. It is
            // shown while the alert has no source of its own.
            var defaultSource = runtime.GetSources(chartObject.FrameId).FirstOrDefault();

            var alert = holder.Alert;
            // A holder with no alert also gets no items.
            if (alert == null)
                return;

            // The alert template taken from the chart template supplies the NullValue for the
            // sound, recurrency and enabled items.
            var template = holder.GetAlertTemplate(TemplateService.GetTemplate());

            // Every getter and setter captures this alert instance, so edits go straight to the
            // object's alert. The group title item is passed last.
            AddItems(new TextPropertyItem(LocalizationRegistry, () => alert.Comment, value => alert.Comment = value, CommentKey),
                new SoundPropertyItem(LocalizationRegistry, () => alert.SoundName, value => alert.SoundName = value, "ChartInstrumentProperty_Alert_Sound")
                    {
                        NullValue = template.SoundName
                    },
                new AlertConditionPropertyItem(LocalizationRegistry, () => alert.Condition, value =>
                {
                    // A null condition from the item is ignored, keeping the current condition.
                    if (value != null) alert.Condition = value.Value;
                },
                    alert.SupportedConditions, AlertConditionKey),
                new AlertRecurrencyPropertyItem(LocalizationRegistry, () => alert.Recurrency, value => alert.Recurrency = value,
                    "ChartInstrumentProperty_Alert_Recurrency")
                    {
                        NullValue = template.Recurrency
                    },
                new AlertSignalSourcePropertyItem(LocalizationRegistry, chartObject.FrameId, runtime, () => alert.SignalSource ?? defaultSource,
                    value => alert.SignalSource = value,
                    SignalSourceKey),
                new YesNoPropertyItem(LocalizationRegistry, () => alert.IsEnabled, value => alert.IsEnabled = value,
                    "ChartInstrumentProperty_Alert_IsEnabledKey")
                    {
                        NullValue = template.IsEnabled
                    },
                new GroupTitlePropertyItem(LocalizationRegistry, "ChartInstrumentProperty_Alert"));
        }

        #endregion other helpers
    }
}
