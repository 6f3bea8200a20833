/*
 * Hosts a Telerik RadDocking inside a ContentControl and exposes it through IDockingHost.
 * Documents go into a main pane group under the docking's document host, and panels go into the
 * first group outside it. Layouts are saved and loaded as byte arrays, and the docking's events
 * are forwarded by attaching handlers straight to DockManager. The main group is found by its
 * serialization tag, which is set on first pick so later lookups reach the same group. In design
 * mode the constructor does nothing, so DockManager stays null.
 */
namespace SolnoTix.Controls.Views
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using Behaviors;
	using IxneDor.Collections;
	using GALVENO.Services;
	using GALVENO.UI.Docking;
	using GALVENO.UI.Events;
	using GALVENO.UI.Extensions;
	using Docking;
	using Microsoft.Practices.ServiceLocation;
	using Prism.Events;
	using Telerik.Windows;
	using Telerik.Windows.Controls;
	using Telerik.Windows.Controls.Docking;

	public class DockingAreaView : ContentControl, IDockingHost
	{
		private const string MainPaneGroupTag = "mainPaneGroup";
		private readonly IDispatcher _dispatcher;

		public DockingAreaView() : this(new CustomClickFlyoutBehavior())
		{
		}

		protected DockingAreaView(IFlyoutBehavior flyoutBehavior)
		{
			if (this.IsDesignMode())
			{
				return;
			}

			DockManager = new RadDocking
			{
				HasDocumentHost = false,
				FlyoutBehavior = flyoutBehavior,
				GeneratedItemsFactory = new DockingFactory()
			};

			DockManager.PreviewMouseDoubleClick += Docking_PreviewMouseDoubleClick;

			Content = DockManager;

			// The event is published before _dispatcher is assigned.
			ServiceLocator
				.Current
				.GetInstance<IEventAggregator>()
				.GetEvent<DockingHostInitializedEvent>()
				.Publish(this);

			_dispatcher = ServiceLocator.Current.GetInstance<IDispatcher>();
		}

		protected RadDocking DockManager { get; private set; }

		/// <summary>
		/// Lists the pane groups under the document host; these are used both to pick the document
		/// group and to exclude those groups when placing panels.
		/// </summary>
		private RadPaneGroup[] GetDocumentHostPaneGroups() => (DockManager.DocumentHost as RadSplitContainer)
			.FindChildren<RadPaneGroup>()
			.ToArray();

		/// <summary>
		/// Searches again on every read; with no groups it creates and installs a new tagged group,
		/// otherwise FindDocumentGroup chooses one.
		/// </summary>
		private RadPaneGroup DocumentHost
		{
			get
			{
				var documentGroups = GetDocumentHostPaneGroups();

				return documentGroups.IsEmpty()
					? CreateDocumentGroup()
					: FindDocumentGroup(documentGroups);
			}
		}

		/// <summary>
		/// Preference order: the tagged group, else the first group holding a RadDocumentPane, else
		/// the first group. For example, with untagged groups [A with tool panes, B with a document
		/// pane], B is chosen and tagged, so the next call stops at the tag check.
		/// </summary>
		private static RadPaneGroup FindDocumentGroup(RadPaneGroup[] paneGroups)
		{
			// try to find a group marked as main
			var result = paneGroups.FirstOrDefault(e => RadDocking.GetSerializationTag(e) == MainPaneGroupTag);

			if (result != null)
			{
				return result;
			}

			// find a group with a document window
			result = paneGroups.FirstOrDefault(e => e.Items.OfType<RadDocumentPane>().Any());

			// take the first available one
			result = result ?? paneGroups[0];

			// Indexing [0] relies on a non-empty array, which DocumentHost guarantees.
			RadDocking.SetSerializationTag(result, MainPaneGroupTag);

			return result;
		}

		public IEnumerable<RadPane> Panes
		{
			get { return DockManager.Panes; }
		}

		public RadPane ActivePane
		{
			get { return DockManager.ActivePane; }
			set { DockManager.ActivePane = value; }
		}

		public void ShowAsDocument(RadPane view)
		{
			// Reading DocumentHost may itself create and install a new document group.
			DocumentHost?.AddItem(view, DockPosition.Center);
		}

		public void ShowAsPanel(RadPane view)
		{
			var documentGroups = GetDocumentHostPaneGroups();
			// Takes the first group anywhere in the docking that is not under the document host;
			// if none exists, a vertical container docked at the top is built with a fresh group.
			var paneGroup = DockManager.FindChildren<RadPaneGroup>().FirstOrDefault(e => !documentGroups.Contains(e));

			if (paneGroup == null)
			{
				var paneSplitContainer = new RadSplitContainer
				{
					Orientation = System.Windows.Controls.Orientation.Vertical,
					InitialPosition = DockState.DockedTop
				};

				DockManager.Items.Add(paneSplitContainer);

				paneGroup = new RadPaneGroup();
				paneSplitContainer.Items.Add(paneGroup);
			}

			// The container's floating size is saved, the pane's own floating size is applied
			// while the pane is added, and the saved size is restored afterwards if the group
			// still has a parent container.
			var previousSize = RadDocking.GetFloatingSize(paneGroup.ParentContainer);
			var paneSize = RadDocking.GetFloatingSize(view);

			DockingHelper.SetState(paneGroup.ParentContainer, paneSize);

			// Restoring the index keeps the tab that was shown before, rather than switching to
			// the newly added panel.
			var selectedIndex = paneGroup.SelectedIndex;

			paneGroup.AddItem(view, DockPosition.Center);

			paneGroup.SelectedIndex = selectedIndex;

			view.MakeFloatingDockable();

			if (paneGroup.ParentContainer != null)
			{
				DockingHelper.SetState(paneGroup.ParentContainer, previousSize);
			}
		}

		public byte[] GetLayoutState()
		{
			using (var stream = new MemoryStream())
			{
				// LoadLayout reads back the same byte format that this method returns.
				DockManager.SaveLayout(stream);

				return stream.ToArray();
			}
		}

		public void LoadLayout(byte[] state)
		{
			using (var stream = new MemoryStream(state))
			{
				DockManager.LoadLayout(stream, true);
			}
		}

		public T FindChildByType<T>() where T : DependencyObject => DockManager.FindChildByType<T>();

		/// <summary>
		/// These accessors add and remove handlers on DockManager itself; nothing is stored in this
		/// class.
		/// </summary>
		public event EventHandler<StateChangeEventArgs> Close
		{
			add { DockManager.Close += value; }
			remove { DockManager.Close -= value; }
		}

		public event EventHandler<StateChangeEventArgs> PreviewClose
		{
			add { DockManager.PreviewClose += value; }
			remove { DockManager.PreviewClose -= value; }
		}

		public event EventHandler<LayoutSerializationEventArgs> ElementLoaded
		{
			add { DockManager.ElementLoaded += value; }
			remove { DockManager.ElementLoaded -= value; }
		}

		public event EventHandler<ActivePangeChangedEventArgs> ActivePaneChanged
		{
			add { DockManager.ActivePaneChanged += value; }
			remove { DockManager.ActivePaneChanged -= value; }
		}

		public event EventHandler<LayoutSerializationCleaningEventArgs> ElementCleaning
		{
			add { DockManager.ElementLayoutCleaning += value; }
			remove { DockManager.ElementLayoutCleaning -= value; }
		}

		public event EventHandler<RadRoutedEventArgs> PaneStateChange
		{
			add { DockManager.PaneStateChange += value; }
			remove { DockManager.PaneStateChange -= value; }
		}

		/// <summary>
		/// Builds a split container holding one tagged group, installs it as the document host in
		/// place of any existing one, and returns the group.
		/// </summary>
		private RadPaneGroup CreateDocumentGroup()
		{
			var paneGroup = new RadPaneGroup();
			var result = new RadSplitContainer();

			RadDocking.SetSerializationTag(paneGroup, MainPaneGroupTag);

			result.Items.Add(paneGroup);

			DockManager.DocumentHost = result;

			return paneGroup;
		}

		/// <summary>
		/// A left-button double-click on a pane undocks it and then maximizes it; setting Handled
		/// stops further handling of the click.
		/// </summary>
		private void Docking_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			if (e.LeftButton != MouseButtonState.Pressed)
			{
				return;
			}

			var pane = DockingHelper.GetPane(e);

			if (pane == null)
			{
				return;
			}

			e.Handled = true;

			DockingHelper.Undock(pane);

			// The maximize command is queued through the dispatcher, so it runs after this handler
			// returns rather than immediately.
			_dispatcher.BeginInvoke(() => WindowCommands.Maximize.Execute(null, pane));
		}
	}
}
