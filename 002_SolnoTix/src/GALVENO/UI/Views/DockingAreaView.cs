/*
 * Hosts a RadDocking manager as this control's content and exposes it through IDockingHost,
 * sending documents into one tagged main pane group and panels into a separate group docked on the
 * right. Each read of DocumentHost walks the tree again and finds or creates the document group,
 * so that group is never cached. The constructor builds the manager, publishes
 * DockingHostInitializedEvent with this view, and only then resolves the dispatcher. In design
 * mode the constructor returns early and leaves DockManager and the dispatcher null. Layouts are
 * saved and loaded as byte arrays through memory streams, and the interface events are forwarded
 * straight to the manager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using IxneDor.Behaviors;
using IxneDor.Interfaces;
using GALVENO.UI.Core;
using GALVENO.UI.Docking;
using GALVENO.UI.Events;
using SolnoTix.Controls;
using SolnoTix.Controls.Behaviors;
using SolnoTix.Controls.Helpers;
using SolnoTix.UI.Business.Docking;
using JetBrains.Annotations;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Docking;
using IxneDor.Collections;
using IxneDor.Monads;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using RadDocking = SolnoTix.Controls.RadDocking;

namespace GALVENO.UI.Views
{
    public class DockingAreaView : ContentControl, IDockingHost
    {
        /// <summary>
        /// Stored as the pane group's serialization tag to mark the group that receives documents,
        /// both when it is created and when one is chosen from existing groups.
        /// </summary>
        private const string MainPaneGroupTag = "mainPaneGroup";

        protected readonly RadDocking DockManager;
        private readonly IDispatcher _dispatcher;

        /// <summary>
        /// Returns an array so that callers can test it for emptiness and use Contains without
        /// walking the visual tree again.
        /// </summary>
        private RadPaneGroup[] GetDocumentHostPaneGroups()
        {
            return DockManager.DocumentHost.As<RadSplitContainer>().FindChildren<RadPaneGroup>().ToArray();
        }

        /// <summary>
        /// If the document host holds no pane groups, this read creates a new host and group, so
        /// reading the property can change the layout.
        /// </summary>
        [CanBeNull]
        private RadPaneGroup DocumentHost
        {
            get
            {
                RadPaneGroup[] paneGroups = GetDocumentHostPaneGroups();
                return paneGroups.IsEmpty()
                    ? CreateDocumentGroup()
                    : FindDocumentGroup(paneGroups);
            }
        }

        /// <summary>
        /// Expects a non-empty array, which the DocumentHost getter ensures, because paneGroups[0]
        /// is the last fallback. Preference order is the tagged group, then the first group holding
        /// a RadDocumentPane, then the first group. For example, untagged groups [A with tool
        /// panes, B with documents] give B. B is then tagged, so later reads return it directly.
        /// </summary>
        private static RadPaneGroup FindDocumentGroup(RadPaneGroup[] paneGroups)
        {
            // If we have a pane group tagged with main one use it
            RadPaneGroup result = paneGroups.FirstOrDefault(e => RadDocking.GetSerializationTag(e) == MainPaneGroupTag);
            if (result != null)
            {
                return result;
            }

            // Check if exists pane groups with RadDocumentPane items
            result = paneGroups.FirstOrDefault(e => e.Items.OfType<RadDocumentPane>().Any())
                ?? paneGroups[0];

            // Add pane group serialization tag
            RadDocking.SetSerializationTag(result, MainPaneGroupTag);

            return result;
        }

        /// <summary>
        /// In design mode every field stays null and no event is published.
        /// </summary>
        public DockingAreaView()
        {
            // Do not create docking windows in design time
            if (DependencyObjectHelper.IsDesignMode(this))
                return;

            // Create DockManager for containing panes
            DockManager = CreateDockManager();
            DockManager.PreviewMouseDoubleClick += Docking_PreviewMouseDoubleClick;

            Content = DockManager;

            // Raise event to inform that the docking host is initialized if subscribers exists
            var eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            // Subscribers get this view before _dispatcher is assigned on the next line.
            eventAggregator.GetEvent<DockingHostInitializedEvent>().Publish(this);

            _dispatcher = ServiceLocator.Current.GetInstance<IDispatcher>();
        }

        #region IDockingHost Members

        IEnumerable<RadPane> IDockingHost.Panes
        {
            get { return DockManager.Panes; }
        }

        RadPane IDockingHost.ActivePane
        {
            get { return DockManager.ActivePane; }
            set { DockManager.ActivePane = value; }
        }

        void IDockingHost.ShowAsDocument(RadPane view)
        {
            // The view is added at DockPosition.Center in the group found or created by this
            // DocumentHost read.
            DocumentHost.Do(e => e.AddItem(view, DockPosition.Center));
        }

        void IDockingHost.ShowAsPanel(RadPane panel)
        {
            RadPaneGroup[] documentGroups = GetDocumentHostPaneGroups();
            // The panel group is the first pane group anywhere in the manager that is not under
            // the document host.
            var panelsContainer = DockManager.FindChildren<RadPaneGroup>().FirstOrDefault(e => !documentGroups.Contains(e));

            if (panelsContainer == null)
            {
                // If there is no panel group yet, a vertical split container docked on the right
                // is created with one empty group.
                var drag = new RadSplitContainer
                {
                    Orientation = Orientation.Vertical,
                    InitialPosition = DockState.DockedRight
                };
                DockManager.Items.Add(drag);

                panelsContainer = new RadPaneGroup();
                drag.Items.Add(panelsContainer);
            }

            // The container's floating size is saved first. The panel's size is applied while the
            // panel is added, and the saved size is restored afterwards.
            Size dockManagerState = RadDocking.GetFloatingSize(panelsContainer.ParentContainer);
            Size panelState = RadDocking.GetFloatingSize(panel);
            DockingHelper.SetState(panelsContainer.ParentContainer, panelState);

            // Restoring the index keeps the tab that was selected before the add, instead of the
            // new panel.
            int index = panelsContainer.SelectedIndex;
            panelsContainer.AddItem(panel, DockPosition.Center);
            panelsContainer.SelectedIndex = index;

            panel.MakeFloatingDockable();

            // The size is restored only if the group still has a parent container after the add.
            if (panelsContainer.ParentContainer != null)
            {
                DockingHelper.SetState(panelsContainer.ParentContainer, dockManagerState);
            }
        }

        byte[] IDockingHost.GetLayoutState()
        {
            using (var stream = new MemoryStream())
            {
                DockManager.SaveLayout(stream);
                // ToArray copies the whole buffer regardless of stream position, so the bytes can
                // be passed back to LoadLayout unchanged.
                return stream.ToArray();
            }
        }

        void IDockingHost.LoadLayout(byte[] state)
        {
            using (var stream = new MemoryStream(state))
            {
                DockManager.LoadLayout(stream, true);
            }
        }

        public T FindChildByType<T>() where T : DependencyObject
        {
            return DockManager.FindChildByType<T>();
        }

        event EventHandler<StateChangeEventArgs> IDockingHost.Close
        {
            add { DockManager.Close += value; }
            remove { DockManager.Close -= value; }
        }

        event EventHandler<StateChangeEventArgs> IDockingHost.PreviewClose
        {
            add { DockManager.PreviewClose += value; }
            remove { DockManager.PreviewClose -= value; }
        }

        event EventHandler<LayoutSerializationEventArgs> IDockingHost.ElementLoaded
        {
            add { DockManager.ElementLoaded += value; }
            remove { DockManager.ElementLoaded -= value; }
        }

        event EventHandler<ActivePangeChangedEventArgs> IDockingHost.ActivePaneChanged
        {
            add { DockManager.ActivePaneChanged += value; }
            remove { DockManager.ActivePaneChanged -= value; }
        }

        event EventHandler<LayoutSerializationEventArgs> IDockingHost.ElementCleaning
        {
            add { DockManager.ElementCleaning += value; }
            remove { DockManager.ElementCleaning -= value; }
        }

        event EventHandler<RadRoutedEventArgs> IDockingHost.PaneStateChange
        {
            add { DockManager.PaneStateChange += value; }
            remove { DockManager.PaneStateChange -= value; }
        }

        #endregion

        /// <summary>
        /// This is called from the constructor through CreateDockManager, so an override runs
        /// before the derived class's constructor body and fields.
        /// </summary>
        protected virtual IFlyoutBehavior GetFlyoutBehavior()
        {
            return new CustomClickFlyoutBehavior();
        }

        private RadDocking CreateDockManager()
        {
            // The document host is left out here and is supplied on demand by CreateDocumentGroup.
            return new RadDocking
            {
                HasDocumentHost = false,
                FlyoutBehavior = GetFlyoutBehavior(),
                GeneratedItemsFactory = new DockingFactory()
            };
        }

        /// <summary>
        /// Replaces DockManager.DocumentHost with a new split container that holds one tagged
        /// group, and returns that group.
        /// </summary>
        private RadPaneGroup CreateDocumentGroup()
        {
            RadSplitContainer mainContainer = new RadSplitContainer();
            RadPaneGroup group = new RadPaneGroup();
            RadDocking.SetSerializationTag(group, MainPaneGroupTag);
            mainContainer.Items.Add(group);
            DockManager.DocumentHost = mainContainer;
            return group;
        }

        private void Docking_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only left-button double-clicks on a pane are handled, and other clicks pass through.
            if (e.LeftButton != MouseButtonState.Pressed)
                return;

            RadPane maximizedPane = DockingHelper.GetPane(e);

            if (maximizedPane == null)
                return;

            // Marking the event handled stops the docking control's own double-click handling for
            // this pane.
            e.Handled = true;

            DockingHelper.UnDock(maximizedPane);

            // Maximize is queued on the dispatcher so that it runs after the undock, not within
            // this input event.
            _dispatcher.BeginInvoke(() => WindowCommands.Maximize.Execute(null, maximizedPane));
        }

    }
}
