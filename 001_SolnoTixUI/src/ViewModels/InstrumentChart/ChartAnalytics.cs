/*
 * Builds analytics events for chart interactions and the chart-options text they carry. Four small
 * subclasses fix the action text and pass the chart view model to ChartAnalytics, which copies the
 * title, period, chart type and options string into get-only properties once, at construction. The
 * options string comes from GetChartOptions, which walks visible layers, indicator and
 * trading-system names, remaining chart object types and two show/hide flags in a fixed order.
 * Only the opened event supplies a label, the origin's name, and the others fall back to the chart
 * title.
 */
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Services.Analytics;
using SolnoTix.Charts.Enums;
using SolnoTix.Services.Origins;
using System.Collections.Generic;
using System.Linq;

namespace SolnoTix.UI.ViewModels.InstrumentChart
{
    public class ChartOpenedAnalytics : ChartAnalytics
    {
        /// <summary>
        /// The label here is the origin's name, so the title reaches the event only through Name.
        /// </summary>
        public ChartOpenedAnalytics(IInstrumentChartViewModel model, Origin origin)
            :base("Opened", model, origin.OriginName())
        {
            
        }
    }
    
    public class ChartCustomizedAnalytics : ChartAnalytics
    {
        public ChartCustomizedAnalytics(IInstrumentChartViewModel model)
            :base("Chart Customization", model)
        {
            
        }
    }

    public class PrintChartAnalytics : ChartAnalytics
    {
        public PrintChartAnalytics(IInstrumentChartViewModel model)
            : base("Print", model)
        {

        }
    }

    public class SaveAsImageChartAnalytics : ChartAnalytics
    {
        public SaveAsImageChartAnalytics(IInstrumentChartViewModel model)
            : base("Save As Image", model)
        {

        }
    }

    public partial class ChartAnalytics : EventAnalytics
    {
        public string Name { get; }
        public PeriodType Period { get; }
        public ChartType ChartType { get; }
        public string ChartOptions { get; }

        /// <summary>
        /// A chart interaction event; the label defaults to the chart's title. Name, period, chart
        /// type and options are read from the model when the event is made.
        /// </summary>
        public ChartAnalytics(string action, IInstrumentChartViewModel model, string label = null)
            : base(action, label ?? model.Title, AnalyticsCategory.ChartInteractions, AnalyticsScreen.ChartInteractions)
        {
            // Values are read once, so later changes to the chart do not alter an event already
            // made.
            this.Name = model.Title;
            this.Period = model.Period;
            this.ChartType = model.ChartTypeService.ChartType;
            this.ChartOptions = model.GetChartOptions();
        }
    }
    
    public static partial class InstrumentChartViewModelExtensions
    {
        public static string GetChartOptions(this IInstrumentChartViewModel model)
        {
            // Joins the lazily produced names with commas and no spaces. With positions and alerts
            // visible, nothing else present and the cross hair shown, the result is "Show
            // Positions,Show Alerts,Cross Hair". When nothing applies, the result is an empty
            // string.
            return string.Join(",", GetChartOptionsArray(model));
        }

        /// <summary>
        /// The order of the yields below fixes the order of names in the joined string.
        /// </summary>
        private static IEnumerable<string> GetChartOptionsArray(IInstrumentChartViewModel model)
        {
            if (model.Template.VisibleLayers.Contains(ChartLayerType.Positions))
            {
                yield return "Show Positions";
            }

            if (model.Template.VisibleLayers.Contains(ChartLayerType.PendingOrders))
            {
                yield return "Show Orders";
            }

            if (model.Template.VisibleLayers.Contains(ChartLayerType.PriceAlerts))
            {
                yield return "Show Alerts";
            }

            foreach (var indicatorAdapter in model.IndicatorRunner.GetAllIndicators())
            {
                yield return GetAlgorithmName(indicatorAdapter);
            }

            foreach (var tradingSystemAdapter in model.TradingSystemRunner.GetAllIndicators())
            {
                yield return GetAlgorithmName(tradingSystemAdapter);
            }

            // Algorithm objects and balloons are excluded, since algorithms are already listed by
            // name above. Each other object yields its runtime type name, so two objects of one
            // type put that name in twice.
            var objects = model.Objects.Where(d => !(d is AlgorithmObjectBase) && !(d is BalloonObject));

            foreach (var chartObject in objects)
            {
                yield return chartObject.GetType().Name;
            }

            if (model.Template.AppearanceTemplates.ShowHide.ShowCrossHair)
            {
                yield return "Cross Hair";
            }

            if (model.Template.AppearanceTemplates.ShowHide.ShowQuotesPanel)
            {
                yield return "Quotes Panel";
            }
        }

        private static string GetAlgorithmName(IAlgorithmAdapter adapter)
        {
            return adapter.Name;
        }
    }
}
