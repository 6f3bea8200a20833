/*
 * Declares a chart-specific interaction service interface with no members of its own, and a class
 * that implements it by inheriting InteractionService. The class adds no behaviour, so anything
 * resolved as IChartInteractionService acts exactly as the base interaction service.
 */
using System.Windows;
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using GALVENO.Services;
using GALVENO.UI.Interfaces;
using SolnoTix.Controls;
using SolnoTix.Controls.Services;
using Prism.Events;
using Point = System.Windows.Point;

namespace SolnoTix.Charts.Services
{
    public interface IChartInteractionService : IInteractionService
    {
    }

    public class ChartInteractionService : InteractionService, IChartInteractionService
    {
        /// <summary>
        /// Passes all eight dependencies to the base constructor unchanged and adds no logic of its
        /// own.
        /// </summary>
        public ChartInteractionService(
            IContainer container,
            ILocalizationRegistry localizationRegistry,
            ILogger logger,
            IDispatcher dispatcher,
            IEventAggregator eventAggregator,
            IWindowsManager windowsManager,
            IApplication application,
            IWebClient webClient)
            : base(container, localizationRegistry, logger, dispatcher, eventAggregator, windowsManager, application, webClient)
        {
        }
    }
}
