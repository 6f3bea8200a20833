// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the docking area. Its split
// containers are its items (the document host last, filling the rest); the layout is saved as XML
// of containers, groups and panes with their serialization tags.
namespace Telerik.Windows.Controls
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Xml.Linq;
    using Telerik.Windows.Controls.Docking;

    /// <summary>
    /// Holds split containers of pane groups and panes, and the document host.
    /// </summary>
    public class RadDocking : ItemsControl
    {
        /// <summary>
        /// The tag an element is saved and loaded under.
        /// </summary>
        public static readonly DependencyProperty SerializationTagProperty = DependencyProperty.RegisterAttached("SerializationTag", typeof(string), typeof(RadDocking));

        /// <summary>
        /// The size an element floats with.
        /// </summary>
        public static readonly DependencyProperty FloatingSizeProperty = DependencyProperty.RegisterAttached("FloatingSize", typeof(Size), typeof(RadDocking), new PropertyMetadata(new Size(300, 300)));

        /// <summary>
        /// The place an element floats at.
        /// </summary>
        public static readonly DependencyProperty FloatingLocationProperty = DependencyProperty.RegisterAttached("FloatingLocation", typeof(Point), typeof(RadDocking));

        /// <summary>
        /// Raised by a pane whose floating, pinned or hidden state changed.
        /// </summary>
        public static readonly RoutedEvent PaneStateChangeEvent = EventManager.RegisterRoutedEvent(nameof(PaneStateChange), RoutingStrategy.Bubble, typeof(EventHandler<RadRoutedEventArgs>), typeof(RadDocking));

        private RadPane activePane;

        private object documentHost;

        /// <summary>
        /// Creates the docking.
        /// </summary>
        public RadDocking()
        {
            this.ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(DockPanel)));
        }

        /// <summary>
        /// Raised before panes close; Handled cancels. The stand-in has no close buttons, so it
        /// is not raised.
        /// </summary>
        public event EventHandler<StateChangeEventArgs> PreviewClose;

        /// <summary>
        /// Raised when panes closed (not raised here, see PreviewClose).
        /// </summary>
        public event EventHandler<StateChangeEventArgs> Close;

        /// <summary>
        /// Raised for each element a layout load made, and for the docking itself at the end.
        /// </summary>
        public event EventHandler<LayoutSerializationEventArgs> ElementLoaded;

        /// <summary>
        /// Raised for each pane removed before a layout loads.
        /// </summary>
        public event EventHandler<LayoutSerializationCleaningEventArgs> ElementLayoutCleaning;

        /// <summary>
        /// Raised when another pane becomes active.
        /// </summary>
        public event EventHandler<ActivePangeChangedEventArgs> ActivePaneChanged;

        /// <summary>
        /// Raised when a pane floats, docks, pins, unpins, hides or shows.
        /// </summary>
        public event EventHandler<RadRoutedEventArgs> PaneStateChange
        {
            add => this.AddHandler(PaneStateChangeEvent, value);
            remove => this.RemoveHandler(PaneStateChangeEvent, value);
        }

        /// <summary>
        /// Whether the docking has a document host.
        /// </summary>
        public bool HasDocumentHost { get; set; } = true;

        /// <summary>
        /// The element that holds the documents.
        /// </summary>
        public object DocumentHost
        {
            get => this.documentHost;
            set
            {
                if (this.documentHost != null)
                {
                    this.Items.Remove(this.documentHost);
                }

                this.documentHost = value;
                if (value != null)
                {
                    this.Items.Add(value);
                }
            }
        }

        /// <summary>
        /// Decides when unpinned panes show.
        /// </summary>
        public IFlyoutBehavior FlyoutBehavior { get; set; }

        /// <summary>
        /// Makes the groups and containers the docking creates.
        /// </summary>
        public DefaultGeneratedItemsFactory GeneratedItemsFactory { get; set; } = new DefaultGeneratedItemsFactory();

        /// <summary>
        /// Every pane in the docking.
        /// </summary>
        public IEnumerable<RadPane> Panes => Descendants(this).OfType<RadPane>();

        /// <summary>
        /// The active pane.
        /// </summary>
        public RadPane ActivePane
        {
            get => this.activePane;
            set
            {
                var old = this.activePane;
                if (old == value)
                {
                    return;
                }

                this.activePane = value;
                if (old != null)
                {
                    old.IsActive = false;
                }

                if (value != null)
                {
                    value.IsActive = true;
                }

                this.ActivePaneChanged?.Invoke(this, new ActivePangeChangedEventArgs(null, this, old, value));
            }
        }

        /// <summary>
        /// The serialization tag of an element.
        /// </summary>
        public static string GetSerializationTag(DependencyObject element) => (string)element.GetValue(SerializationTagProperty);

        /// <summary>
        /// Sets the serialization tag of an element.
        /// </summary>
        public static void SetSerializationTag(DependencyObject element, string value) => element.SetValue(SerializationTagProperty, value);

        /// <summary>
        /// The floating size of an element.
        /// </summary>
        public static Size GetFloatingSize(DependencyObject element) => (Size)element.GetValue(FloatingSizeProperty);

        /// <summary>
        /// Sets the floating size of an element.
        /// </summary>
        public static void SetFloatingSize(DependencyObject element, Size value) => element.SetValue(FloatingSizeProperty, value);

        /// <summary>
        /// Sets the floating location of an element.
        /// </summary>
        public static void SetFloatingLocation(DependencyObject element, Point value) => element.SetValue(FloatingLocationProperty, value);

        /// <summary>
        /// Writes the layout: containers, groups and panes with their tags and states.
        /// </summary>
        public void SaveLayout(Stream destination)
        {
            var root = new XElement("RadDocking", this.Items.OfType<RadSplitContainer>().Select(this.Save));
            root.Save(destination);
        }

        /// <summary>
        /// Replaces the layout with a saved one. Each pane removed raises ElementLayoutCleaning;
        /// each element made raises ElementLoaded, then the docking itself. With
        /// preserveContent, a pane whose tag was there before is reused with its content.
        /// </summary>
        public void LoadLayout(Stream source, bool preserveContent)
        {
            var old = this.Panes.ToList();
            foreach (var pane in old)
            {
                this.ElementLayoutCleaning?.Invoke(this, new LayoutSerializationCleaningEventArgs(null, this, pane));
                pane.RemoveFromParent();
            }

            var kept = preserveContent
                ? old.Where(p => GetSerializationTag(p) != null).GroupBy(GetSerializationTag).ToDictionary(g => g.Key, g => g.First())
                : new Dictionary<string, RadPane>();
            this.activePane = null;
            this.documentHost = null;
            this.Items.Clear();
            foreach (var element in XElement.Load(source).Elements())
            {
                var container = this.LoadContainer(element, kept);
                if ((bool?)element.Attribute("DocumentHost") == true)
                {
                    this.DocumentHost = container;
                }
                else
                {
                    this.Items.Add(container);
                }
            }

            this.ElementLoaded?.Invoke(this, new LayoutSerializationEventArgs(null, this, this, GetSerializationTag(this)));
        }

        /// <summary>
        /// Called while a pane or header is dragged.
        /// </summary>
        protected virtual void OnDockingElementDragged(Point globalPosition, object draggedElement)
        {
        }

        private static IEnumerable<DependencyObject> Descendants(DependencyObject element)
        {
            foreach (var child in LogicalTreeHelper.GetChildren(element).OfType<DependencyObject>())
            {
                yield return child;
                foreach (var descendant in Descendants(child))
                {
                    yield return descendant;
                }
            }
        }

        private static void Tag(XElement element, DependencyObject source)
        {
            var tag = GetSerializationTag(source);
            if (tag != null)
            {
                element.SetAttributeValue("SerializationTag", tag);
            }
        }

        private XElement Save(RadSplitContainer container)
        {
            var element = new XElement(
                "RadSplitContainer",
                new XAttribute("Orientation", container.Orientation),
                new XAttribute("InitialPosition", container.InitialPosition));
            if (container == this.documentHost)
            {
                element.SetAttributeValue("DocumentHost", true);
            }

            Tag(element, container);
            foreach (var item in container.Items)
            {
                if (item is RadSplitContainer inner)
                {
                    element.Add(this.Save(inner));
                }
                else if (item is RadPaneGroup group)
                {
                    var groupElement = new XElement("RadPaneGroup", new XAttribute("SelectedIndex", group.SelectedIndex));
                    Tag(groupElement, group);
                    foreach (var pane in group.Items.OfType<RadPane>())
                    {
                        var paneElement = new XElement(
                            pane is RadDocumentPane ? "RadDocumentPane" : "RadPane",
                            new XAttribute("Title", pane.Title ?? string.Empty),
                            new XAttribute("IsHidden", pane.IsHidden),
                            new XAttribute("IsPinned", pane.IsPinned),
                            new XAttribute("IsFloating", pane.IsFloating));
                        Tag(paneElement, pane);
                        groupElement.Add(paneElement);
                    }

                    element.Add(groupElement);
                }
            }

            return element;
        }

        private RadSplitContainer LoadContainer(XElement element, Dictionary<string, RadPane> kept)
        {
            var container = this.GeneratedItemsFactory.CreateSplitContainer();
            container.Orientation = (Orientation)Enum.Parse(typeof(Orientation), (string)element.Attribute("Orientation"));
            container.InitialPosition = (DockState)Enum.Parse(typeof(DockState), (string)element.Attribute("InitialPosition"));
            this.Loaded(container, element);
            foreach (var child in element.Elements())
            {
                if (child.Name == "RadSplitContainer")
                {
                    container.Items.Add(this.LoadContainer(child, kept));
                    continue;
                }

                var group = this.GeneratedItemsFactory.CreatePaneGroup();
                container.Items.Add(group);
                this.Loaded(group, child);
                foreach (var paneElement in child.Elements())
                {
                    var tag = (string)paneElement.Attribute("SerializationTag");
                    if (tag == null || !kept.TryGetValue(tag, out var pane))
                    {
                        pane = paneElement.Name == "RadDocumentPane" ? new RadDocumentPane() : new RadPane();
                        pane.Title = (string)paneElement.Attribute("Title");
                    }

                    pane.IsHidden = (bool)paneElement.Attribute("IsHidden");
                    pane.IsPinned = (bool)paneElement.Attribute("IsPinned");
                    pane.IsFloating = (bool)paneElement.Attribute("IsFloating");
                    group.Items.Add(pane);
                    this.Loaded(pane, paneElement);
                }

                group.SelectedIndex = (int)child.Attribute("SelectedIndex");
            }

            return container;
        }

        private void Loaded(DependencyObject item, XElement element)
        {
            var tag = (string)element.Attribute("SerializationTag");
            SetSerializationTag(item, tag);
            this.ElementLoaded?.Invoke(this, new LayoutSerializationEventArgs(null, this, item, tag));
        }
    }
}
