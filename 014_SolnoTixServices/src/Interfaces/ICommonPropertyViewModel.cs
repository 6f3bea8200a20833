/*
 * Exposes the maximum bar count and the price update frequency.
 */
using SolnoTix.Enums;

namespace SolnoTix.Services.Interfaces
{
	public interface ICommonPropertyViewModel
	{
		int MaxBarsCount { get; }

		PriceUpdateFrequency PriceUpdateFrequency { get; }
	}
}
