using System.Windows.Controls;
using System.Windows.Input;
using GALVENO.UI.Helpers;
using SolnoTix.TerminalModule.ViewModels.InstrumentChart;
using Telerik.Windows;

namespace SolnoTix.TerminalModule.Views.Chart
{
	public partial class InstrumentChartViewToolBar : UserControl
	{
		public InstrumentChartViewToolBar()
		{
			InitializeComponent();
		}

		private void OnMenuClick(object sender, RadRoutedEventArgs e)
		{
			UiHelper.CloseParentDropDownButton(sender);
		}

		private void OnContextMenuMouseLeave(object sender, MouseEventArgs e)
		{
			UiHelper.CloseParentDropDownButton(sender);
		}

		/// <summary>
		/// Set just before the combo box is reset in code, so the SelectionChanged that reset
		/// raises is skipped once instead of running the command again.
		/// </summary>
		private bool _selectionIgnore;

		private void SelectMarketComboBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (_selectionIgnore)
			{
				_selectionIgnore = false;
				return;
			}

			var vm = DataContext as InstrumentChartViewModel;
			if (vm == null)
				return;

			// Assumes the combo box values are ints; an empty selection is skipped.
			if (SelectMarketComboBox.SelectedValue == null)
				return;
			var marketId = (int)SelectMarketComboBox.SelectedValue;

			vm.SelectMarketIdCommand.Execute(marketId);

			// when the instrument is not found in the list, reset combo box selection
			if (vm.MarketId != marketId)
			{
				_selectionIgnore = true;
				SelectMarketComboBox.SelectedValue = vm.MarketId;
			}
		}
	}
}
