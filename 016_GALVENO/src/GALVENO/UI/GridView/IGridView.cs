/*
 * Exposes a Telerik grid's rows, columns, frozen column count, row load and unload events,
 * visibility changes and a command to size all columns to fit.
 */
using System;
using GALVENO.UI.Interfaces;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace GALVENO.UI.GridView
{
	public interface IGridView
	{
		event EventHandler<RowLoadedEventArgs> RowLoaded;
		event EventHandler<RowUnloadedEventArgs> RowUnloaded;
		event System.Windows.DependencyPropertyChangedEventHandler IsVisibleChanged;
		IDelegateCommand SizeAllColumnsFitCommand { get; }
		DataItemCollection Items { get; }
		GridViewColumnCollection Columns { get; }
		int FrozenColumnCount { get; set; }
	}
}
