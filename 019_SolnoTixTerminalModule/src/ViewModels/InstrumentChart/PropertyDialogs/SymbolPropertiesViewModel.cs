/*
 * Dialog view model that carries the Symbol chart object being edited; its constructor is
 * protected, so only derived types create it, and Symbol is assigned afterwards.
 */
using SolnoTix.Charts.ChartObjects.Implementations;
using GALVENO.UI.ViewModels.Dialogs;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart.PropertyDialogs
{
	public class SymbolPropertiesViewModel : DialogViewModel
	{
		public Symbol Symbol { get; set; }

		protected SymbolPropertiesViewModel(IxneDor.Interfaces.Localization.ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator)
			: base(localizationRegistry, eventAggregator)
		{
		}
	}
}
