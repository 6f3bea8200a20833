/*
 * A Prism module that registers this library's types in a LightInject container when the module is
 * initialized. Initialize first registers type-name redirects, then dialog views built from a
 * runtime argument, then view models, and last three services. Each of those services is created
 * once per container. All registrations go to the container passed to the constructor, so they
 * only help resolutions made after Initialize has run.
 */
using System;
using IxneDor.Core;
using IxneDor.Helpers;
using IxneDor.Interfaces;
using GALVENO.UI.Docking;
using SolnoTix.Controls.GridView;
using SolnoTix.Controls.Views;
using SolnoTix.UI.Views.Dialogs;
using LightInject;
using Prism.Modularity;
using GALVENO.UI.Views;

namespace SolnoTix.Controls
{
    public class Module : IModule
    {
        private readonly IContainer _container;

        public Module(IContainer container)
        {
            // A null container is rejected here, so the registration methods can use _container
            // without checks.
            if (container == null)
                throw new ArgumentNullException("container");
            _container = container;
        }

        /// <summary>
        /// Uses TypeHelper to map several assembly-qualified type names onto EmptyState and
        /// GridState, so text naming any of them resolves to the current type. It is public and
        /// static, so it can be called without a module instance.
        /// </summary>
        public static void RegisterTypeRedirects()
        {
            // Two names map to EmptyState and three to GridState; the same short name is listed
            // under different assemblies.
            TypeHelper.Register("SolnoTix.UI.Business.WorkSpace.EmptyState, SolnoTix.UI", typeof(EmptyState));
            TypeHelper.Register("CI.UI.Docking.EmptyState, SolnoTix.Controls", typeof(EmptyState));
            TypeHelper.Register("SolnoTix.Controls.GridState, SolnoTix.Controls", typeof(GridState));
            TypeHelper.Register("SolnoTix.UI.GridState, SolnoTix.UI", typeof(GridState));
            TypeHelper.Register("SolnoTix.UI.GridState, CI.UI", typeof(GridState));
        }

        public void Initialize()
        {
            RegisterTypeRedirects();
            RegisterViews();
            RegisterViewModels();

            // PerContainerLifetime hands every resolution from this container the same instance of
            // each of these three services.
            _container.Register<IWindowsManager, WindowsManager>(new PerContainerLifetime());
            _container.Register<SolnoTix.UI.Business.ChartTemplates.IChartTemplateService, SolnoTix.UI.Business.ChartTemplates.ChartTemplateService>(new PerContainerLifetime());
            _container.Register<GALVENO.UI.Interfaces.ICurrentProcessManager, GALVENO.UI.Core.CurrentProcessManager>(new PerContainerLifetime());
        }

        private void RegisterViews()
        {
            // In this LightInject overload, the first type argument is the factory's parameter and
            // the second is the service. Resolving AboutView with a dialog view model as the
            // argument passes that model to the view's constructor, and the lines below follow the
            // same pattern.
            _container.Register<GALVENO.UI.Interfaces.IDialogViewModel, AboutView>((factory, value) => new AboutView(value));
            _container.Register<GALVENO.UI.Interfaces.IDialogViewModel, MultiCommandDialogView>((factory, value) => new MultiCommandDialogView(value));
            _container.Register<GALVENO.UI.Interfaces.IDialogViewModel, BusyIndicatorView>((factory, value) => new BusyIndicatorView(value));
            _container.Register<GALVENO.UI.Interfaces.IDialogViewModel, GALVENO.UI.Views.TextView>((factory, value) => new GALVENO.UI.Views.TextView(value));
            // CefView is the one view here whose argument type is CefViewModel rather than
            // IDialogViewModel.
            _container.Register<GALVENO.UI.ViewModels.Dialogs.CefViewModel, CefView>((factory, value) => new CefView(value));
            _container.Register<GALVENO.UI.Interfaces.IDialogViewModel, SolnoTix.UI.Views.DownloadFileView>((factory, value) => new SolnoTix.UI.Views.DownloadFileView(value));
            _container.Register<GALVENO.UI.Interfaces.IDialogViewModel, SolnoTix.UI.Dialogs.MessageBoxView>((factory, value) => new SolnoTix.UI.Dialogs.MessageBoxView(value));
            _container.Register<GALVENO.UI.Interfaces.IDialogViewModel, LoginView>((factory, value) => new LoginView(value));
            _container.Register<GALVENO.UI.Interfaces.IDialogViewModel, SaveChartTemplateConfirmationView>((factory, value) => new SaveChartTemplateConfirmationView(value));
            _container.Register<GALVENO.UI.Interfaces.IDialogViewModel, NamePromptView>((factory, value) => new NamePromptView(value));
            _container.Register<GALVENO.UI.Interfaces.IDialogViewModel, AttachedIndicatorsView>((factory, value) => new AttachedIndicatorsView(value));
            _container.Register<GALVENO.UI.Interfaces.IDialogViewModel, AttachedTradingSystemsView>((factory, value) => new AttachedTradingSystemsView(value));
            _container.Register<GALVENO.UI.Interfaces.IDialogViewModel, SelectItemView>((factory, value) => new SelectItemView(value));
            _container.Register<GALVENO.UI.Interfaces.IDialogViewModel, IndicatorPropertiesView>((factory, value) => new IndicatorPropertiesView(value));
            _container.Register<GALVENO.UI.Interfaces.IDialogViewModel, TradingSystemEventsView>((factory, value) => new TradingSystemEventsView(value));
            _container.Register<GALVENO.UI.Interfaces.IDialogViewModel, TradingSystemPropertiesView>((factory, value) => new TradingSystemPropertiesView(value));
            _container.Register<GALVENO.UI.Interfaces.IDialogViewModel, ScaleSettingsView>((factory, value) => new ScaleSettingsView(value));
            _container.Register<GALVENO.UI.Interfaces.IDialogViewModel, ObjectView>((factory, value) => new ObjectView(value));
            _container.Register<GALVENO.UI.Interfaces.IDialogViewModel, DisclaimerView>((factory, value) => new DisclaimerView(value));
            _container.Register<GALVENO.UI.Interfaces.IDialogViewModel, SelectedItemsView>((factory, value) => new SelectedItemsView(value));
            _container.Register<GALVENO.UI.Interfaces.IDialogViewModel, TradingSystemPropertiesOnlyView>((factory, value) => new TradingSystemPropertiesOnlyView(value));
        }

        /// <summary>
        /// Concrete types are registered without a lifetime, which in LightInject means transient,
        /// so each resolution creates a new instance.
        /// </summary>
        private void RegisterViewModels()
        {
            _container.Register<DropIndicationDetails>();
            _container.Register<GALVENO.UI.ViewModels.Dialogs.ErrorViewModel>();
            _container.Register<GALVENO.UI.ViewModels.TextViewModel>();
            _container.Register<GALVENO.UI.ViewModels.Dialogs.CefViewModel>();
            _container.Register<GALVENO.UI.ViewModels.Dialogs.AboutViewModel>();
            _container.Register<GALVENO.UI.ViewModels.Dialogs.DialogViewModel>();
            _container.Register<GALVENO.UI.ViewModels.Dialogs.MultiCommandDialogViewModel>();
            _container.Register<GALVENO.UI.ViewModels.Dialogs.MessageBoxViewModel>();
            // Registered under an interface, so callers resolve IBusyIndicatorViewModel and
            // receive BusyIndicatorViewModel.
            _container.Register<GALVENO.UI.Interfaces.IBusyIndicatorViewModel, GALVENO.UI.ViewModels.Dialogs.BusyIndicatorViewModel>();
            _container.Register<SolnoTix.UI.ViewModels.Dialogs.ObjectViewModel>();

            // The models of a chart's add, properties and events dialogs for indicators and trading
            // systems, and of its template name and template properties dialogs; both shells open them
            // from their charts and their template list.
            _container.Register<SolnoTix.UI.ViewModels.Indicators.AddIndicatorViewModel>();
            _container.Register<SolnoTix.UI.ViewModels.Indicators.AddTradingSystemViewModel>();
            _container.Register<SolnoTix.UI.ViewModels.Indicators.TradingSystemEventsViewModel>();
            _container.Register<SolnoTix.UI.ViewModels.Indicators.Properties.IndicatorPropertiesViewModel>();
            _container.Register<SolnoTix.UI.ViewModels.Indicators.Properties.TradingSystemPropertiesViewModel>();
            _container.Register<SolnoTix.UI.ViewModels.Dialogs.ChartTemplateNameViewModel>();
            // Like the busy indicator, this adapter is resolved through its interface.
            _container.Register<SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.IChartTemplatePropertyAdapterViewModel, SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.ChartTemplatePropertyAdapterViewModel>();
        }
    }
}
