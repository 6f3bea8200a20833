/*
 * Builds WPF controls for docking panels from a table that maps each ViewType to a factory
 * delegate. Derived factories fill the table through RegisterView and Register, mostly with
 * delegates that resolve a control from the dependency container each time they run. CreateView
 * looks up the delegate and expects the control's DataContext to be a DockableViewModel. It stamps
 * that view model with the panel's type and id, then publishes a restore event so the saved panel
 * state reaches it.
 */
namespace GALVENO.UI.Docking
{
    using GALVENO.UI.Core;
    using GALVENO.UI.Events;
    using GALVENO.UI.Interfaces;
    using GALVENO.UI.ViewModels.Panels;
    using IxneDor.Interfaces;
    using IxneDor.Interfaces.Localization;
    using IxneDor.Logging;
    using IxneDor.Business.Storage;
    using Prism.Events;
    using System;
    using System.Collections.Generic;
    using System.Windows.Controls;
    using LightInject;

    public class ViewFactoryBase : IViewFactory
    {
        /// <summary>
        /// Keyed by ViewType; every registration method writes through the indexer, so registering
        /// a ViewType again replaces the earlier delegate.
        /// </summary>
        private readonly Dictionary<ViewType, Func<Control>> _factories = new Dictionary<ViewType, Func<Control>>();

        //--------------------------------------------------------------------------------------------------
        public ViewFactoryBase(IContainer container, ILogger logger, IEventAggregator eventAggregator, ILocalizationRegistry localizationRegistry)
            //--------------------------------------------------------------------------------------------------
        {
            EventAggregator = eventAggregator;
            LocalizationRegistry = localizationRegistry;
            Logger = logger;
            // Only the container is checked; the other three arguments are stored as given, before
            // this check runs.
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }

            Container = container;
        }

        protected ILocalizationRegistry LocalizationRegistry { get; }

        protected IEventAggregator EventAggregator { get; }

        protected ILogger Logger { get; }

        protected IContainer Container { get; }

        //--------------------------------------------------------------------------------------------------
        public Control CreateView(PanelInfo info, Workspace workspace)
            //--------------------------------------------------------------------------------------------------
        {
            // The Dictionary indexer throws KeyNotFoundException when no factory was registered
            // for this ViewType, so every panel type that can be restored must be registered
            // first.
            var control = _factories[info.ViewType] ();
            // Direct cast: a DataContext that is not a DockableViewModel throws
            // InvalidCastException, and a null DataContext fails on the next line.
            var vm = (DockableViewModel)control.DataContext;
            vm.SetViewInfo(info.ViewType, info.PanelId);
            // Publishing after SetViewInfo lets subscribers see the panel id and view type on the
            // view model while they apply info.State.
            EventAggregator.GetEvent<RestoreViewModelStateEvent>().Publish(new RestoreViewModelStateEventArgs(vm,info.State));
            return control;
        }

        //--------------------------------------------------------------------------------------------------
        public virtual Control CreateShell()
            //--------------------------------------------------------------------------------------------------
        {
            // Virtual so a derived factory can supply another shell; the resolved IShellView must
            // also be a Control or the cast throws.
            return (Control)Container.GetInstance<IShellView>();
        }

        //--------------------------------------------------------------------------------------------------
        protected ContentDockableViewModel CreateDockableViewModel(IViewModelBase content, string titleKey = null)
            //--------------------------------------------------------------------------------------------------
        {
            // ContentDockableViewModel prefixes titleKey with "Resources." and uses its default
            // width and height.
            return new ContentDockableViewModel(content, LocalizationRegistry, EventAggregator, titleKey);
        }

        //--------------------------------------------------------------------------------------------------
        protected ContentDockableViewModel CreateDockableViewModel(IViewModelBase content, string titleKey, double width, double height)
            //--------------------------------------------------------------------------------------------------
        {
            // A NaN width or height is replaced by ContentDockableViewModel's default for that
            // dimension.
            return new ContentDockableViewModel(content, LocalizationRegistry, EventAggregator, titleKey, width, height);
        }


        //--------------------------------------------------------------------------------------------------
        protected void RegisterView(ViewType viewType, Type type)
            //--------------------------------------------------------------------------------------------------
        {
            // The type is resolved on every call, not at registration; if the resolved instance is
            // not a Control, the delegate returns null.
            _factories[viewType] = () => Container.GetInstance(type) as Control;
        }

        //--------------------------------------------------------------------------------------------------
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
        protected void RegisterView<T>(ViewType viewType)
                  where T : Control
            //--------------------------------------------------------------------------------------------------
        {
            // The generic constraint makes the compiler check that T is a Control.
            _factories[viewType] = () => Container.GetInstance<T>();
        }

        protected void Register(ViewType viewType, Func<Control> factory)
        {
            // Accepts any delegate, so a derived factory can build the control and its view model
            // by hand instead of resolving them.
            _factories[viewType] = factory;
        }
    }
}
