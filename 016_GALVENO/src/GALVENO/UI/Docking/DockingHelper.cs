/*
 * Extension helpers linking Telerik docking panes to their views and view models. A routed event
 * is traced back to its RadPane. A pane's floating size and location are set as attached
 * properties, and before undocking the size is first raised to the view's minimum size and to the
 * DockableViewModel's width and height. Panel ids are "type|guid" strings: Parse turns one into a
 * PanelInfo, and the comparison methods split or compare them. Model lookups unwrap a
 * ContentDockableViewModel to reach its content.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using IxneDor.Enums;
using GALVENO.UI.Core;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Panels;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Docking;

namespace GALVENO.UI.Docking
{
    public static class DockingHelper
    {
		public static readonly Size DefaultSize = new Size(800, 400);

        public static RadPane GetPane(this RoutedEventArgs e)
        {
            var originalSource = e.OriginalSource as DependencyObject;
            if (originalSource == null)
            {
                return null;
            }

            // A source inside the pane's content finds the pane as an ancestor. A source in a pane
            // header does not, so the header's selected pane is the fallback.
            var pane = originalSource.ParentOfType<RadPane>();
            if (pane != null)
            {
                return pane;
            }

            var paneHeaderSource = originalSource.ParentOfType<PaneHeader>();
            return paneHeaderSource?.SelectedPane;
        }

        public static void Undock(this RadPane pane)
        {
            // Only a pinned pane is made floating, and its floating size and location are set
            // before that happens.
            if (!pane.IsPinned)
            {
                return;
            }

            UpdateStateFromModel(pane);
            pane.MakeFloatingDockable();
        }

        public static void UpdateStateFromModel(this ContentControl pane)
        {
            // The typed lookup with DockableViewModel returns the DataContext without unwrapping,
            // and that model carries the Width and Height used below.
            UpdateState(pane, pane.GetModel<DockableViewModel>(), pane.Content as FrameworkElement);
        }

        public static void SetDefaultState(this DependencyObject obj)
        {
            obj.SetState(DefaultSize);
        }

        public static void SetState(this DependencyObject obj, Size size)
        {
            RadDocking.SetFloatingSize(obj, size);
            RadDocking.SetFloatingLocation(obj, Screen.GetCenterPosition(size));
        }

        public static void UpdateState(this DependencyObject pane, DockableViewModel model, FrameworkElement view)
        {
            // Each dimension only grows: the current floating size is raised to the view's
            // MinWidth/MinHeight, then to the model's Width/Height where those are larger, with
            // NaN skipped. An 800x400 size, a MinHeight of 500 and a model Width of 1000 give
            // 1000x500, and the location is then recomputed for that size.
            var size = RadDocking.GetFloatingSize(pane);

            if (view != null)
            {
                if (view.MinWidth > size.Width)
                {
                    size.Width = view.MinWidth;
                }

                if (view.MinHeight > size.Height)
                {
                    size.Height = view.MinHeight;
                }
            }

            if (model != null)
            {
                if (!double.IsNaN(model.Width)
                    && model.Width > size.Width)
                {
                    size.Width = model.Width;
                }

                if (!double.IsNaN(model.Height)
                    && model.Height > size.Height)
                {
                    size.Height = model.Height;
                }
            }

            pane.SetState(size);
        }

        public static PanelInfo Parse(string value)
        {
            // The value needs exactly one '|'. The first part must be known to ViewType.Get and
            // the second must be a valid Guid, otherwise the result is null.
            var parts = value?.Split('|');
			if (parts == null 
                || parts.Length != 2)
			{
				return null;
			}

			var info = ViewType.Get(parts[0]);
			if (info == null)
			{
				return null;
			}

			Guid guid;
			if (!Guid.TryParse(parts[1], out guid))
			{
				return null;
			}

			return new PanelInfo(info, guid, null);
        }

        public static string GetPanelId(this DependencyObject pane)
        {
            return RadDocking.GetSerializationTag(pane);
        }

        public static bool AreOfSameType(string info1, string info2)
        {
            if (string.IsNullOrEmpty(info1))
            {
                return false;
            }

            if (string.IsNullOrEmpty(info2))
            {
                return false;
            }

            // Only the part before '|' is compared, and both strings must split into exactly two
            // parts: "A|1" and "A|2" match, while "A" and "A" do not.
            var parts1 = info1.Split('|');
            var parts2 = info2.Split('|');

            if (parts1.Length != parts2.Length 
                || parts1.Length != 2)
            {
                return false;
            }

            return parts1[0] == parts2[0];
        }

        public static bool AreSameInstances(string info1, string info2)
        {
            // Null or empty ids match nothing, not even each other.
            if (string.IsNullOrEmpty(info1))
            {
                return false;
            }

            if (string.IsNullOrEmpty(info2))
            {
                return false;
            }

            return info1 == info2;
        }

        public static object GetModel(this ContentControl pane)
        {
            var view = pane?.Content as FrameworkElement;
            if (view == null)
            {
                return null;
            }

            // A ContentDockableViewModel wrapper is replaced by its Content; any other DataContext
            // is returned as is.
            var contentDockable = view.DataContext as ContentDockableViewModel;
            return contentDockable == null 
                ? view.DataContext 
                : contentDockable.Content;
        }

        public static T GetModel<T>(this ContentControl pane) where T : class
        {
            var view = pane?.Content as FrameworkElement;
            if (view == null)
            {
                return null;
            }

			if (typeof(T) == typeof(DockableViewModel))
			{
				return view.DataContext as T;
			}

            // For any other T the wrapped content, if there is one, is cast, and a type mismatch
            // gives null.
            var contentDockable = view.DataContext as ContentDockableViewModel;

			return contentDockable == null
				? view.DataContext as T
                : contentDockable.Content as T;
        }

        public static UserControl GetView(this ContentControl pane)
        {
            return pane?.Content as UserControl;
        }

        public static bool IsTheSame(this ContentControl item, PanelInfo info)
        {
            // Models that are not IInstanceCountAware never count as already showing the panel.
            var count = item.GetModel<IInstanceCountAware>();
            return count != null && count.IsAlreadyDisplayed(info);
        }

		public static T GetInterface<T>(this ContentControl panel) where T : class
		{
			if (panel?.Content == null)
			{
				return null;
			}

			// The content itself takes precedence over its DataContext.
			var model = panel.Content as T;
			if (model != null)
			{
				return model;
			}

			var content = panel.Content as FrameworkElement;
			return content?.DataContext as T;
		}
    }
}
