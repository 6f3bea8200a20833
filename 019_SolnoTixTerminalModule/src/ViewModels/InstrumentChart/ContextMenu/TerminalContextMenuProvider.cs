/*
 * Supplies the RadMenuItem lists shown for chart context menus. A requested ContextMenuType and
 * the chart frame type are mapped to a ContextMenuResourceType. The first request for a resource
 * type looks up a RadContextMenu named after that type in one shared ContextMenuControl, detaches
 * its items, and caches them together with a view model from the factory. Later requests reuse the
 * cached pair: the view model is re-initialised with the new context and chart, and the items are
 * taken out of whichever RadContextMenu last held them. When a chart view closes, pairs serving
 * that chart are cleared so their bindings are dropped until the next request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using IxneDor.Collections;
using GALVENO.UI.Events;
using GALVENO.UI.ViewModels.Panels;
using SolnoTix.Charts;
using SolnoTix.Charts.ContextMenus;
using SolnoTix.Charts.Interfaces;
using Prism.Events;
using Telerik.Windows.Controls;

namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart.ContextMenu
{
    public class TerminalContextMenuProvider : IContextMenuProvider
    {
        private readonly IContextMenuViewModelFactory _contextMenuViewModelFactory;
        /// <summary>
        /// Holds one view model and item list per resource type for this provider. They are shared
        /// by every chart, so only one chart's context is bound to a given menu at a time.
        /// </summary>
        private readonly Dictionary<ContextMenuResourceType, ContextMenuPair> _viewModelCache = new Dictionary<ContextMenuResourceType, ContextMenuPair>();
        /// <summary>
        /// Static and created lazily, so all providers read resources from a single control
        /// instance.
        /// </summary>
        private static ContextMenuControl _control;

        public TerminalContextMenuProvider(IContextMenuViewModelFactory contextMenuViewModelFactory, IEventAggregator eventAggregator)
        {
            _contextMenuViewModelFactory = contextMenuViewModelFactory;
            eventAggregator.GetEvent<ViewClosedEvent>().Subscribe(OnViewClosed);
        }

        /// <summary>
        /// The model must implement ITerminalChartViewModel; any other model throws
        /// InvalidCastException at the cast.
        /// </summary>
        public IEnumerable<RadMenuItem> GetItems(ContextMenuType type, IMenuContext context, IInstrumentChartViewModel model)
        {
            var resourceType = ToResourceType(type, context.Frame.Type);
            return GetItems(resourceType, context, (ITerminalChartViewModel)model);
        }

        /// <summary>
        /// Views other than instrument charts are ignored. Matching uses the chart Id, so every
        /// cached pair whose view model last served the closed chart is cleared.
        /// </summary>
        private void OnViewClosed(DockableViewModel model)
        {
            var chartModel = model as IInstrumentChartViewModel;
            if (chartModel != null)
            {
                _viewModelCache.Values
                    .Where(e => e.ViewModel != null && e.ViewModel.ChartModel != null && e.ViewModel.ChartModel.Id == chartModel.Id)
                    .ForEach(ClearPair);
            }
        }

        /// <summary>
        /// Nulling DataContext unbinds the items from the cleared view model. GetItems sees the
        /// null DataContext and rebinds the items on their next use.
        /// </summary>
        private static void ClearPair(ContextMenuPair pair)
        {
            pair.ViewModel.Clear();
            pair.Items.ForEach(e =>
            {
                e.DataContext = null;
            });
        }

        private IEnumerable<RadMenuItem> GetItems(ContextMenuResourceType resourceType, IMenuContext context, ITerminalChartViewModel model)
        {
            var pair = GetOrAddPair(resourceType);
            // Init runs before the items are rebound, so bindings evaluate against the new context
            // rather than the previous one.
            pair.ViewModel.Init(context, model);
            if (pair.Items.IsNotEmpty())
            {
                // Init internals and clear parent ItemsControl
                if (pair.Items.Any(e => e.DataContext == null))
                {
                    pair.Items.ForEach(e => e.DataContext = pair.ViewModel);
                }

                // A WPF element can have only one logical parent. The cached items are removed
                // from the menu that showed them last so the caller can attach them to a new menu.
                var parent = pair.Items.First().ParentOfType<RadContextMenu>();
                if (parent != null)
                {
                    parent.Items.Clear();
                }
            }

            // Each call returns the same cached list instance for a given resource type.
            return pair.Items;
        }

        private ContextMenuPair GetOrAddPair(ContextMenuResourceType resourceType)
        {
            ContextMenuPair pair;
            if (_viewModelCache.TryGetValue(resourceType, out pair))
            {
                return pair;
            }

            // This runs once per resource type. For example, Alert reads the resource
            // "AlertContextMenu".
            var itemsControl = GetContextMenu(resourceType);
            var items = ExtractMenuItems(itemsControl);

            pair = new ContextMenuPair(_contextMenuViewModelFactory.Build(resourceType), items);
            _viewModelCache.Add(resourceType, pair);
            return pair;
        }

        /// <summary>
        /// Only RadMenuItem children are kept, and the clear removes every child. This detaches the
        /// kept items from the resource menu so they can be parented elsewhere.
        /// </summary>
        private static IEnumerable<RadMenuItem> ExtractMenuItems(ItemsControl menu)
        {
            var items = new List<RadMenuItem>();
            items.AddRange(menu.Items.OfType<RadMenuItem>());
            menu.Items.Clear();
            return items;
        }

        private static RadContextMenu GetContextMenu(ContextMenuResourceType resourceType)
        {
            var resourceName = resourceType.ToString() + "ContextMenu";
            if (_control == null)
            {
                _control = new ContextMenuControl();
            }

            // The "as" cast yields null both when the key is absent and when the resource is not a
            // RadContextMenu; either case throws below.
            var menu = _control.Resources[resourceName] as RadContextMenu;
            if (menu == null)
            {
                throw new ResourceReferenceKeyNotFoundException("Resource not found", resourceName);
            }

            return menu;
        }

        /// <summary>
        /// Default splits on frame type: a Bars frame gives Default, and any other frame gives
        /// DefaultNonBarFrame. Any defined ContextMenuType without its own case maps to
        /// DrawingTool, and an undefined value throws.
        /// </summary>
        private static ContextMenuResourceType ToResourceType(ContextMenuType menuType, FrameType frameType)
        {
            switch (menuType)
            {
                case ContextMenuType.Default:
                    return (frameType == FrameType.Bars) ? ContextMenuResourceType.Default : ContextMenuResourceType.DefaultNonBarFrame;
                case ContextMenuType.Order:
                    return ContextMenuResourceType.ConditionalOrder;
                case ContextMenuType.Position:
                    return ContextMenuResourceType.Position;
                case ContextMenuType.AttachedOrder:
                    return ContextMenuResourceType.AttachedOrder;
                case ContextMenuType.IndicatorOrder:
                    return ContextMenuResourceType.IndicatorOrder;
                case ContextMenuType.PriceAlert:
                    return ContextMenuResourceType.Alert;
                case ContextMenuType.TradingSystem:
                    return ContextMenuResourceType.TradingSystem;
                case ContextMenuType.IndicatorObject:
                    return ContextMenuResourceType.Indicator;
                case ContextMenuType.TrendLine:
                    return ContextMenuResourceType.TrendLine;
                case ContextMenuType.YRuler:
                    return ContextMenuResourceType.YRuler;
                default:
                    // all remaining chart object types are drawing tools
                    if (Enum.IsDefined(typeof(ContextMenuType), menuType))
                    {
                        return ContextMenuResourceType.DrawingTool;
                    }

                    throw new ArgumentOutOfRangeException("menuType", menuType, null);
            }
        }

        /// <summary>
        /// Couples a menu's view model with the items bound to it, so both are created, cached and
        /// cleared together.
        /// </summary>
        private class ContextMenuPair
        {
            public ContextMenuPair(IContextMenuViewModel viewModel, IEnumerable<RadMenuItem> items)
            {
                ViewModel = viewModel;
                Items = items;
            }

            public IContextMenuViewModel ViewModel { get; private set; }
            public IEnumerable<RadMenuItem> Items { get; private set; }
        }
    }
}
