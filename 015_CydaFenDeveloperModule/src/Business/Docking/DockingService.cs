/*
 * Adds code-editor and data-chart handling on top of the shared chart docking service. OpenChart
 * and FindEditorPanel look up panels by a view type plus a state that carries an id, and OpenChart
 * opens a new document only when no matching pane is found. The close overrides treat panes whose
 * DataContext is an AlgoEditorViewModel specially. A dirty editor needs confirmation, and a
 * Yes/No/Cancel prompt decides whether to save, discard or keep the pane. The explicit interface
 * members pass IStudioDockingService calls through to the inherited methods.
 */
using IxneDor.Enums;
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using GALVENO.UI.Core;
using GALVENO.UI.Docking;
using GALVENO.UI.Interfaces;
using SolnoTix.UI.Business.Docking;
using CydaFen.DeveloperModule.Business.QuoteStorage;
using CydaFen.DeveloperModule.Core;
using CydaFen.DeveloperModule.ViewModels;
using CydaFen.DeveloperModule.ViewModels.InstrumentChart;
using SolnoTix.Algo.Core.Interfaces;
using System;
using System.Windows;
using System.Windows.Controls;
using Prism.Events;
using Telerik.Windows.Controls;

namespace CydaFen.DeveloperModule.Business.Docking
{
    public class DockingService : ChartDockingService, IStudioDockingService
    {
        private readonly ILocalizationRegistry _localizationRegistry;

        public DockingService(
            Func<IViewFactory> viewFactory,
            IEventAggregator eventAggregator,
            IInteractionService interactionService,
            ILocalizationRegistry localizationRegistry,
            ILogger logger)
            : base(viewFactory, eventAggregator, logger, interactionService)
        {
            if (interactionService == null)
                throw new ArgumentNullException(nameof(interactionService));

            _localizationRegistry = localizationRegistry;
        }

        /// <summary>
        /// When FindPanel finds a pane for this series id, that pane is reused; otherwise a new
        /// document is opened. Either way the pane is activated before its model is read as
        /// DataChartViewModel, which relies on ViewFactory registering DataChartView for
        /// CommonViews.Chart.
        /// </summary>
        public IDataChartViewModel OpenChart(DataSeries series)
        {
            var state = DataChartState.Create(series.SeriesId);
            var pane = FindPanel(state) ?? OpenDocument(state);
            ActivateView(pane.GetPanelId());
            return pane.GetModel<DataChartViewModel>();
        }

        ///<summary>
        ///   If view is not open nothing is returned
        ///</summary>
        public IAlgoEditorViewModel FindEditorPanel(ICodePackage package)
        {
            // Indicator packages map to the indicator editor and every other package type maps to
            // the trading-system editor. The package id in the state tells apart editors of the
            // same type, since several may be open at once.
            var info = new PanelInfo(package.Type == PackageType.Indicator ? StudioViews.IndicatorEditor : StudioViews.TradingSystemEditor, new CodePackageViewModelState { Id = package.Id });
            return FindPanel(info)?.GetModel<AlgoEditorViewModel>();
        }

        protected override bool IsConfirmationRequired(object view)
        {
            // The view must be a WPF Control or this cast throws. Editors ask for confirmation
            // only while they hold unsaved changes; any other view falls back to the base rule.
            var algoEditor = ((System.Windows.Controls.Control)view).DataContext as AlgoEditorViewModel;

            return algoEditor == null
                ? base.IsConfirmationRequired(view)
                : algoEditor.IsDirty;
        }

        protected override bool IsCloseAborted(object view)
        {
            var algoEditor = ((System.Windows.Controls.Control)view).DataContext as AlgoEditorViewModel;

            if (algoEditor == null)
            {
                return base.IsCloseAborted(view);
            }

            // The localized question is formatted with the editor title as its single argument.
            var message = string.Format(_localizationRegistry.CurrentProvider.GetString("CloseCodePackage_Question"), algoEditor.Title);
            var result = InteractionService.ShowMessageBox(message,
                MessageBoxImage.Question,
                MessageBoxButton.YesNoCancel);

            // Returning true keeps the pane open. Cancel keeps it, No lets it close without
            // saving, and Yes runs the editor's SaveCommand and then lets it close.
            if (result == MessageBoxResult.Cancel)
            {
                return true;
            }
            if (result == MessageBoxResult.No)
            {
                return false;
            }
            algoEditor.SaveCommand.Execute();
            return false;
        }

        protected override bool IsMultipleInstancesAllowed(PanelInfo info)
        {
            // Indicator editors, trading-system editors and charts may be open more than once, in
            // addition to whatever the base already allows.
            return base.IsMultipleInstancesAllowed(info) ||
                   info.ViewType == StudioViews.IndicatorEditor ||
                   info.ViewType == StudioViews.TradingSystemEditor ||
                   info.ViewType == CommonViews.Chart;
        }

        /// <summary>
        /// These explicit members expose the inherited OpenDocument, FindPanel and CanClose through
        /// IStudioDockingService without changing their behavior.
        /// </summary>
        RadPane IStudioDockingService.OpenDocument(PanelInfo info)
        {
            return OpenDocument(info);
        }

        RadPane IStudioDockingService.FindPanel(PanelInfo info)
        {
            return FindPanel(info);
        }

        bool IStudioDockingService.CanClose()
        {
            return CanClose();
        }
    }
}
