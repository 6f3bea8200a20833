/*
 * Code-behind for the back-test settings view that keeps the search box's item list in step with
 * the model's autocomplete suggestions. When the data context becomes a SettingsModel, the box is
 * bound to the initial suggestions and the control subscribes to the model's property changes.
 * Each later AutoComplete change refills the box by hand, keeping the typed text and restoring the
 * previous selection if it still matches.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using IxneDor.Collections;
using IxneDor.Core;
using SolnoTix.TerminalModule.ViewModels;
using SolnoTix.TerminalModule.ViewModels.Dialogs.BackTest;
using Telerik.Windows.Controls;

namespace SolnoTix.TerminalModule.Views.Dialogs.BackTest
{
	/// <summary>
	/// Interaction logic for SettingsControl.xaml
	/// </summary>
	public partial class SettingsControl
	{
		private AutoCompleteViewModel _model;

		public SettingsControl()
		{
			InitializeComponent();
		}

		private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName != "AutoComplete")
			{
				return;
			}

			// StopAutocomplete stays true for the whole rebuild and is set back to false only at
			// the end.
			_model.StopAutocomplete = true;

			// The selection and search text are read before the box is cleared, because clearing
			// resets them.
			var existingId = BoxSearch.SelectedValue;
			var existingText = _model.SearchMask;

			BoxSearch.SelectedValue = null;
			// The first suggestions came as ItemsSource; from here on the box holds its own items.
			BoxSearch.ItemsSource = null;
			BoxSearch.Items.Clear();

			if (_model.AutoComplete.IsNotEmpty())
			{
				foreach (var item in _model.AutoComplete)
				{
					BoxSearch.Items.Add(item);
				}
			}

			BoxSearch.Text = existingText;

			if (existingId != null)
			{
				var existingIdValue = (int) existingId;

				// The old selection comes back only if an item has both the same value and a name
				// equal to the current text. For example, value 5 named "EURUSD" is restored while
				// "EURUSD" is typed; otherwise the box stays unselected.
				if (_model.AutoComplete != null && _model.AutoComplete.Any(i => i.Value == existingIdValue && i.Name == existingText))
				{
					BoxSearch.SelectedValue = existingId;
				}
			}

			_model.StopAutocomplete = false;
		}

		private void SettingsControl_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			var model = e.NewValue as SettingsModel;

			if (model == null)
			{
				return;
			}

			// Only the autocomplete part of the settings model is kept; later refreshes read it
			// from this field.
			_model = model.AutoComplete;
			BoxSearch.ItemsSource = _model.AutoComplete;

			_model.PropertyChanged += OnModelPropertyChanged;
		}
	}
}
