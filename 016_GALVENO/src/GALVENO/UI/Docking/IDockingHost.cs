/*
 * Abstracts a Telerik docking surface: pane access, and showing a pane as a document or a panel.
 * It also saves and restores the layout as a byte array, finds a child element by type, and raises
 * pane close, activation, layout serialization and state events.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Docking;

namespace GALVENO.UI.Docking
{
	public interface IDockingHost
	{
		RadPane ActivePane { get; set; }
		IEnumerable<RadPane> Panes { get; }
		void ShowAsDocument(RadPane view);
		void ShowAsPanel(RadPane view);
		byte[] GetLayoutState();
		void LoadLayout(byte[] state);
		T FindChildByType<T>() where T : DependencyObject;

		event EventHandler<StateChangeEventArgs> Close;
		event EventHandler<StateChangeEventArgs> PreviewClose;

		event EventHandler<LayoutSerializationEventArgs> ElementLoaded;
		event EventHandler<ActivePangeChangedEventArgs> ActivePaneChanged;
		event EventHandler<LayoutSerializationCleaningEventArgs> ElementCleaning;

		event EventHandler<RadRoutedEventArgs> PaneStateChange;
	}
}
