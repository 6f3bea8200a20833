/*
 * Base view factory for chart views that registers two shared panels: the chart template list,
 * whose view and model come from the container, and the data inspection panel, built by a factory
 * method. The inspection model gets the event aggregator, the localization registry and the
 * container's ICommonPropertyRegistry. It is then wrapped in a dockable view model before its view
 * is created.
 */
using System.Windows;
using System.Windows.Controls;
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using GALVENO.UI.Core;
using GALVENO.UI.Docking;
using SolnoTix.UI.ViewModels;
using SolnoTix.UI.Views;
using Prism.Events;
using LightInject;
using SolnoTix.UI.ViewModels.InstrumentChart;

namespace SolnoTix.UI.Business.Docking
{
    public abstract class ChartViewFactoryBase : ViewFactoryBase
    {
        protected ChartViewFactoryBase(IContainer container, ILogger logger, IEventAggregator eventAggregator, ILocalizationRegistry localizationRegistry)
            : base(container, logger, eventAggregator, localizationRegistry)
        {
            // The template list panel and its model are built by the container.
            Container.Register<ChartTemplateListViewModel>();
            Container.Register<ChartTemplateListView>();
            RegisterView<ChartTemplateListView>(CommonViews.ChartTemplateList);
            // Unlike the template list, data inspection is built by CreateDataInspection rather
            // than resolved from the container.
            Register(CommonViews.DataInspection, CreateDataInspection);
        }

        private Control CreateDataInspection()
        {
            var model = new DataInspectionViewModel(EventAggregator, LocalizationRegistry, Container.GetInstance<ICommonPropertyRegistry>());

            // The title is a localization key; the panel is 300 wide and of the default height.
            return new DataInspectionView(CreateDockableViewModel(model, "DataInspection_Title", 300, GALVENO.UI.ViewModels.Panels.ContentDockableViewModel.DefaultHeight));
        }
    }
}
