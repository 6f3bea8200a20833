/*
 * A plain Button that adds three bindable values and no logic of its own: a price view model, a
 * markets grid property view model and market color info. Its template or styles bind to these
 * values.
 */
using System.Windows;
using System.Windows.Controls;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.TerminalModule.ViewModels.Properties.ViewModels;
using SolnoTix.UI.ViewModels.Properties.Helpers;

namespace SolnoTix.TerminalModule.Controls
{
	public class DealButton : Button
	{
		/// <summary>
		/// All three properties default to null and have no change callbacks, so setting them
		/// causes nothing in this class itself.
		/// </summary>
		public static readonly DependencyProperty PriceProperty =
            DependencyProperty.Register("Price", typeof(PriceViewModel), typeof(DealButton), new PropertyMetadata(null));

		public static readonly DependencyProperty MarketPropertiesProperty = DependencyProperty.Register("MarketProperties", typeof(IMarketsGridPropertyViewModel),
			typeof(DealButton), new UIPropertyMetadata(null));

		public static readonly DependencyProperty MarketColorsProperty = DependencyProperty.Register("MarketColors", typeof(MarketPropertyInfo), typeof(DealButton), new PropertyMetadata(null));

		public PriceViewModel Price
		{
			get { return (PriceViewModel)GetValue(PriceProperty); }
			set { SetValue(PriceProperty, value); }
		}

		public IMarketsGridPropertyViewModel MarketProperties
		{
			get { return (IMarketsGridPropertyViewModel)GetValue(MarketPropertiesProperty); }
			set { SetValue(MarketPropertiesProperty, value); }
		}

		public MarketPropertyInfo MarketColors
		{
			get { return (MarketPropertyInfo)GetValue(MarketColorsProperty); }
			set { SetValue(MarketColorsProperty, value); }
		}
	}
}
