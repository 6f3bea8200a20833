/*
 * Shows the instrument tile view that the factory returns for the current DataContext while this
 * control is loaded. On unload it sets IsFree on that view and detaches it.
 */
using System.Windows;
using System.Windows.Controls;
using SolnoTix.TerminalModule.ViewModels;

namespace SolnoTix.TerminalModule.Controls
{
	public class InstrumentTileViewWrapper : Decorator
	{
		public InstrumentTileViewWrapper()
		{
			Unloaded += OnUnloaded;
			Loaded += OnLoaded;
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			Child = InstrumentTileViewFactory.GetInstrumentTileView(DataContext);
		}

		private void OnUnloaded(object sender, RoutedEventArgs e)
		{
			var view = Child as InstrumentTileView;
			if (view != null)
			{
				view.IsFree = true;
			}
			Child = null;
		}
	}
}
