/*
 * Makes the series writable: this indexer hides the read-only one and adds a setter.
 */
namespace SolnoTix.Algo.Interfaces
{
	public interface IIndicatorDataSeries : IDataSeries
	{
		new double this[int index] { get; set; }
		void Clear();
	}
}
