/*
 * Horizontal line at a fixed value, with its position index.
 */
using SolnoTix.Algo.Enums;

namespace SolnoTix.Charts.Services.Indicators.Interfaces
{
    public interface ILevelLine : ILine
    {
        decimal Value { get; }
        int Index { get; }
    }
}
