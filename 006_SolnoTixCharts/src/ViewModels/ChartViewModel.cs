/*
 * Connects chart-wide events to the parent instrument view model. Cursor position changes are
 * forwarded unchanged. A context menu request becomes a menu context holding the clicked frame and
 * object, the mouse position relative to the event source and the chart value under it, and the
 * provider builds menu items from that context. MenuRequested is raised with those items and the
 * original mouse arguments only when the provider returns at least one item.
 */
using System;
using System.Linq;
using System.Windows;
using IxneDor.Collections;
using GALVENO.UI.ViewModels;
using SolnoTix.Charts.ContextMenus;
using SolnoTix.Charts.Events;
using SolnoTix.Charts.Events.Arguments;
using SolnoTix.Charts.Interfaces;
using JetBrains.Annotations;
using LightInject;
using Microsoft.Practices.Prism.Events;

namespace SolnoTix.Charts.ViewModels
{
    internal class ChartViewModel : ViewModelBase
    {
        public event EventHandler<MenuRequestedEventArgs> MenuRequested;
        private readonly IInstrumentChartViewModel _parentModel;
        private readonly IContextMenuProvider _contextMenuProvider;


        public ChartViewModel(IEventAggregator eventAggregator, [NotNull] IInstrumentChartViewModel parentModel, [NotNull] IContextMenuProvider contextMenuProvider) 
            : base(null, eventAggregator)
        {
            if (eventAggregator==null)
            {
                throw new ArgumentNullException("eventAggregator");
            }
            if (parentModel == null)
            {
                throw new ArgumentNullException("parentModel");
            }
            if (contextMenuProvider == null)
            {
                throw new ArgumentNullException("contextMenuProvider");
            }
            _parentModel = parentModel;
            _contextMenuProvider = contextMenuProvider;
            // Both subscriptions are made at construction, so events published before this view
            // model exists are not seen.
            EventAggregator.GetEvent<ContextMenuRequestedEvent>().Subscribe(OnContextMenuRequested);
            EventAggregator.GetEvent<CursorPositionChangedEvent>().Subscribe(OnCursorPositionChanged);
        }

        private void OnCursorPositionChanged(CursorPositionChangedEventArgs obj)
        {
            _parentModel.OnCursorPositionChanged(obj);
        }

        private void OnContextMenuRequested(ContextMenuRequestedEventArgs obj)
        {
            // The position is relative to the element that raised the event. Its Y is converted to
            // a chart value through the clicked frame's own Y transformation service, so the value
            // matches that frame.
            var mousePosition = obj.MouseArgs.GetPosition((IInputElement)obj.MouseArgs.Source);
            var context = new MenuContext
            {
                Frame=obj.Frame,
                AssociatedObject = obj.AssociatedObject,
                Value = ((IServiceFactory)obj.Frame.Container).GetInstance<IYTransformationService>().GetValueByY((decimal)mousePosition.Y),
                Position = mousePosition,
                EventSource = (IInputElement)obj.MouseArgs.Source
            };
            var items = _contextMenuProvider.GetItems(obj.MenuType, context, _parentModel).ToArray();
            if (items.IsEmpty())
            {
                return;
            }
            // Copying the delegate before the null check keeps a subscriber removed between the
            // check and the call from causing a null reference.
            var handler = MenuRequested;
            if (handler!=null)
            {
                handler(this, new MenuRequestedEventArgs(items, obj.MouseArgs));
            }
        }
    }
}
