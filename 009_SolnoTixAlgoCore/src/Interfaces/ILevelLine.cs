/*
 * A line style plus the fixed value it is drawn at and its index.
 */
namespace SolnoTix.Algo.Core.Interfaces
{
    public interface ILevelLine: ILine
    {
        decimal Value { get; }

        int Index { get; }
    }
}
