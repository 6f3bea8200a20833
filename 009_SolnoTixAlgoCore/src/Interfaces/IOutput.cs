/*
 * An output line's drawing settings plus its name, group, inspection and NaN-gap flags, the data
 * series it shows and the property it comes from.
 */
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Core.Interfaces
{
    public interface IOutput: ILine
    {
        string Name { get; }

        string GroupName { get; }

        bool HideInInspect { get; }

        bool NoGapsOnNaNValues { get; }

        IDataSeries Series { get; }

        string PropertyName { get; }
    }
}
