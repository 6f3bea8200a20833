/*
 * Contract for series storage that can shift by a count of new items and be cleared.
 */
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Interfaces
{
	public interface IDataSeriesBase
	{
		void ShiftItems(int newItemCount, int totalItemCount);
		void Clear();
	}
}
