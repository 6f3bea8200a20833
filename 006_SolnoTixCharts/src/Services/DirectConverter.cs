/*
 * Passes bars through unchanged, returning the same array it was given.
 */
using IxneDor.Algo.Interfaces;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.Services
{
	class DirectConverter : IBarConverter
	{
		public IDataBar[] Convert(IDataBar[] bars)
		{
			return bars;
		}
	}
}
