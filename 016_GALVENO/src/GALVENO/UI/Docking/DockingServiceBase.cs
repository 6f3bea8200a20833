/*
 * Manages the panes of a Telerik RadDocking host through a Prism event aggregator. It does nothing
 * until a DockingHostInitializedEvent hands it the host, and the public methods read that host
 * directly, so they must not run before then. A view opens by reusing a pane that matches its
 * PanelInfo or by creating one, building the view with the lazily created factory, and tagging the
 * pane with the serialized PanelInfo so layouts can be saved and reloaded. Workspace save and
 * restore move the layout into and out of a Workspace, and restored panes are rebuilt as the host
 * reports each loaded element. Closing a pane from the UI or from code goes through ClearPane;
 * subclasses adjust access, confirmation and multiple-instance rules through virtual methods.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using IxneDor.Business.Storage;
using IxneDor.Collections;
using IxneDor.Enums;
using IxneDor.Logging;
using IxneDor.Monads;
using GALVENO.Services.Core;
using GALVENO.UI.Core;
using GALVENO.UI.Events;
using GALVENO.UI.Events.Performance;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Panels;
using Prism.Events;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Docking;
using SolnoTix.UI.Business.WorkSpace;
using Application = System.Windows.Application;

namespace GALVENO.UI.Docking
{
	public class DockingServiceBase : ServiceBase, IDockingService
	{
		#region Fields

		readonly SaveViewModelStateEvent _saveViewModelStateEvent;
		readonly ActiveViewChangedEvent _activeViewChangedEvent;
		readonly ViewClosedEvent _viewClosedEvent;
		readonly Lazy<IViewFactory> _viewFactory;
		readonly IEventAggregator _eventAggregator;
		/// <summary>
		/// Set only by OnDockingHostInitialized and null until then.
		/// </summary>
		IDockingHost _dockingHost;
		/// <summary>
		/// The last restored workspace, which supplies saved panel state to OpenView and to panes
		/// rebuilt during layout load; Clear resets it.
		/// </summary>
		private Workspace _workspace;
		/// <summary>
		/// Selected index of the first RadPaneGroup, captured in PreviewClose and reapplied after
		/// Close, or -1 when no group was found.
		/// </summary>
		private int _selectedIndex;

		/// <summary>
		/// Looked up in application resources on first use and shared by every pane; null if the
		/// resource is not a DataTemplate.
		/// </summary>
		private readonly Lazy<DataTemplate> _panelContextMenuLazy = new Lazy<DataTemplate>(() => Application.Current.FindResource("RadContextMenuTemplate") as DataTemplate);
		private DataTemplate PanelContextMenu => _panelContextMenuLazy.Value;

		#endregion

		protected IInteractionService InteractionService { get; }

		protected DockingServiceBase(Func<IViewFactory> viewFactory, IEventAggregator eventAggregator, ILogger logger, IInteractionService interactionService)
			: base(logger)
		{
			if (viewFactory == null)
				throw new ArgumentNullException(nameof(viewFactory));

			if (eventAggregator == null)
				throw new ArgumentNullException(nameof(eventAggregator));

			// The factory delegate is not invoked until the first view is created.
			_viewFactory = new Lazy<IViewFactory>(viewFactory);
			_eventAggregator = eventAggregator;
			InteractionService = interactionService;

			// These subscriptions drive the rest of the class; the host itself arrives later
			// through OnDockingHostInitialized.
			_eventAggregator.GetEvent<DockingHostInitializedEvent>().Subscribe(OnDockingHostInitialized);
			_eventAggregator.GetEvent<SaveWorkspaceEvent>().Subscribe(OnSaveWorkspace);
			_eventAggregator.GetEvent<RestoreWorkspaceEvent>().Subscribe(OnRestoreWorkspace);
			_eventAggregator.GetEvent<CloseViewEvent>().Subscribe(OnCloseViewEvent);

			_activeViewChangedEvent = eventAggregator.GetEvent<ActiveViewChangedEvent>();
			_saveViewModelStateEvent = eventAggregator.GetEvent<SaveViewModelStateEvent>();
			_viewClosedEvent = eventAggregator.GetEvent<ViewClosedEvent>();
		}

		#region Public methods

		public bool CanClose()
		{
			// Only panes that need confirmation are passed to IsCloseAborted, and evaluation stops
			// at the first aborted close. With the base IsConfirmationRequired returning false, no
			// pane is checked and the result is true.
			return _dockingHost.Panes.Where(p => IsConfirmationRequired(p.Content)).All(view => !IsCloseAborted(view.Content));
		}

		public void Clear()
		{
			CloseAllViews();

			// Without a workspace, later OpenView calls get no saved state.
			_workspace = null;
		}

		public void ActivateModel(object model)
		{
			var pane = FindPaneByModel(model);
			if (pane == null) return;
			_dockingHost.ActivePane = pane;
		}

		public TModel[] FindModels<TModel>() where TModel : class
		{
			var models = _dockingHost.Panes
				.Select(e => e.GetModel<TModel>())
				.Where(m => m != null)
				.ToArray();

			return models;
		}

		public void OpenView(ViewType info)
		{
			// A new panel with an empty ticket; its state comes from the current workspace, or
			// stays null when no workspace has been restored.
			var view = new PanelInfo(info, Guid.Empty, null);
			view.State = _workspace?.GetState(view);

			OpenView(view);

			RaiseViewCollectionChanged();
		}

		public void ActivateView(string id)
		{
			var view = _dockingHost.Panes.Where(item => item.GetPanelId() == id).FirstOrDefault();
			if (view == null) return;
			_dockingHost.ActivePane = view;
		}

		public IViewInfo GetActiveView()
		{
			if (_dockingHost.ActivePane != null)
			{
				return new ViewInfo(_dockingHost.ActivePane);
			}

			return null;
		}

		public IEnumerable<IViewInfo> ListAllViews()
		{
			return _dockingHost.Panes.Select(item => new ViewInfo(item)).ToArray();
		}

		public void CloseView(object model)
		{
			var pane = FindPaneByModel(model);
			if (pane == null)
				return;

			ClearPane(pane);
			pane.RemoveFromParent();
		}

		[SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "System.GC.Collect")]
		public void CloseAllViews()
		{
			// Takes a snapshot of the panes so that removing them in the loop does not change the
			// sequence being enumerated.
			var panes = _dockingHost.Panes.ToArray();
			foreach (var pane in panes)
			{
				ClearPane(pane);
				pane.RemoveFromParent();
			}

			GC.Collect();
			RaiseViewCollectionChanged();
		}

		public RadPane FindPanel(PanelInfo info)
		{
			// Serialized form of info, compared with each pane's serialization tag, which
			// InitializePane sets from the same ToString.
			var strData = info.ToString();

			foreach (RadPane pane in _dockingHost.Panes)
			{
				var serializationTag = RadDocking.GetSerializationTag(pane);
				// A pane matches if it is the same panel. Otherwise it matches if the tags name
				// the same instance, when multiple instances are allowed, or the same type, when
				// they are not. For example, by default a chart reuses a pane only for the same
				// instance, while any other view type reuses the first pane of its type.
				if (!pane.IsTheSame(info) &&
					!(IsMultipleInstancesAllowed(info)
						? DockingHelper.AreSameInstances(strData, serializationTag)
						: DockingHelper.AreOfSameType(strData, serializationTag))
					)
				{
					continue;
				}

				{
					return pane;
				}
			}

			return null;
		}

		public void OpenView(PanelInfo info)
		{
			// New panels open floating through OpenInFloatingWindow; an existing matching pane is
			// reused and activated instead.
			var pane = OpenViewImpl(info, () => new RadPane(), OpenInFloatingWindow);

            SetKpiTicketToNewChart(pane, info.KpiTicket);
		}

        private void SetKpiTicketToNewChart(RadPane radPane, Guid kpiTicket)
        {
            // An empty ticket means there is nothing to assign.
            if (kpiTicket == Guid.Empty)
            {
                return;
            }

            // Only panes whose model is a DockableViewModel receive the ticket, which
            // KpiTicketAssignEvent addresses by the model's Id.
            var dockableModel = radPane.GetModel<IDockableViewModel>() as DockableViewModel;
            if (dockableModel != null)
            {
                _eventAggregator.GetEvent<KpiTicketAssignEvent>().Publish(new KpiTicketAssignEventArgs() { ModelId = dockableModel.Id, KpiTicket = kpiTicket });
            }
        }

        public RadPane OpenDocument(PanelInfo info)
		{
			// Follows the same find-or-create path as OpenView, but new panes are RadDocumentPane
			// instances shown in the document area.
			return OpenViewImpl(info, () => new RadDocumentPane(), _dockingHost.ShowAsDocument);
		}

		public TModel GetActiveModel<TModel>() where TModel : class
		{
			return _dockingHost.ActivePane.GetModel<TModel>();
		}
		#endregion

		#region Event subscription

		protected void RaiseViewCollectionChanged()
		{
			_eventAggregator.GetEvent<ViewCollectionChangedEvent>().Publish(null);
		}

		protected virtual void OnRestoreWorkspace(Workspace workspace)
		{
			if (workspace == null)
				throw new ArgumentNullException(nameof(workspace));

			// A workspace without a layout leaves the current panes untouched.
			if (workspace.LayoutState == null)
				return;

			// The wait cursor is cleared when the host reports that the RadDocking element has
			// loaded, or in the catch block if loading throws.
			InteractionService.SetCursor(Cursors.Wait);

			// Assigned before LoadLayout because DockingHost_OnElementLoaded reads saved state
			// from it for every restored pane.
			_workspace = workspace;
			try
			{
				_dockingHost.LoadLayout(workspace.LayoutState);
			}
			catch (Exception e)
			{
                Logger.Warning(e.ToString());
                InteractionService.SetCursor(null);
            }

			// Panes rejected by AllowAccess during the load were tagged ToRemove and are removed
			// only after the load finishes; the prefix match ignores case.
			FindPanels("ToRemove").ForEach(e => e.RemoveFromParent());

			RaiseViewCollectionChanged();
			// A restore has no previous pane, so only the newly active pane is announced.
			OnActivePaneChanged(_dockingHost.ActivePane, null);
		}

		private void OnSaveWorkspace(Workspace workspace)
		{
			if (workspace == null)
				throw new ArgumentNullException(nameof(workspace));

			// The layout is stored first; then every open view model is asked to write its own
			// state into the same workspace.
			workspace.LayoutState = _dockingHost.GetLayoutState();

			_saveViewModelStateEvent.Publish(new SaveViewModelStateEventArgs(FindModels<IViewModelBase>(), GetStateAction.SaveWorkspace, workspace));
		}

		private void OnCloseViewEvent(DockableViewModel model)
		{
			CloseView(model);
		}

		#endregion

		#region Dock Event handlers

		private void OnDockingHostInitialized(IDockingHost host)
		{
			_dockingHost = host;

			// From here on, the host's close, load, state and activation events feed the handlers
			// below.
			_dockingHost.Close += DockingHost_OnClose;
			_dockingHost.PreviewClose += DockingHost_OnPreviewClose;
			_dockingHost.ElementLoaded += DockingHost_OnElementLoaded;
			_dockingHost.PaneStateChange += DockingHost_OnPaneStateChange;
			_dockingHost.ActivePaneChanged += DockingHost_OnActivePaneChanged;
			_dockingHost.ElementCleaning += DockingHost_OnElementCleaning;
		}

		private void DockingHost_OnClose(object sender, StateChangeEventArgs e)
		{
			// Models are gathered and asked to save their state while the panes still hold their
			// content, because ClearPane below empties it.
			var models = e.Panes
					.Select(pane =>
					{
						var viewModel = pane.GetModel<IViewModelBase>();
						if (viewModel != null)
						{
							Logger.Trace("Close panel {0}: {1}", viewModel.GetType().Name, pane.Title);
						}
						return viewModel;
					})
					.Where(model => model != null)
					.ToArray();

			_saveViewModelStateEvent.Publish(new SaveViewModelStateEventArgs(models, GetStateAction.CloseWindow, null));

			foreach (var pane in e.Panes)
			{
				ClearPane(pane);
				pane.RemoveFromParent();
			}

			// Reapplies the tab selection captured in PreviewClose to the first pane group found.
			if (_selectedIndex > -1)
			{
				_dockingHost.FindChildByType<RadPaneGroup>().Do(g => g.SelectedIndex = _selectedIndex);
			}

			RaiseViewCollectionChanged();
		}

		private void DockingHost_OnPaneStateChange(object sender, RadRoutedEventArgs e)
		{
			// Only panes with a DockableViewModel sync their floating flag and receive the
			// notification.
			if (!(e.OriginalSource is RadPane pane))
				return;

			var viewModel = pane.GetModel<DockableViewModel>();
			if (viewModel == null)
				return;

			viewModel.IsFloating = pane.IsFloating;
			viewModel.OnPaneStateChange();
		}

		private void DockingHost_OnPreviewClose(object sender, StateChangeEventArgs e)
		{
			// Only the first pane of the event is checked; marking the event handled cancels the
			// close.
			var view = e.Panes.FirstOrDefault();
			if (view != null)
			{
				var content = view.Content;
				if (IsConfirmationRequired(content))
				{
					e.Handled = IsCloseAborted(content);
				}
			}

            // Captured on every preview, including a cancelled one, for DockingHost_OnClose to
            // reapply.
            _selectedIndex = _dockingHost.FindChildByType<RadPaneGroup>()?.SelectedIndex ?? -1;
        }

        /// <summary>
        /// Panes discarded by layout serialization are cleared like closed panes; other elements
        /// are ignored.
        /// </summary>
        private void DockingHost_OnElementCleaning(object sender, LayoutSerializationCleaningEventArgs e)
		{
			(e.AffectedElement as RadPane)
				.Do(ClearPane);
		}

		private void DockingHost_OnActivePaneChanged(object sender, ActivePangeChangedEventArgs e)
		{
			OnActivePaneChanged(e.NewPane, e.OldPane);
		}

		private void DockingHost_OnElementLoaded(object sender, LayoutSerializationEventArgs e)
		{
			// Loading the RadDocking element itself ends the wait cursor set by
			// OnRestoreWorkspace.
			if (e.AffectedElement is RadDocking)
			{
				InteractionService.SetCursor(null);
			}

			if (!(e.AffectedElement is RadPane pane) || string.IsNullOrEmpty(e.AffectedElementSerializationTag))
				return;

			var info = GetPanelInfo(e.AffectedElementSerializationTag);

			// A tag that GetPanelInfo cannot parse gives null, which fails the default
			// AllowAccess, so the pane is hidden and marked for removal after the load.
			if (!AllowAccess(info))
			{
				pane.IsHidden = true;
				RadDocking.SetSerializationTag(pane, "ToRemove");
				return;
			}

			// Passing isNewPane as false keeps the tag and placement that came from the saved
			// layout.
			info.State = _workspace.GetState(info);
			InitializePane(pane, info, false);
		}

		#endregion

		#region Virtual methods

		protected virtual bool AllowAccess(PanelInfo panelInfo)
		{
			// By default, only tags that did not parse are rejected.
			return panelInfo != null;
		}

		protected virtual bool IsMultipleInstancesAllowed(PanelInfo info)
		{
			// By default, only charts may have more than one pane; see FindPanel.
			return info.ViewType == CommonViews.Chart;
		}

		protected virtual bool IsCloseAborted(object view)
		{
			// By default, any close that reaches this check is aborted; the check runs only when
			// IsConfirmationRequired returns true.
			return true;
		}

		protected virtual bool IsConfirmationRequired(object view)
		{
			return false;
		}

		protected virtual void OnActivePaneChanged(RadPane currentActivePane, RadPane previousActivePane)
		{
			// Deactivates the old pane's model before announcing the new pane.
			var vm = previousActivePane.GetModel<DockableViewModel>();
			vm?.OnDeactivate();

			_activeViewChangedEvent.Publish(currentActivePane);
		}
		#endregion

		RadPane FindPaneByModel(object model)
		{
			// Compares the pane's model with the argument by reference, and the first matching
			// pane wins.
			return _dockingHost.Panes.Select(pane => new { pane, model = pane.GetModel() }).Where(e => e.model == model).Select(e => e.pane).FirstOrDefault();
		}

		protected virtual PanelInfo GetPanelInfo(string tag)
		{
			return DockingHelper.Parse(tag);
		}

		#region Helper methods

		RadPane OpenViewImpl(PanelInfo info, Func<RadPane> paneFactory, Action<RadPane> visualize)
		{
			// For a pane that already exists, no view is built, but a non-null state is pushed to
			// its model through RestoreViewModelStateEvent. In both cases the pane becomes active.
			var pane = FindPanel(info);
			if (pane == null)
			{
				pane = paneFactory();
				InitializePane(pane, info, true);
				visualize(pane);
			}
			else if (info.State != null)
			{
				var model = pane.GetModel<IViewModelBase>();
				if (model != null)
				{
					_eventAggregator.GetEvent<RestoreViewModelStateEvent>().Publish(new RestoreViewModelStateEventArgs(model, info.State));
				}
			}

			_dockingHost.ActivePane = pane;
			RaiseViewCollectionChanged();
			return pane;
		}

		/// <summary>
		/// The steps run in order: the model's OnClose runs, the view is detached from its
		/// DataContext and closed, and the pane is emptied. ViewClosedEvent then carries the model.
		/// </summary>
		private void ClearPane(RadPane pane)
		{
			var viewModel = pane.GetModel<DockableViewModel>();
			viewModel?.OnClose();

			var view = pane.GetView().Do(e => e.DataContext = null);
			if (view != null)
			{
				view.DataContext = null;

				(view as IDockableView)?.OnClose();

				var viewContent = view as IClearableView;
				if (viewContent != null)
				{
					// A view that is still visible keeps its content here.
					if (!view.IsVisible)
					{
						viewContent.Clear();
					}
				}

				if (viewModel != null)
				{
					if (viewModel.CanClearContent)
					{
						// Cleared only when the model allows it.
						view.Content = null;
					}
				}
			}

			pane.Content = null;
			// Published only when the pane had a DockableViewModel.
			viewModel.Do(e => _viewClosedEvent.Publish(e));
		}

		private RadPane[] FindPanels(string key)
		{
			// Panes without a serialization tag are skipped.
			var panes = _dockingHost.Panes
				.Select(pane => new { pane, info = RadDocking.GetSerializationTag(pane) })
				.Where(e => e.info != null && e.info.StartsWith(key, StringComparison.OrdinalIgnoreCase))
				.Select(e => e.pane)
				.ToArray();

			return panes;
		}

		protected DockableViewModel InitializePane(RadPane pane, PanelInfo info, bool isNewPane)
		{
			// ViewOpenedEvent and OnViewCreating run before the view exists, while OnViewLoaded
			// runs later, on the pane's first Loaded event.
			_eventAggregator.GetEvent<ViewOpenedEvent>().Publish(info.ViewType);
			OnViewCreating(info);
			var view = _viewFactory.Value.CreateView(info, _workspace);
			var model = view.DataContext as DockableViewModel;


			if (isNewPane)
			{
				// Only new panes take their state and tag from info; restored panes already carry
				// them from the layout.
				DockingHelper.UpdateState(pane, model, view);
				RadDocking.SetSerializationTag(pane, info.ToString());
			}

			if (model != null)
			{
				var binding = model.GetTitleBinding();
				if (binding != null)
				{
					pane.SetBinding(RadPane.TitleProperty, binding);
					pane.SetBinding(HeaderedContentControl.HeaderProperty, binding);
				}

				// The handler removes itself, so the model's OnLoaded and OnViewLoaded run once
				// even if the pane loads again.
				RoutedEventHandler onLoaded = null;
				onLoaded = (o, e) =>
				{
					((IViewModelBase)model).OnLoaded(o, e);
					OnViewLoaded(info);
					pane.Loaded -= onLoaded;
				};
				pane.Loaded += onLoaded;

				AutomationProperties.SetAutomationId(pane, model.AutomationId);
			}

			pane.ContextMenuTemplate = PanelContextMenu;
			pane.Content = view;

			// Null when the view's DataContext is not a DockableViewModel; the title binding, load
			// hook and automation id are then skipped.
			return model;
		}

		protected virtual void OnViewLoaded(PanelInfo info)
		{
		}

		protected virtual void OnViewCreating(PanelInfo info)
		{
		}

		private void OpenInFloatingWindow(RadPane pane)
		{
			// Copies the model's state onto the pane before the host shows it.
			pane.UpdateStateFromModel();
			_dockingHost.ShowAsPanel(pane);
		}
		#endregion
	}
}
