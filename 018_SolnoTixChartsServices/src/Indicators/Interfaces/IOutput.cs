/*
 * Drawn output line with its naming, inspection and gap behavior, backed by a data series.
 */
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Charts.Services.Indicators.Interfaces
{
    /// <summary>
    /// Inherits the line style, color and thickness from ILine.
    /// </summary>
    public interface IOutput : ILine
    {
        string Name { get; }
        string GroupName { get; }
        bool HideInInspect { get; }
        bool NoGapsOnNaNValues { get; }
        
        IDataSeries Series { get; }

        string PropertyName { get; }

    }
}
