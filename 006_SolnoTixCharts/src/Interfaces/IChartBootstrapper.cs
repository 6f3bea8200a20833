/*
 * Exposes, as one object, the services a chart works with, from Prism event aggregation and
 * context menus to bars, extremas, zoom and display settings. It extends IDisposable, so whoever
 * holds it is expected to call Dispose when finished with the chart.
 */
using System;

using SolnoTix.Charts.ContextMenus;

using Prism.Events;

namespace SolnoTix.Charts.Interfaces
{
    public interface IChartBootstrapper : IDisposable
    {
        IEventAggregator EventAggregator { get; }
        IContextMenuProvider ContextMenuProvider { get; }
        ITemplateService TemplateService { get; }
        IDrawRequestor DrawingRequestor { get; }
        IChartTypeService ChartTypeService { get; }
        IBarService BarService { get; }
        IExtremasCalculator ExtremasCalculator { get; }
        IEventHandlerService EventHandlerService { get; }
        ITradeTextBuilder TradeTextBuilder { get; }
        IZoomService ZoomService { get; }
        IDisplaySettingsService DisplaySettingsService { get; }
    }
}
