/*
 * Read-only indexed double series that enumerates SeriesItem entries and can report whether a
 * range is filled.
 */
using System.Collections.Generic;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Interfaces
{
	public interface IDataSeries : IEnumerable<SeriesItem<double>>
	{
		int Count { get; }
		double this[int index] { get; }
		bool HasEnoughData(int index, int period);
	}
}
