using SolnoTix.Enums;

namespace IxneDor.Interfaces
{
	/// <summary>
	/// Read-only view of chart-wide settings.
	/// </summary>
	public interface ICommonPropertyViewModel
	{
		/// <summary>
		/// The maximum number of bars to display on the charts.
		/// </summary>
		/// <value>The max bars count.</value>
		int MaxBarsCount { get; }

		/// <summary>
		/// The update frequency for the price data.
		/// </summary>
		/// <value>The price update frequency.</value>
		PriceUpdateFrequency PriceUpdateFrequency { get; }
	}
}
